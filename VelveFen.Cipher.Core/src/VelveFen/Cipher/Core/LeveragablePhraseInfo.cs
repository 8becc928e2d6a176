namespace VelveFen.Cipher.Core
{
	/// <summary>
	///		This class is meant to encapsulate the information of a leverageable
	///		phrase in the tokenized source.
	/// </summary>
	public sealed class LeveragablePhraseInfo
	{
		private int id;
		private int frequency;
		private string phraseText;

		/// <summary>
		/// The argument order differs from the field order: text comes before frequency.
		/// </summary>
		public LeveragablePhraseInfo( int phraseID, string phraseText, int frequency )
		{
			this.id = phraseID;
			this.phraseText = phraseText;
			this.frequency = frequency;
		}

		public int ID
		{
			get
			{
				return( id );
			}
		}

		public string PhraseText
		{
			get
			{
				return( phraseText );
			}
		}

		public int Frequency
		{
			get
			{
				return( frequency );
			}
		}
	}
}
