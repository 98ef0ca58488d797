// Stand-in for the SWS path mover: walks its transform along its waypoints, running each waypoint's event.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace SWS
{
	public class splineMove : MonoBehaviour
	{
		public Transform[] waypoints;
		public float speed = 5;
		public bool onStart;
		public List<UnityEvent> events = new List<UnityEvent> ();
		// Index of the waypoint being approached; -1 while not moving.
		int next = -1;
		bool paused;

		void Start ()
		{
			if (onStart)
				StartMove ();
		}

		void Update ()
		{
			if (paused || next < 0 || waypoints == null || next >= waypoints.Length)
				return;
			Vector3 target = waypoints [next].position;
			// Moves in a straight line to each waypoint at speed units a second; the plug-in's
			// splineMove can also follow a curved path through them.
			transform.position = Vector3.MoveTowards (transform.position, target, speed * Time.deltaTime);
			if (transform.position == target) {
				int reached = next;
				next = reached + 1 < waypoints.Length ? reached + 1 : -1;
				if (events != null && reached < events.Count && events [reached] != null)
					events [reached].Invoke ();
			}
		}

		public void StartMove ()
		{
			onStart = true;
			paused = false;
			next = 0;
		}

		public void ChangeSpeed (float value)
		{
			speed = value;
		}

		public void Pause (float seconds = 0)
		{
			StopCoroutine ("ResumeAfter");
			paused = true;
			if (seconds > 0)
				StartCoroutine ("ResumeAfter", seconds);
		}

		IEnumerator ResumeAfter (float seconds)
		{
			yield return new WaitForSeconds (seconds);
			Resume ();
		}

		public void Resume ()
		{
			StopCoroutine ("ResumeAfter");
			paused = false;
		}

		public void Stop ()
		{
			StopCoroutine ("ResumeAfter");
			next = -1;
			paused = false;
		}
	}
}
