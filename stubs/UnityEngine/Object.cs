// Stand-in for the Unity engine: Object, GameObject, Component, Behaviour, MonoBehaviour and Transform.
// The hierarchy and the life cycle that the game's scripts rely on; EngineHost runs them. No rendering.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class Object
    {
        internal bool isDestroyed;

        public virtual string name { get; set; }

        // .. a null or destroyed object tests false, and equals null
        public static implicit operator bool(Object theObject)
        {
            return !ReferenceEquals(theObject, null) && !theObject.isDestroyed;
        }
        public static bool operator ==(Object theLeft, Object theRight)
        {
            return (theLeft || theRight) ? ReferenceEquals(theLeft, theRight) : true;
        }
        public static bool operator !=(Object theLeft, Object theRight)
        {
            return !(theLeft == theRight);
        }
        public override bool Equals(object theOther)
        {
            return theOther is Object theObject && this == theObject;
        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Only a live component is handled here, and it is removed at once; Unity also destroys a
        /// GameObject and delays destruction until the end of the current frame.
        /// </summary>
        public static void Destroy(Object theObject)
        {
            if (theObject is Component theComponent && theComponent)
            {
                (theComponent as MonoBehaviour)?.StopAllCoroutines();
                theComponent.gameObject.itsComponents.Remove(theComponent);
                theComponent.isDestroyed = true;
            }
        }

        // clones the GameObject with its children and components; wakes them after the load
        public static T Instantiate<T>(T theOriginal, Transform theParent) where T : Object
        {
            // Only a GameObject original works here; Unity's Instantiate also takes a component
            // and clones its whole object.
            GameObject theCopy = Clone(theOriginal as GameObject, theParent);
            theCopy.name += "(Clone)";
            EngineHost.Wake(theCopy);
            return theCopy as T;
        }

        private static GameObject Clone(GameObject theOriginal, Transform theParent)
        {
            GameObject theCopy = new GameObject(theOriginal.name);
            theCopy.tag = theOriginal.tag;
            theCopy.activeSelf = theOriginal.activeSelf;
            theCopy.transform.parent = theParent;
            theCopy.transform.localPosition = theOriginal.transform.localPosition;
            theCopy.transform.localEulerAngles = theOriginal.transform.localEulerAngles;
            foreach (Component theComponent in theOriginal.itsComponents.Where(c => !(c is Transform)))
            {
                // Each component is a shallow member copy, so a reference field still points at
                // the original's objects and lists; Unity copies serialized lists and remaps
                // references inside the cloned hierarchy to the clones.
                theCopy.Attach(theComponent.CloneFor(theCopy));
            }
            foreach (Transform theChild in theOriginal.transform.itsChildren.ToList())
            {
                Clone(theChild.gameObject, theCopy.transform);
            }
            return theCopy;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> itsComponents = new List<Component>();

        public GameObject(string theName)
        {
            name = theName;
            transform = new Transform();
            Attach(transform);
            EngineHost.itsObjects.Add(this);
        }

        public Transform transform { get; }
        public string tag { get; set; } = "Untagged";
        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool theValue)
        {
            bool wasActive = activeInHierarchy;
            activeSelf = theValue;
            if (wasActive && !activeInHierarchy)
            {
                // a coroutine stops when its object is deactivated
                foreach (MonoBehaviour theBehaviour in transform.GetComponentsInChildren<MonoBehaviour>(true))
                {
                    theBehaviour.StopAllCoroutines();
                }
            }
            else if (!wasActive && activeInHierarchy)
            {
                EngineHost.Wake(this);
            }
        }

        public T GetComponent<T>()
        {
            return itsComponents.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T theComponent = new T();
            Attach(theComponent);
            EngineHost.Wake(this);
            return theComponent;
        }

        internal void Attach(Component theComponent)
        {
            theComponent.gameObject = this;
            itsComponents.Add(theComponent);
            EngineHost.itsComponents.Add(theComponent);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform
        {
            get { return gameObject.transform; }
        }
        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        // itself and its children, depth first
        public T[] GetComponentsInChildren<T>(bool theIncludeInactive)
        {
            List<T> theList = new List<T>();
            Collect(transform, theIncludeInactive, theList);
            return theList.ToArray();
        }

        private static void Collect<T>(Transform theTransform, bool theIncludeInactive, List<T> theList)
        {
            if (!theIncludeInactive && !theTransform.gameObject.activeInHierarchy)
            {
                return;
            }
            theList.AddRange(theTransform.gameObject.itsComponents.OfType<T>());
            foreach (Transform theChild in theTransform.itsChildren)
            {
                Collect(theChild, theIncludeInactive, theList);
            }
        }

        internal virtual Component CloneFor(GameObject theObject)
        {
            Component theCopy = (Component)MemberwiseClone();
            theCopy.gameObject = theObject;
            return theCopy;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal List<Coroutine> itsCoroutines = new List<Coroutine>();
        internal bool isAwake;
        internal bool isStarted;

        // runs the routine up to its first yield, then once a frame as its yield allows
        public Coroutine StartCoroutine(IEnumerator theRoutine)
        {
            Coroutine theCoroutine = new Coroutine(theRoutine);
            itsCoroutines.Add(theCoroutine);
            theCoroutine.Step();
            return theCoroutine;
        }

        public void StopAllCoroutines()
        {
            itsCoroutines.Clear();
        }

        public static void print(object theMessage)
        {
            Console.WriteLine(theMessage);
        }

        internal override Component CloneFor(GameObject theObject)
        {
            MonoBehaviour theCopy = (MonoBehaviour)base.CloneFor(theObject);
            theCopy.itsCoroutines = new List<Coroutine>();
            theCopy.isAwake = false;
            theCopy.isStarted = false;
            return theCopy;
        }
    }

    public class Transform : Component
    {
        private Transform itsParent;
        internal readonly List<Transform> itsChildren = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 localEulerAngles { get; set; }
        public Transform parent
        {
            get { return itsParent; }
            // Setting the parent leaves localPosition unchanged, unlike Unity, whose parent setter
            // keeps the world position and adjusts the local one.
            set
            {
                itsParent?.itsChildren.Remove(this);
                itsParent = value;
                itsParent?.itsChildren.Add(this);
            }
        }

        public Transform Find(string theName)
        {
            // Only a direct child with exactly this name is found; Unity also takes a path of
            // names separated by slashes.
            return itsChildren.FirstOrDefault(c => c.name == theName);
        }
    }

    // .. coroutines and what they wait for
    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float itsSeconds;

        public WaitForSeconds(float theSeconds)
        {
            itsSeconds = theSeconds;
        }
    }

    public class WaitWhile : YieldInstruction
    {
        internal readonly Func<bool> itsPredicate;

        public WaitWhile(Func<bool> thePredicate)
        {
            itsPredicate = thePredicate;
        }
    }

    public class Coroutine : YieldInstruction
    {
        private readonly IEnumerator itsRoutine;
        private int itsStepFrame;
        private float itsResumeTime;
        internal bool isDone;

        internal Coroutine(IEnumerator theRoutine)
        {
            itsRoutine = theRoutine;
        }

        internal bool IsDue()
        {
            if (itsStepFrame == Time.frameCount)
            {
                return false;
            }
            if (itsRoutine.Current is WaitWhile theWait)
            {
                return !theWait.itsPredicate();
            }
            // A yielded Coroutine or any other instruction resumes on the next frame here, whereas
            // Unity waits until a yielded coroutine has finished.
            return itsResumeTime <= Time.time;
        }

        internal void Step()
        {
            itsStepFrame = Time.frameCount;
            isDone = !itsRoutine.MoveNext();
            itsResumeTime = (itsRoutine.Current is WaitForSeconds theWait) ? Time.time + theWait.itsSeconds : 0;
        }
    }
}
