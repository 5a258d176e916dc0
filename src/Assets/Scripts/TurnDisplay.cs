/*
 * Blinks a row of at least ten dots to mark turn progress; SetDisplayDot must be called first,
 * SetTurn(0) starts the blinking and later SetTurn calls move it forward.
 */
using System.Collections;
using UnityEngine;

public class TurnDisplay : MonoBehaviour {
	
	// .. memver
	private GameObject[] itsDisplayDot;
	private int itsTurn = -1;
	
	// .. MonoBehaviour
	public void ResetTurn(){
		itsTurn = -1;
		foreach(GameObject theDot in itsDisplayDot) theDot.SetActive(false);
	}
	
	public void SetTurn(int theTurn){
		itsTurn = theTurn;
		if(0 == itsTurn)  StartCoroutine(DisplaySequence());
	}
	
	private IEnumerator DisplaySequence(){
		
		int theCurrentTurn = 0;
		itsDisplayDot[0].SetActive(true);
		
		// Each 0.25 s cycle blinks the current dot, advancing only while behind itsTurn and
		// leaving earlier dots lit; StopTurn's 10 runs through dot 9 and ends the loop.
		while(theCurrentTurn < 10){
			
			yield return new WaitForSeconds(0.125f);
			itsDisplayDot[theCurrentTurn].SetActive(false);
			yield return new WaitForSeconds(0.125f);
			itsDisplayDot[theCurrentTurn].SetActive(true);
			if(theCurrentTurn< itsTurn) theCurrentTurn++;
		}
	}
	
	public void StopTurn(){
		itsTurn = 10;
	}
	public void AbortTurn(){
		StopAllCoroutines();
		ResetTurn();
	}
	
	// .. Public Methods
	public void SetDisplayDot(GameObject[] theDisplayDot){
		
		itsDisplayDot = theDisplayDot;
	}
}
