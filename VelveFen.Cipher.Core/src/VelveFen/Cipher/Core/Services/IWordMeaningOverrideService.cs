namespace VelveFen.Cipher.Core.Services
{
	/// <summary>Overrides of word meanings.</summary>
	public interface IWordMeaningOverrideService
	{
		MeaningOverrideInfo[] GetAllMeaningOverrides(string text, string mask);
		/// <summary>
		/// The new override is returned, with the meaning, parent text and mask it was made from.
		/// </summary>
		MeaningOverrideInfo CreateMeaningOverride(MeaningOverrideInfo overrideInfo, MeaningInfo meaning, string parentText, string mask);
		bool DeleteMeaningOverride(MeaningOverrideInfo overrideInfo);
		bool UpdateMeaningOverride(MeaningOverrideInfo overrideInfo);
	}
}
