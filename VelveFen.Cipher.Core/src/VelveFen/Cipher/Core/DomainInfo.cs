/*
 * Immutable record of a FlatDomains row, apart from ActiveFlag, which can be reassigned; ToString
 * returns Name.
 */
using VelveFen.Cipher.Core.Utility;

namespace VelveFen.Cipher.Core
{
	/// <summary>
	/// This class corresponds to the data in the FlatDomains table in the database
	/// </summary>
	public sealed class DomainInfo
	{
		private int id;
		/// <summary>
		/// Kept apart from id; a row carries both its own id and a domain id.
		/// </summary>
		private int domainID;
		private string name;
		private int productID;
		private int priority;
		private string activeFlag;

		
		public DomainInfo( int id, int domainid, string name, int productid, int priority, string activeflag )
		{
			this.id = id;
			this.domainID = domainid;
			// Name and the flag pass through StringUtil.NonNullString here, at construction.
			this.name = StringUtil.NonNullString( name );
			this.productID = productid;
			this.priority = priority;
			this.activeFlag = StringUtil.NonNullString( activeflag );
		}

		public int ID
		{
			get { return( this.id ); }
		}

		public int DomainID
		{
			get { return( domainID ); }
		}

		public string Name
		{
			get { return( this.name ); }
		}

		public override string ToString()
		{
			return( Name );
		}

		public int Priority
		{
			get { return( this.priority ); }
		}

		public string ActiveFlag
		{
			get { return( this.activeFlag ); }
			// Only settable member; the value is stored as given.
			set { activeFlag = value; }
		}
	}
}
