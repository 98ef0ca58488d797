/*
 * Counts MyText up from 0 to loopLength - 1, one number every 0.08 s, with the text scaled to 1.6
 * during the count and back to 1 afterwards.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LetterTyping : MonoBehaviour
{
    public Text MyText;

    public void startPrinting(int loopLength)
    {
        StartCoroutine(StartTextAnimation(loopLength));
    }

    IEnumerator StartTextAnimation(int loopLength)
    {
        yield return new WaitForSeconds(0.05f);

        MyText.gameObject.transform.localScale = new Vector3(1.6f,1.6f,1.6f);
        // For loopLength 3 the text shows 0, 1 and 2; a zero or negative length leaves the text
        // unchanged.
        for (int i = 0; i < loopLength; i++)
        {
            MyText.text = i.ToString();
            yield return new WaitForSeconds(0.08f);
        }
        MyText.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);

    }
}
