namespace VelveFen.Cipher.Core.AbstractForms
{
	/// <summary>Edits the internationalization record of a text.</summary>
	public interface II18NRecordForm : IServicableForm
	{
		/// <summary>
		/// Everything is set-only except InternationalizedText, the one value read back.
		/// </summary>
		string TextToInternationalize { set; }
		bool HasTemplates { set; }
		InternationalizationTemplateInfo SelectedTemplate { set; }
		InternationalizationRecordInfo Record { set; }
		string InternationalizedText { get; }
	}
}
