using VelveFen.Cipher.Core.Utility;

namespace VelveFen.Cipher.Core
{
	/// <summary>
	/// This class corresponds explicitly to the values in the
	/// Meanings table in the database.
	/// </summary>
	public class MeaningOverrideTypeInfo
	{
		private int id;
		private string name;
		
		/// <summary>
		/// Name is stored as given and may be null.
		/// </summary>
		public MeaningOverrideTypeInfo( int id, string name )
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
