using VelveFen.Cipher.Core.Utility;

namespace VelveFen.Cipher.Core
{
	/// <summary>
	/// This class corresponds to the data in the Languages table in the database
	/// </summary>
	public sealed class LanguageInfo
	{
		private int id;
		private string name;
		private string isoCode;
		
		/// <summary>
		/// Name and IsoCode are never null; ToString shows the name only.
		/// </summary>
		public LanguageInfo( int id, string name, string isoCode )
		{
			this.id = id;
			this.name = StringUtil.NonNullString( name );
			this.isoCode = StringUtil.NonNullString( isoCode );
		}

		public int ID
		{
			get { return( this.id ); }
		}

		public string Name
		{
			get { return( this.name ); }
		}

		public string IsoCode
		{
			get { return( this.isoCode ); }
		}

		public override string ToString()
		{
			return( Name );
		}
	}
}
