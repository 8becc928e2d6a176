namespace VelveFen.Cipher.Core.AbstractForms
{
	/// <summary>Lets the user pick an internationalization template.</summary>
	public interface II18NTemplateForm : IServicableForm
	{
		string WordForTemplates { set; }
		InternationalizationTemplateInfo[] Templates { set; }
		InternationalizationTemplateInfo SelectedTemplate { get; }
	}
}
