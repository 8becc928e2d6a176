/*
 * Read-only record of a Product table row whose ToString joins name, version and platform.
 */
using System;
using VelveFen.Cipher.Core.Utility;

namespace VelveFen.Cipher.Core
{
	/// <summary>
	/// This class corresponds to the data in the Product table in the database
	/// </summary>
	public sealed class ProductInfo
	{
		private int id;
		private string name;
		private string version;
		private string platform;
		private string activeFlag;
		
		public ProductInfo( int id, string name, string version, string platform, string activeflag )
		{
			this.id = id;
			// ToString reads Version.Length and Platform.Length, so it relies on these values
			// after NonNullString.
			this.name = StringUtil.NonNullString( name );
			this.version = StringUtil.NonNullString( version );
			this.platform = StringUtil.NonNullString( platform );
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

		public string Version
		{
			get { return( this.version ); }
		}

		public string Platform
		{
			get { return( this.platform ); }
		}

		public string ActiveFlag
		{
			get { return( this.activeFlag ); }
		}

		public override string ToString()
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder( Name );
			// Empty parts are left out with their separators: name N, version V and empty platform
			// give "N - V"; all three give "N - V - P".
			if( Version.Length > 0 )
			{
				sb.Append( " - " ).Append( Version );
			}
			if( Platform.Length > 0 )
			{
				sb.Append( " - " ).Append( Platform );
			}

			return( sb.ToString() );
		}
	}
}
