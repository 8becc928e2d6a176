using VelveFen.Cipher.Core.Utility;

namespace VelveFen.Cipher.Core
{
	/// <summary>
	/// This class corresponds to the Templates specified in the
	/// Internationalization table in the database.
	/// </summary>
	public sealed class InternationalizationTemplateInfo : InternationalizationRecordInfo
	{
		private string name;

		/// <summary>
		/// Templates are always built with BoundToTemplate false.
		/// </summary>
		public InternationalizationTemplateInfo( int id, string name, int pivotLangID, string prefix, string postfix )
			: base( id, pivotLangID, prefix, postfix, false )
		{
			// Name is never null; other fields follow the base record rules.
			this.name = StringUtil.NonNullString( name );
		}

		public string Name
		{
			get { return( this.name ); }
		}
	}
}
