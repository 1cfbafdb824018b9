// Stand-in for Easy Save 1's EasySave class: only fileExists, answered from what ES2 saved.
// Not Easy Save's code; written from the callers.

public class EasySave
{
	/// <summary>True once anything has been saved through ES2 under that file name.</summary>
	public static bool fileExists(string fileName) { return UnityEngine.PlayerPrefs.HasKey(ES2.FileKey(fileName)); }
}
