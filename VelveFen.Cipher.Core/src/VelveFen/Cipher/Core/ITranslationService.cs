namespace VelveFen.Cipher.Core
{
	/// <summary>Translates Eltario UI text into the session's UI language.</summary>
	public interface ITranslationService
	{
		string TranslateEltarioText(string eltarioString);
		string[] TranslateEltarioText(string[] eltarioStrings);
	}
}
