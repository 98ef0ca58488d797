/*
 * Types a string into MyText one character every 0.08 s, appending to whatever text it already
 * holds, so earlier text stays in front of it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LetterTyping_Handler : MonoBehaviour  
{

	public Text MyText;


	public void startPrinting(string str){
		StartCoroutine (StartTextAnimation(str));
	}



	IEnumerator StartTextAnimation(string str){

		for(int i = 0; i < str.Length; i++){
			MyText.text += str [i];  
			yield return new WaitForSeconds (0.08f);
		}
	}


}
