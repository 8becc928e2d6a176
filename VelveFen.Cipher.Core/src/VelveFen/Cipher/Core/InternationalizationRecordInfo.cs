/*
 * Record for an internationalization entry: id, pivot language, prefix and postfix, per-language
 * overrides and a template binding. ID is fixed; every other value can be changed after
 * construction. InternationalizationTemplateInfo derives from it and passes false for the binding.
 */
using VelveFen.Cipher.Core.Utility;

namespace VelveFen.Cipher.Core
{
	/// <summary>
	/// This class basically encapsulates the data of a InternationalizationInfo table record
	/// </summary>
	public class InternationalizationRecordInfo
	{
		private int id;
		private int pivotLangID;
		private string prefix;
		private string postfix;
		/// <summary>
		/// Starts as an empty array so Overrides is never null, even if it is never set.
		/// </summary>
		private InternationalizationLanguageOverrideInfo[] overrides = new InternationalizationLanguageOverrideInfo[0];
		private bool boundToTemplate;
		/// <summary>
		/// Not set by the constructor; it stays 0 until assigned.
		/// </summary>
		private int templateID;

		public InternationalizationRecordInfo( int id, int pivotLangID, string prefix, string postfix, bool bound )
		{
			this.id = id;
			this.pivotLangID = pivotLangID;
			this.prefix = StringUtil.NonNullString( prefix );
			this.postfix = StringUtil.NonNullString( postfix );
			this.boundToTemplate = bound;
		}

		public int ID
		{
			get { return( this.id ); }
		}

		public int PivotLanguageID
		{
			get { return( this.pivotLangID ); }
			set { pivotLangID = value; }
		}

		public string Prefix
		{
			get { return( this.prefix ); }
			// Setters pass values through NonNullString just as the constructor does.
			set { prefix = StringUtil.NonNullString( value ); }
		}

		public string Postfix
		{
			get { return( this.postfix ); }
			set { postfix = StringUtil.NonNullString( value ); }
		}

		public InternationalizationLanguageOverrideInfo[] Overrides
		{
			get { return( this.overrides ); }
			set 
			{ 
				// Null is replaced with a new empty array; any other array is stored by reference,
				// not copied.
				if( value == null )
				{
					this.overrides = new InternationalizationLanguageOverrideInfo[ 0 ];
				}
				else
				{
					this.overrides = value;
				}
			}
		}

		public bool BoundToTemplate
		{
			get { return( this.boundToTemplate ); }
			set { boundToTemplate = value; }
		}

		public int TemplateID
		{
			get { return( this.templateID ); }
			set { templateID = value; }
		}
	}
}
