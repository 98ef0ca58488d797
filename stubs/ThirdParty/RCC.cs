// Stand-in for the car controller plug-in: the engine switch of a car.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
	public bool engineRunning = true;

	public void KillOrStartEngine ()
	{
		engineRunning = !engineRunning;
		Debug.Log ((engineRunning ? "engine on: " : "engine off: ") + gameObject.name);
	}
}
