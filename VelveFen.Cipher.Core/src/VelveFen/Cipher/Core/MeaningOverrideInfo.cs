/*
 * Holds one row of the MeaningOverrides table: the word, the meaning it overrides, the override
 * type and text, a tag and a domain by text and id. Every property only reads.
 */
using VelveFen.Cipher.Core.Utility;

namespace VelveFen.Cipher.Core
{
	/// <summary>
	/// This class corresponds to the data in the MeaningOverrides table in the database
	/// </summary>
	public class MeaningOverrideInfo
	{
		private int id;
		private string word;
		private string parentMeaning;
		private int overrideTypeID;
		private string overrideText;
        public string _tag;
		private string domainText;
		private int domainID;
		
		public MeaningOverrideInfo( int id, string wordForMeaning, string parentMeaning, int overrideTypeID,
			string overrideText, string tag, string domain, int domainID )
		{
			this.id = id;
			// Constructor parameter wordForMeaning becomes Word, and parentMeaning is exposed as
			// Meaning.
			this.word = wordForMeaning;
			this.parentMeaning = parentMeaning;
			this.overrideTypeID = overrideTypeID;
			this.overrideText = overrideText;
            this._tag = tag;
			// Only the domain text goes through NonNullString; the other strings are kept as
			// passed.
			this.domainText = StringUtil.NonNullString( domain );
			this.domainID = domainID;
		}

		public int ID
		{
			get { return( this.id ); }
		}

		public string Word
		{
			get { return( this.word ); }
		}

		public string Meaning
		{
			get { return( this.parentMeaning ); }
		}

		public int OverrideTypeID
		{
			get { return( this.overrideTypeID ); }
		}

		public string OverrideText
		{
			get { return( this.overrideText ); }
		}

        public string Tag
        {
		    get { return( this._tag ); }
        }

		public string Domain
		{
			get { return( this.domainText ); }
		}

		public int DomainID
		{
			get { return( this.domainID ); }
		}
	}
}
