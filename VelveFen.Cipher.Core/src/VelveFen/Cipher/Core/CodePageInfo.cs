using VelveFen.Cipher.Core.Utility;

namespace VelveFen.Cipher.Core
{
	/// <summary>
	/// This class corresponds to the data in the CodePages table in the database
	/// </summary>
	public sealed class CodePageInfo
	{
		private int id;
		private string name;
		
		/// <summary>
		/// Name is stored as given and may be null.
		/// </summary>
		public CodePageInfo( int id, string name )
		{
			this.id = id;
			this.name = name;
		}

		public int ID
		{
			get { return( this.id ); }
		}

		public string Name
		{
			get { return( this.name ); }
		}
	}
}
