namespace VelveFen.Cipher.Core
{
	/// <summary>How much of a text must be Eltario text for a test to pass.</summary>
	public enum EltarioTextMode
	{
		MixedText,
		EltarioText,
		StartsWith
	}
}
