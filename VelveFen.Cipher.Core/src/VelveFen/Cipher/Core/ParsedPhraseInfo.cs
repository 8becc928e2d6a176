/*
 * Holds one parsed phrase: id, start and end positions, its source text, the leveragable phrases
 * offered for it and which of them is selected. Only the selection can change after construction.
 */
namespace VelveFen.Cipher.Core
{
	/// <summary>
	/// This class defines the data corresponding to a ParsedPhraseInfo
	/// structure returned from a call to PhraseLeverageRequestor.InitializeLeverage.
	/// </summary>
	public class ParsedPhraseInfo
	{
		private int id;
		private int startPOS;
		private int endPOS;
		private string sourceText;
		private LeveragablePhraseInfo[] leveragablePhrases;
		/// <summary>
		/// -1 means nothing is selected yet. The setter accepts any int, so check it against
		/// LeveragablePhrases' bounds before indexing.
		/// </summary>
		private int selectedIndex = -1;

		public ParsedPhraseInfo( int id, int startPOS, int endPOS, string sourceText,
			LeveragablePhraseInfo[] leveragablePhrases )
		{
			this.id = id;
			this.startPOS = startPOS;
			this.endPOS = endPOS;
			this.sourceText = sourceText;
			// The array is kept by reference, not copied.
			this.leveragablePhrases = leveragablePhrases;
		}

		public int ID
		{
			get { return( this.id ); }
		}

		public int StartPOS
		{
			get { return( this.startPOS ); }
		}

		public int EndPOS
		{
			get { return( this.endPOS ); }
		}

		public int SelectedLeveragablePhraseIndex
		{
			get { return( this.selectedIndex ); }
			set { this.selectedIndex = value; }
		}

		public string SourceText
		{
			get { return( this.sourceText ); }
		}

		public LeveragablePhraseInfo[] LeveragablePhrases
		{
			get { return( this.leveragablePhrases ); }
		}
	}
}
