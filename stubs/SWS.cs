// Stand-in for the SWS waypoint package: a path of waypoints, and splineMove, which moves its object
// from waypoint to waypoint at its speed, frame by frame, and stops at the last one.
using System.Numerics;
using UnityEngine;

namespace SWS
{
	public class PathManager : MonoBehaviour
	{
		public Transform[] waypoints;
	}

	public class splineMove : MonoBehaviour
	{
		public int startPoint;
		public int waypoint;
		public float speed;
		public PathManager path;

		/// <summary>Puts the object on the path's waypoint startPoint and moves on from there.</summary>
		public void SetPath(PathManager newPath)
		{
			path = newPath;
			waypoint = startPoint;
			transform.position = path.waypoints[waypoint].position;
		}

		public void ChangeSpeed(float value) => speed = value;

		void Update()
		{
			var distance = speed * Time.deltaTime;
			while (distance > 0 && waypoint < path.waypoints.Length - 1)
			{
				var next = path.waypoints[waypoint + 1].position;
				var left = Vector3.Distance(transform.position, next);
				if (left > distance)
				{
					transform.position = Vector3.Lerp(transform.position, next, distance / left);
					return;
				}
				transform.position = next;
				waypoint++;
				distance -= left;
			}
		}
	}
}
