namespace VelveFen.Cipher.Core.Services
{
	/// <summary>Internationalization templates and records.</summary>
	public interface IInternationalizationService
	{
		/// <summary>
		/// The start and end identifiers mark the two ends of Eltario text.
		/// </summary>
		string EltarioStartIdentifier { get; }
		string EltarioEndIdentifier { get; }
		InternationalizationTemplateInfo[] GetTemplates(string text);
		InternationalizationTemplateInfo GetTemplate(InternationalizationRecordInfo record);
		InternationalizationTemplateInfo CreateTemplate(string text);
		InternationalizationTemplateInfo CreateTemplate(string text, string templateName, InternationalizationRecordInfo record);
		bool UpdateTemplate(InternationalizationTemplateInfo template);
		bool DeleteTemplate(InternationalizationTemplateInfo template);
		InternationalizationRecordInfo CreateRecord(string text);
		InternationalizationRecordInfo CreateRecord(InternationalizationTemplateInfo template);
		InternationalizationRecordInfo GetRecord(string i18nComment);
		/// <summary>
		/// Returns a string while the other Update and Delete methods return bool, so it is no
		/// success flag.
		/// </summary>
		string UpdateRecord(InternationalizationRecordInfo record);
		bool DeleteRecord(InternationalizationRecordInfo record);
	}
}
