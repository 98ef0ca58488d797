// Stand-in for the third-person controller plug-in: melee weapon slot, camera target, touch joystick.
using UnityEngine;
using UnityEngine.EventSystems;

public class vMeleeManager : MonoBehaviour
{
	public vMeleeWeapon rightWeapon;
}

public class vMeleeWeapon : MonoBehaviour
{
}

public class v3rdPersonCamera : MonoBehaviour
{
	public Transform target;
}

public class InvectorJoystick : MonoBehaviour, IPointerUpHandler, IDragHandler
{
	public Vector2 input;
	public bool stopMovement;

	public void OnDrag (PointerEventData data)
	{
		if (!stopMovement)
			input = data.delta.normalized;
	}

	// The game calls this with null to let go of the stick.
	public void OnPointerUp (PointerEventData data)
	{
		input = Vector2.zero;
	}
}
