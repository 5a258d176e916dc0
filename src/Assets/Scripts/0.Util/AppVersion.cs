/*
 * Sets the sibling TextMeshPro label to prefix plus app version once, then removes itself.
 */
using TMPro;
using UnityEngine;

public class AppVersion : MonoBehaviour {
	
	[SerializeField] private string itsPrefix = "";
	
	private void Awake(){
		transform.GetComponent<TextMeshProUGUI>().text = (itsPrefix + Application.version);
		Destroy(this);
	}
}
