namespace VelveFen.Cipher.Core.Services
{
	/// <summary>Operations on Eltario text.</summary>
	public interface IEltarioTextService
	{
		bool IsEltarioBase(string text, EltarioTextMode mode);
		bool IsEltarioBase(char character);
		string GetMeaningForEltarioText(string eltarioText);
		string PredictEltarioText(string plainText);
		string PredictEltarioText(string plainText, string mask);
		string UndoEltarioText(string eltarioText);
		/// <summary>
		/// Both flag methods return the flagged text, because strings are immutable and the
		/// argument is never changed in place.
		/// </summary>
		string SetL10nStartFlag(string text);
		string SetL10nEndFlag(string text);
		string AutoRecognize(string plainText);
		string AutoTranslate(string plainText);
		bool AutoSynchronize();
	}
}
