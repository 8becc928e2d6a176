using VelveFen.Cipher.Core.Utility;

namespace VelveFen.Cipher.Core
{
	/// <summary>
	/// This class corresponds to the data obtained from the a flat domains table request
	/// </summary>
	public sealed class DomainHierarchyInfo
	{
		/// <summary>
		/// Read-only record; Name is never null, so ToString is safe to display.
		/// </summary>
		private int id;
		private string name;
		private int priority;
		
		/// <summary>
		/// A null name is stored as a non-null string via NonNullString.
		/// </summary>
		public DomainHierarchyInfo( int id, string name, int priority )
		{
			this.id = id;
			this.name = StringUtil.NonNullString( name );
			this.priority = priority;
		}

		public int ID
		{
			get { return( this.id ); }
		}

		public string Name
		{
			get { return( this.name ); }
		}

		public int Priority
		{
			get { return( this.priority ); }
		}

		public override string ToString()
		{
			return( Name );
		}
	}
}
