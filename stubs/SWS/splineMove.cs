// Replacement for the Simple Waypoint System plug-in: a path is a PathManager whose children, in
// order, are its waypoints, and splineMove walks its object along one in straight lines.
using UnityEngine;

namespace SWS
{
	public class PathManager : MonoBehaviour { }

	public class splineMove : MonoBehaviour
	{
		public float speed = 5;
		public bool moveToPath;
		public int currentPoint;
		public PathManager pathContainer;
		bool moving;

		/// <summary>Takes the path and starts the walk at its first waypoint.</summary>
		public void SetPath(PathManager newPath)
		{
			pathContainer = newPath;
			StartMove();
		}

		/// <summary>Places the walker on the first waypoint, unless moveToPath has it walk there.</summary>
		public void StartMove()
		{
			currentPoint = 0;
			if (!moveToPath) transform.position = pathContainer.transform.GetChild(0).position;
			moving = true;
		}

		public void Pause() => moving = false;

		/// <summary>Walks toward waypoint currentPoint; once there, the next one, and after the last, stops.</summary>
		void Update()
		{
			if (!moving) return;
			Transform path = pathContainer.transform;
			Vector3 point = path.GetChild(currentPoint).position;
			if (Vector3.Distance(transform.position, point) > 0) transform.position = Vector3.MoveTowards(transform.position, point, speed * Time.deltaTime);
			else if (currentPoint < path.childCount - 1) currentPoint++;
			else moving = false;
		}
	}
}
