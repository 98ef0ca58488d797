/*
 * Shows a random entry of hint_data in this object's Text every two seconds, once Start finds the
 * static enableHints set; the coroutine restarts itself instead of looping.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Hint_Populate_Data : MonoBehaviour
{
	public string[] hint_data;
	public int display_hintNumber;
	public int previousHint;

	public static bool enableHints;


	// Use this for initialization
	void Start ()
    {

        if (enableHints)
        {

            previousHint = -1;
            StartCoroutine(showHint());
        }


	}
	
   IEnumerator showHint()
	{
		display_hintNumber = Random.Range (0, hint_data.Length);

        // A repeat of the last hint is rerolled next frame instead of shown.
        if (display_hintNumber != previousHint)
        {
			GetComponent<Text>().text = "Hint: "+hint_data[display_hintNumber];
			previousHint = display_hintNumber;
			yield return new WaitForSeconds (2);
			StartCoroutine (showHint ());
		}
        else
        {
            yield return null;
            StartCoroutine(showHint());
        }
	}

}
