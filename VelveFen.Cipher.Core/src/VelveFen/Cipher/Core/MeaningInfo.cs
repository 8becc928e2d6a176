/*
 * Holds one row of the Meanings table. ID, Meaning, Domain, PartOfSpeech and IsGlossary are
 * read-only after construction, while Tag, DomainId and SynsetId can be reassigned.
 */
using VelveFen.Cipher.Core.Utility;

namespace VelveFen.Cipher.Core
{
	/// <summary>
	/// This class corresponds to the data in the Meanings table in the database
	/// </summary>
	public sealed class MeaningInfo
	{
		private int id;
		private string meaning;
		private string domain;
		private string pos;
		private bool isGlossary;
        private string tag;
        private int domainid;
        /// <summary>
        /// Held as a long, unlike the int ids of this record.
        /// </summary>
        private long synsetid;
		
		public MeaningInfo( int id, string meaning, string domain, string pos, bool isGlossary, string tag, int domainid, long synsetid )
		{
			this.id = id;
			// Only meaning and domain go through NonNullString; pos and tag are stored exactly as
			// passed.
			this.meaning = StringUtil.NonNullString( meaning );
			this.domain = StringUtil.NonNullString( domain );
			this.pos = pos;
			this.isGlossary = isGlossary;
            this.tag = tag;
            this.domainid = domainid;
            this.synsetid = synsetid;
		}

		public int ID
		{
			get { return( this.id ); }
		}

		public string Meaning
		{
			get { return( this.meaning ); }
		}

		public string Domain
		{
			get { return( this.domain ); }
		}

		public string PartOfSpeech
		{
			get { return( this.pos ); }
		}

		public bool IsGlossary
		{
			get { return( this.isGlossary ); }
		}

        public string Tag
        {
            get { return tag; }
            // Setters store values as given, with no NonNullString step.
            set { tag = value; }
        }

        public int DomainId
        {
            get { return domainid; }
            set { domainid = value; }
        }

        public long SynsetId
        {
            get { return synsetid; }
            set { synsetid = value; }
        }


    }
}
