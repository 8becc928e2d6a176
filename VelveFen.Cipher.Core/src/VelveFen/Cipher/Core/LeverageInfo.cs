using VelveFen.Cipher.Core.Services;

namespace VelveFen.Cipher.Core
{
	/// <summary>
	/// This class defines the data corresponding to the results of a call to
	/// PhraseLeverageRequestor.InitializeLeverage.
	/// </summary>
	public sealed class LeverageInfo
	{
		private string sourceText;
		private ParsedPhraseInfo[] parsedPhrases;

		/// <summary>
		/// Both values are stored as given; the array is shared with the caller, not copied.
		/// </summary>
		public LeverageInfo( string sourceText, ParsedPhraseInfo[] parsedPhrases )
		{
			this.sourceText = sourceText;
			this.parsedPhrases = parsedPhrases;
		}

		public string SourceText
		{
			get { return( this.sourceText ); }
		}

		public ParsedPhraseInfo[] ParsedPhrases
		{
			get { return( this.parsedPhrases ); }
		}
	}
}
