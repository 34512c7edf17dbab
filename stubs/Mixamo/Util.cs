// Stands in for the Mixamo animation state machine plugin, written from its callers (EnemyController).
using UnityEngine;

namespace Mixamo
{
	/// <summary>Blend weight fades: a step of this frame's share of a fade lasting `time` seconds.</summary>
	public static class Util
	{
		public static float CrossFadeUp(float weight, float time)
		{
			return Mathf.Clamp01(weight + Time.deltaTime / time);
		}

		public static float CrossFadeDown(float weight, float time)
		{
			return Mathf.Clamp01(weight - Time.deltaTime / time);
		}
	}
}
