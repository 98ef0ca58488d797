/*
 * Ends the level in failure when an object tagged Enemy or Flesh enters this trigger. With direct
 * set, the fail dialog opens at once. Otherwise a bomb sequence hides the controls, shows Cam,
 * turns on FireObject after 1 s, hides Cam 2 s later and fails the level 2 s after that, 5 s in
 * all. A repeated fail call is ignored by the handler's complete-or-fail guard.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FinalDestination : MonoBehaviour
{
    public GameObject FireObject, Cam;

    public bool direct;

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Enemy"))
        {
            if (!direct)
            {
                StartCoroutine(BombTrigger());

            }
            else
            {
                Gameplay_Script_Handler.gsh.level_fail_dailoug("Ohh! you are late, Criminal has reached to his destination.");
            }
        }
        if (other.gameObject.CompareTag("Flesh"))
        {
            if (!direct)
            {
                StartCoroutine(BombTrigger());

            }
            else
            {
                Gameplay_Script_Handler.gsh.level_fail_dailoug("Ohh! you are late, Criminal has reached to his destination.");
            }
        }
    }

    IEnumerator BombTrigger()
    {
        Gameplay_Script_Handler.gsh.hide_all_game_play_buttons();
        Cam.SetActive(true);
        yield return new WaitForSeconds(1f);
        FireObject.SetActive(true);
        yield return new WaitForSeconds(2f);
        Cam.SetActive(false);
        yield return new WaitForSeconds(2f);
        Gameplay_Script_Handler.gsh.level_fail_dailoug("Ohh! you are late, Bomber has done his job.");
    }
}
