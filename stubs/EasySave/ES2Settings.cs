// Stand-in for Easy Save 2's ES2Settings: the settings the callers set. The values are kept without a
// cipher, whatever encrypt says. Not Easy Save's code; written from the callers.

public class ES2Settings
{
	public string tag;
	public bool encrypt;
	public string encryptionPassword;
	public ES2.SaveLocation saveLocation;
}
