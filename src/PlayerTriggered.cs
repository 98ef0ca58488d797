/*
 * When the Player enters, tells the parent's EnemiesRigSwitch which child index this trigger is.
 */
using UnityEngine;

public class PlayerTriggered : MonoBehaviour {

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            transform.parent.GetComponent<EnemiesRigSwitch>().ActiveAIComponent(gameObject.transform.GetSiblingIndex());
        }
    }
}
