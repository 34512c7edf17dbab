// Stands in for the Mixamo animation state machine plugin, written from its callers (EnemyController).
using UnityEngine;
using System.Collections.Generic;

namespace Mixamo
{
	/// <summary>
	/// Plays one named state at a time, each the clip of that name on Target's Animation, and
	/// measures the root motion of a pelvis bone.
	/// </summary>
	public class AnimationStateMachine : MonoBehaviour
	{
		public enum RootMotionModeType { Manual, Automatic }

		public class RootMotionResult
		{
			public Vector3 GlobalTranslation;
		}

		public class RootMotionSetup
		{
			public Transform pelvis;
		}

		/// <summary>"state_speed" sets the speed of that state's clip.</summary>
		public class ControlParameters
		{
			internal AnimationStateMachine machine;

			public float this[string key]
			{
				set { machine.Target.animation[key.Substring(0, key.Length - "_speed".Length)].speed = value; }
			}
		}

		public class Graph
		{
			public ControlParameters ControlParams = new ControlParameters();
		}

		/// <summary>Blend weights by name; an unset one reads 0.</summary>
		public class Weights
		{
			Dictionary<string, float> values = new Dictionary<string, float>();

			public float this[string key]
			{
				get { float w; values.TryGetValue(key, out w); return w; }
				set { values[key] = value; }
			}
		}

		public Transform Target;
		public RootMotionModeType RootMotionMode;
		public RootMotionSetup rmSetup = new RootMotionSetup();
		public Graph graph = new Graph();
		public Weights ControlWeights = new Weights();

		TransitionHandler handler;
		string current;
		Transform lastPelvis;
		Vector3 lastOffset;

		public AnimationStateMachine()
		{
			graph.ControlParams.machine = this;
		}

		public void SetTransitionHandler(TransitionHandler transitionHandler)
		{
			handler = transitionHandler;
		}

		/// <summary>Plays the state's clip when the state changes and the handler allows it.</summary>
		public void ChangeState(string state)
		{
			if (state == current || !handler.CanTransitionTo(string.Empty, current, state))
				return;
			current = state;
			Target.animation.Play(state);
		}

		/// <summary>
		/// The pelvis' movement relative to this body since the last call (none on the first call
		/// after the pelvis changes), so moving the body by it does not count again.
		/// </summary>
		public RootMotionResult GetRootMotion()
		{
			Vector3 offset = rmSetup.pelvis.position - transform.position;
			RootMotionResult result = new RootMotionResult();
			if (rmSetup.pelvis == lastPelvis)
				result.GlobalTranslation = offset - lastOffset;
			lastPelvis = rmSetup.pelvis;
			lastOffset = offset;
			return result;
		}
	}
}
