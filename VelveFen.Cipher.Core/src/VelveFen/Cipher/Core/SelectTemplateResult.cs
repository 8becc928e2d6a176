using VelveFen.Cipher.Core.Services;

namespace VelveFen.Cipher.Core
{
	/// <summary>
	/// Holds the outcome of choosing an internationalization template.
	/// </summary>
	public class SelectTemplateResult
	{
		public InternationalizationTemplateInfo SelectedTemplate;
		public bool AreTemplatesAvailable;

		public SelectTemplateResult ()
		{
		}

		/// <summary>
		/// Both values are stored as given. Nothing ties a null selection to the availability flag.
		/// </summary>
		public SelectTemplateResult (InternationalizationTemplateInfo selected, bool templatesAvailable)
		{
			SelectedTemplate = selected;
			AreTemplatesAvailable = templatesAvailable;
		}
	}
}
