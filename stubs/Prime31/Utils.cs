// Stand-in for prime31's Prime31.Utils: logObject prints an object (as JSON) through Debug.Log.
// Not prime31's code; written from the callers (LeaderBoard).
using System.Text.Json;

namespace Prime31
{
	public static class Utils
	{
		public static void logObject(object obj)
		{
			UnityEngine.Debug.Log(obj == null ? "null" : JsonSerializer.Serialize(obj));
		}
	}
}
