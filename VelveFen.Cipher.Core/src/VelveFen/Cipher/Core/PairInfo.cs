/*
 * Immutable record of one source and target pair as returned by GetPairRecord, with gender id,
 * clue, meaning and part of speech.
 */
using VelveFen.Cipher.Core.Utility;

namespace VelveFen.Cipher.Core
{
	/// <summary>
	/// This class corresponds to the data returned by a call to
	/// GetPairRecord.
	/// </summary>
	public sealed class PairInfo
	{
		private int id;
		private string source;
		private string target;
		private int genderID;
		private string clue;
		private string meaningOverride;
        private string partOfSpeech;

		public PairInfo( int id, string source, string target, int genderID, string clue, string meaning, string partOfSpeech )
		{
			// No string goes through NonNullString here, so each property returns exactly what was
			// passed, null included.
			this.id = id;
			this.source = source;
			this.target = target;
			this.genderID = genderID;
			this.clue = clue;
			// The meaning parameter is kept in meaningOverride and read back through Meaning.
			this.meaningOverride = meaning;
            this.partOfSpeech = partOfSpeech;
		}

		public int ID
		{
			get { return( this.id ); }
		}

		public string Source
		{
			get { return( this.source ); }
		}

		public string Target
		{
			get { return( this.target ); }
		}

		public int GenderID
		{
			get { return( this.genderID ); }
		}

		public string Clue
		{
			get { return( this.clue ); }
		}

		public string Meaning
		{
			get { return( this.meaningOverride ); }
		}

        public string PartOfSpeech
        {
            get { return (this.partOfSpeech); }
        }
	}
}
