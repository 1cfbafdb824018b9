// Stand-in for the Everyplay SDK's Everyplay class (static calls plus SharedInstance's settings): supported,
// keeps the recording state, the settings and the metadata; the sharing views print and are recorded.
// Not Everyplay's code; written from the callers.
using System;
using System.Collections.Generic;

public class Everyplay
{
	static Everyplay shared = new Everyplay();
	static bool recording;
	static bool paused;

	/// <summary>The values given to SetMetadata, by key.</summary>
	public readonly Dictionary<string, object> Metadata = new Dictionary<string, object>();

	/// <summary>The views shown, in order: "sharing modal" or the path given to ShowWithPath.</summary>
	public readonly List<string> Shown = new List<string>();

	public bool DisableSingleCoreDevices;
	public bool LowMemoryDevice;
	public int MaxRecordingMinutesLength;

	public static Everyplay SharedInstance { get { return shared; } }

	/// <summary>For tests: not recording, and a fresh SharedInstance.</summary>
	public static void ResetForTest()
	{
		shared = new Everyplay();
		recording = false;
		paused = false;
	}

	public static bool IsSupported() { return true; }

	public static bool IsRecordingSupported() { return true; }

	public static void StartRecording()
	{
		recording = true;
		paused = false;
	}

	public static void StopRecording()
	{
		recording = false;
		paused = false;
	}

	public static void PauseRecording() { if (recording) paused = true; }

	public static void ResumeRecording() { paused = false; }

	/// <summary>True from StartRecording to StopRecording, paused or not.</summary>
	public static bool IsRecording() { return recording; }

	public static bool IsPaused() { return paused; }

	public static void ShowSharingModal()
	{
		shared.Shown.Add("sharing modal");
		Console.WriteLine("Everyplay: sharing modal");
	}

	public static void ShowWithPath(string path)
	{
		shared.Shown.Add(path);
		Console.WriteLine("Everyplay: " + path);
	}

	public void SetDisableSingleCoreDevices(bool disable) { DisableSingleCoreDevices = disable; }

	public void SetLowMemoryDevice(bool lowMemory) { LowMemoryDevice = lowMemory; }

	public void SetMaxRecordingMinutesLength(int minutes) { MaxRecordingMinutesLength = minutes; }

	public void SetMetadata(string key, object value) { Metadata[key] = value; }
}
