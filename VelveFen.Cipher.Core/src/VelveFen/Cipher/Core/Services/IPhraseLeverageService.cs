namespace VelveFen.Cipher.Core.Services
{
	/// <summary>Finds leveragable phrases in a text and applies the chosen ones.</summary>
	public interface IPhraseLeverageService
	{
		LeverageInfo ParseLeveragablePhrases(string text);
		string LeveragePhrases(LeverageInfo leverageInfo);
	}
}
