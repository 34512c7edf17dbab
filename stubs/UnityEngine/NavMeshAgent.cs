// Part of the stand-in for the Unity engine (written from the callers): a navigation agent on open, flat ground.
namespace UnityEngine
{
	public class NavMeshAgent : Behaviour
	{
		Vector3 dest;
		bool hasPath;
		public float speed = 3.5f, stoppingDistance, radius = 0.5f, height = 2f;
		public bool updateRotation = true;

		public Vector3 destination { get { return hasPath ? dest : transform.position; } }
		public bool SetDestination(Vector3 target) { dest = target; hasPath = true; return true; }

		Vector3 Ahead { get { Vector3 d = dest - transform.position; d.y = 0; return d; } }
		public float remainingDistance { get { return hasPath ? Ahead.magnitude : Mathf.Infinity; } }

		// No obstacles: walks straight to the destination along the ground, keeping its height.
		internal override void EngineStep()
		{
			if (!enabled || !hasPath) return;
			Vector3 d = Ahead;
			float left = d.magnitude;
			if (left <= stoppingDistance || left == 0) return;
			transform.position += d / left * Mathf.Min(speed * Time.deltaTime, left);
			if (updateRotation) transform.rotation = Quaternion.LookRotation(d);
		}
	}
}
