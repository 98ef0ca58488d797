/*
 * Destroys itself when an object tagged Player enters its trigger.
 */
using UnityEngine;

public class ParkingTrigger : MonoBehaviour {
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag.Equals("Player"))
        {
            Debug.Log("New Level is going to be started ");
            Destroy(gameObject);
        }
    }
}
