/*
 * Draws each listed brake zone in the editor as a translucent red box sized to that zone's
 * BoxCollider.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("BoneCracker Games/Realistic Car Controller/AI/Brake Zones Container")]
public class RCC_AIBrakeZonesContainer : MonoBehaviour
{
    public List<Transform> brakeZones = new List<Transform>();

    void OnDrawGizmos()
    {
        for (int i = 0; i < brakeZones.Count; i++)
        {
            // With the zone's local-to-world matrix, a cube drawn at the origin follows the zone's
            // position, rotation and scale.
            Gizmos.matrix = brakeZones[i].transform.localToWorldMatrix;
            Gizmos.color = new Color(1f, 0f, 0f, 0.25f);
            // Each listed Transform needs a BoxCollider, or reading size throws.
            Vector3 boxSize = brakeZones[i].GetComponent<BoxCollider>().size;
            Gizmos.DrawCube(Vector3.zero, boxSize);
        }
    }
}
