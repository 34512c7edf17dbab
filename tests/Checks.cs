using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>What the tests read off the running game.</summary>
static class Checks
{
	public static bool Drew(string text) { return Engine.Drawn.Any(d => d.Text == text); }

	public static void NoException() { Assert.DoesNotContain(Engine.Log, l => l.StartsWith("Exception")); }

	// Steps frames until the condition holds or the seconds run out.
	public static bool Until(Func<bool> done, float seconds)
	{
		for (int i = 0; i < seconds * 60 && !done(); i++)
			Engine.Frame();
		return done();
	}
}
