namespace VelveFen.Cipher.Core
{
	/// <summary>
	/// This class corresponds to the data in the foreign keyed InternationaizationOverrides table
	/// </summary>
	public sealed class InternationalizationLanguageOverrideInfo
	{
		/// <summary>
		/// Replacement text is stored as given and may be null, unlike the other records.
		/// </summary>
		private int languageID;
		private string replacementText;

		public InternationalizationLanguageOverrideInfo( int languageID, string replacementText )
		{
			this.languageID = languageID;
			this.replacementText = replacementText;
		}

		public int LanguageID
		{
			get { return( this.languageID ); }
		}

		public string ReplacementText
		{
			get { return( this.replacementText ); }
		}
	}
}
