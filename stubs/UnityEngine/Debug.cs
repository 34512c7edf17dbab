// Part of the stand-in for the Unity engine (written from the callers): Debug.Log to the console and Engine.Log.
namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message)
		{
			string line = message == null ? "Null" : message.ToString();
			Engine.Log.Add(line);
			System.Console.WriteLine(line);
		}
	}
}
