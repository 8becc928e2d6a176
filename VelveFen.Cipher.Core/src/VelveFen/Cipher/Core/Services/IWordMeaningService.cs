namespace VelveFen.Cipher.Core.Services
{
	/// <summary>Word meanings, custom meanings and confidence marks.</summary>
	public interface IWordMeaningService
	{
		/// <summary>
		/// The mask is passed with the text here, as it is to GetAllMeaningOverrides.
		/// </summary>
		MeaningInfo[] GetAllMeanings(string text, string mask);
		int GetMeaningIDForEltarioText(string eltarioText);
		/// <summary>
		/// synsetID is a long, while meaning IDs are int.
		/// </summary>
		string GetEltarioTextForMeaningID(string word, int meaningID, string mask, long synsetID);
		MeaningInfo CreateCustomMeaning(MeaningInfo meaning, string word);
		bool UpdateCustomMeaning(MeaningInfo meaning);
		bool DeleteCustomMeaning(MeaningInfo meaning);
		/// <summary>
		/// There are four confidence levels, each marked for the sense and again for the user's
		/// sense.
		/// </summary>
		bool HighConfidenceSense(MeaningInfo meaning);
		bool NormalConfidenceSense(MeaningInfo meaning);
		bool LowConfidenceSense(MeaningInfo meaning);
		bool NoConfidenceSense(MeaningInfo meaning);
		bool HighConfidenceUserSense(MeaningInfo meaning);
		bool NormalConfidenceUserSense(MeaningInfo meaning);
		bool LowConfidenceUserSense(MeaningInfo meaning);
		bool NoConfidenceUserSense(MeaningInfo meaning);
		bool IsCustomMeaning(int meaningID);
	}
}
