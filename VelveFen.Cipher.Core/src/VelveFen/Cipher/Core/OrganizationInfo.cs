/*
 * Read-only record of an Organizations row; the strings pass through NonNullString at
 * construction.
 */
using VelveFen.Cipher.Core.Utility;

namespace VelveFen.Cipher.Core
{
	/// <summary>
	/// This class corresponds to the data in the Organizations table in the database
	/// </summary>
	public sealed class OrganizationInfo
	{
		private int id;
		private string name;
		private string location;
		private string activeFlag;
		
		public OrganizationInfo( int id, string name, string location, string activeflag )
		{
			this.id = id;
			this.name = StringUtil.NonNullString( name );
			this.location = StringUtil.NonNullString( location );
			this.activeFlag = StringUtil.NonNullString( activeflag );
		}

		public int ID
		{
			get { return( this.id ); }
		}

		public string Name
		{
			get { return( this.name ); }
		}

		public string Location
		{
			get { return( this.location ); }
		}

		public string ActiveFlag
		{
			get { return( this.activeFlag ); }
		}

		public override string ToString()
		{
			// Name, then " - ", then Location, so "Sales" and "Paris" give "Sales - Paris"; the
			// separator is written even when Location is empty.
			return( string.Format( "{0} - {1}", Name, Location ) );
		}
	}
}
