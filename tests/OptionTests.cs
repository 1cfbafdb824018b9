/*
 * Toggles each option through Commands and slides the control speed to its end. An empty string
 * from a command means the control took the input. The test then checks the labels, the sound
 * volumes and the control speed, and checks them all again after Restart.
 */
using Xunit;

/// <summary>The option panel: music, sound effects, vibration, recording and control speed.</summary>
public class OptionTests : GameTest
{
	/// <summary>
	/// Any other result string becomes the assert's failure message.
	/// </summary>
	static void Check(string path) { Assert.Equal("", Commands.Check(path)); }

	static bool Checked(string path) { return Find(path).GetComponent<UICheckbox>().isChecked; }

	[Fact]
	public void OptionsChangedInThePanelAreAppliedAndKeptAfterARestart()
	{
		Tap("menu/option");
		Check("Option Panel/music");
		Check("Option Panel/sfx");
		Check("Option Panel/vibrate");
		Check("Option Panel/record");
		// The slider at its far end, 1, maps to control speed 5.
		Assert.Equal("", Commands.Slide("Option Panel/control", 1f));
		Assert.Equal("Off", Text("Option Panel/music/Label"));
		Assert.Equal("Vibrate Off", Text("Option Panel/vibrate/Label"));
		Assert.Equal(0f, Game.GetSoundManager().musicSource.volume);
		Assert.Equal(0f, Game.GetSoundManager().audioSource.volume);
		Assert.Equal(5, Data.GetControlSpeed());

		Restart();
		Assert.Equal(0f, Game.GetSoundManager().musicSource.volume);
		Assert.Equal(0f, Game.GetSoundManager().audioSource.volume);
		Tap("menu/option");
		Assert.False(Checked("Option Panel/music"));
		Assert.False(Checked("Option Panel/sfx"));
		Assert.False(Checked("Option Panel/vibrate"));
		// Recording was off and is now on, unlike the other three checkboxes, which were on and
		// are now off.
		Assert.True(Checked("Option Panel/record"));
		Assert.Equal(1f, Find("Option Panel/control").GetComponent<UISlider>().sliderValue);
		Assert.Equal("Off", Text("Option Panel/sfx/Label"));
		Assert.Equal(5, Data.GetControlSpeed());
	}
}
