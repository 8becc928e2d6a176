/*
 * Wraps the web service's template and record calls for internationalized interface text. It turns
 * the server's i18nTemplate and i18nRecord structures into the Info objects callers use, and
 * converts them back. Every call passes the session id taken from the shared service provider, so
 * a session must already exist. Reads convert inline or through ConvertRecordToRecordInfo, and
 * updates go through ConvertRecordInfoToRecord or ConvertTemplateInfoToTemplate. GetTemplate
 * chains GetPivotTextForRecord and GetTemplates: it finds a record's template by searching the
 * templates the server offers for the record's pivot-language text.
 */
using System;
using VelveFen.Cipher.Core;
using VelveFen.Cipher.Core.Services;
using VelveFen.Cipher.Core.Utility;
using Structures = VelveFen.Structures;
using Utility = VelveFen.Cipher.Core.Utility;

namespace Localization
{
	/// <summary>
	/// Provide functionality to enable interface widgets to be internationalized.
	/// </summary>
	/// <remarks>
	/// The service provides functionality to:
	/// 
	/// 1. Manage templates
	/// 2. Manage records
	/// 3. Generate records out of templates
	/// </remarks>
	[RetryContext]
	[NonSharedContext]
	class InternationalizationService : EltarioServiceBase, IInternationalizationService
	{
		internal InternationalizationService(EltarioServiceProvider serviceProvider) : base(serviceProvider) {}
		
		#region IInternationalizationService Members
		/// <summary>
		/// Returns a fixed string held in code on every read; it is not fetched from the server.
		/// </summary>
		public string EltarioStartIdentifier { get { return "Νịȃмӓẏ␣Տṭāṛṫẹŕ␣Ɓĺōϲƙ"; } }
		public string EltarioEndIdentifier { get { return "Νǐāмẚỵ␣Ęŉḋ␣Βĺōćķ"; } }
		[RetryOnNull]
		public InternationalizationTemplateInfo[] GetTemplates(string text)
		{
			// Stays null when the server returns null, so callers get null rather than an empty
			// array in that case; GetTemplate replaces that null with an empty array.
			InternationalizationTemplateInfo[] tplInfos = null;
			var templates = this.WebService.get_templates(this.SessionId, text);
			if (templates != null) {
				// The code treats a reply holding a single entry with a null name as no templates,
				// and returns an empty array instead of one blank template.
				if (templates.Length == 1 && templates[0].name == null) {
					return new InternationalizationTemplateInfo[0];
				}
				tplInfos = new InternationalizationTemplateInfo[templates.Length];
				for (int i=0; i<templates.Length; ++i) {
					var template = templates[i];
					tplInfos[i] = new InternationalizationTemplateInfo(
						template.uniqueID,
						template.name,
						template.pivotLangID,
						template.prefixComment,
						template.postfixComment
						);
					// A template without overrides is kept, as in CreateTemplate and
					// ConvertRecordToRecordInfo.
					if (template.langOverrides != null) {
						// Each server override is rebuilt from its target language ID and
						// replacement text, keeping the server's order.
						tplInfos[i].Overrides = new InternationalizationLanguageOverrideInfo[template.langOverrides.Length];
						for (int j=0; j<template.langOverrides.Length; ++j) {
							tplInfos[i].Overrides[j] = new InternationalizationLanguageOverrideInfo(
								template.langOverrides[j].toLangID,
								template.langOverrides[j].@override
								);
						}
					}
				}
			}
			return tplInfos;
		}
		public InternationalizationTemplateInfo GetTemplate(InternationalizationRecordInfo record)
		{
			if (record == null) {
				throw new ArgumentNullException("record");
			}
			InternationalizationTemplateInfo resultTplInfo = null;
			// A TemplateID of zero or less is taken as no template, so the server is not asked and
			// null is returned.
			if (record.TemplateID > 0) {
				string text = GetPivotTextForRecord(record);
				// Templates are looked up by the record's pivot text, then matched by ID; with
				// TemplateID 12 and templates 4 and 12 returned, template 12 is the result, while
				// no match leaves it null.
				var tplInfos = this.GetTemplates(text) ?? new InternationalizationTemplateInfo[0];
				foreach (var tplInfo in tplInfos) {
					if (tplInfo.ID == record.TemplateID) {
						resultTplInfo = tplInfo;
						break;
					}
				}
			}
			return resultTplInfo;
		}
		
		public InternationalizationTemplateInfo CreateTemplate(string text)
		{
			// Creates a template with an empty name, and with prefix, postfix and overrides all
			// taken from the server's reply.
			return this.CreateTemplate(text, string.Empty, null);
		}
		
		public InternationalizationTemplateInfo CreateTemplate(string text, string templateName, InternationalizationRecordInfo record)
		{
			Utility.ExceptionUtil.ThrowIfNullOrEmpty(text, "text");
			InternationalizationTemplateInfo tplInfo = null;
			// The server supplies the ID and pivot language; the name always comes from
			// templateName, never from the server.
			var template = this.WebService.create_template(this.SessionId, text);
			if (template != null) {
				tplInfo = new InternationalizationTemplateInfo(
					template.uniqueID,
					templateName,
					template.pivotLangID,
					record != null ? record.Prefix : template.prefixComment,
					record != null ? record.Postfix : template.postfixComment
					);
				// When a record is given, its prefix, postfix and overrides replace the server's,
				// so the template mirrors the record; record.Overrides must not be null here,
				// since its Length is read directly.
				if (record != null) {
					tplInfo.Overrides = new InternationalizationLanguageOverrideInfo[record.Overrides.Length];
					for (int i=0; i<record.Overrides.Length; ++i) {
						tplInfo.Overrides[i] = record.Overrides[i];
					}
				}
				else if (template.langOverrides != null) {
					tplInfo.Overrides = new InternationalizationLanguageOverrideInfo[template.langOverrides.Length];
					for (int i=0; i<tplInfo.Overrides.Length; ++i) {
						tplInfo.Overrides[i] = new InternationalizationLanguageOverrideInfo(
							template.langOverrides[i].toLangID,
							template.langOverrides[i].@override
							);
					}
				}
			}
			// Null when the server returns no template.
			return tplInfo;
		}
		
		public bool UpdateTemplate(InternationalizationTemplateInfo template)
		{
			if (template == null) {
				throw new ArgumentNullException("template");
			}
			// The template's Overrides must not be null, because the converter reads its Length.
			var tpl = ConvertTemplateInfoToTemplate(template);
			return this.WebService.update_template(this.SessionId, tpl);
		}
		
		public bool DeleteTemplate(InternationalizationTemplateInfo template)
		{
			if (template == null) {
				throw new ArgumentNullException("template");
			}
			// Only the template ID is sent; the argument's other fields play no part.
			return this.WebService.delete_template(this.SessionId, template.ID);
		}
		
		public InternationalizationRecordInfo CreateRecord(string text)
		{
			Utility.ExceptionUtil.ThrowIfNullOrEmpty(text, "text");
			InternationalizationRecordInfo recInfo = null;
			// Creates a record straight from text; the overload below instead asks the server for
			// a record leveraged from an existing template's ID.
			var rec = this.WebService.create_record(this.SessionId, text);
			if (rec != null) {
				recInfo = ConvertRecordToRecordInfo(rec);
			}
			return recInfo;
		}
		
		public InternationalizationRecordInfo CreateRecord(InternationalizationTemplateInfo template)
		{
			if (template == null) {
				throw new ArgumentNullException("template");
			}
			InternationalizationRecordInfo recInfo = null;
			// Only template.ID is sent to the server.
			var rec = this.WebService.create_leveraged_record(this.SessionId, template.ID);
			if (rec != null) {
				recInfo = ConvertRecordToRecordInfo(rec);
			}
			return recInfo;
		}
		
		public InternationalizationRecordInfo GetRecord(string i18nComment)
		{
			Utility.ExceptionUtil.ThrowIfNullOrEmpty(i18nComment, "i18nComment");
			InternationalizationRecordInfo recInfo = null;
			// The record is looked up by the i18n comment string, which must be non-empty; a null
			// reply gives a null result.
			var rec = this.WebService.get_record(this.SessionId, i18nComment);
			if (rec != null)
			{
				recInfo = ConvertRecordToRecordInfo(rec);
			}
			return recInfo;
			
		}
		
		public string UpdateRecord(InternationalizationRecordInfo record)
		{
			if (record == null) {
				throw new ArgumentNullException("record");
			}
			// The record's Overrides must not be null, because ConvertRecordInfoToRecord reads its
			// Length.
			var rec = ConvertRecordInfoToRecord(record);
			// Returns the server's string reply unchanged.
			return this.WebService.update_record(this.SessionId, rec);
		}
		
		[RetryOnFalse]
		public bool DeleteRecord(InternationalizationRecordInfo record)
		{
			if (record == null) {
				throw new ArgumentNullException("record");
			}
			// Only the record ID is sent to the server.
			return this.WebService.delete_record(this.SessionId, record.ID);
		}
		#endregion
		
		/// <summary>
		/// The pivot text is the override whose language equals the record's pivot language. If no
		/// such override exists, a EltarioException is thrown, and the sink passes it on unchanged.
		/// </summary>
		private string GetPivotTextForRecord(InternationalizationRecordInfo record)
		{
			// Scans the overrides in order and returns the first one in the pivot language, so
			// with duplicates the earliest wins.
			var overrides = record.Overrides;
			var pivotID = record.PivotLanguageID;
			foreach (var langOverride in overrides) {
				if (langOverride.LanguageID == pivotID) {
					return langOverride.ReplacementText;
				}
			}
			throw new EltarioException(string.Format("Unable to find pivot text for record '{0}'", record.ID));
		}
		
		private InternationalizationRecordInfo ConvertRecordToRecordInfo(Structures.i18nRecord rec)
		{
			var recInfo = new InternationalizationRecordInfo(
				rec.uniqueID,
				rec.pivotLangID,
				rec.prefixComment,
				rec.postfixComment,
				rec.bound
				);
			// TemplateID is set separately because the constructor call above does not take it.
			recInfo.TemplateID = rec.templateID;
			// Overrides is left as the constructor sets it when the server sends none.
			if (rec.langOverrides != null) {
				recInfo.Overrides = new InternationalizationLanguageOverrideInfo[rec.langOverrides.Length];
				for (int i=0; i<recInfo.Overrides.Length; ++i) {
					recInfo.Overrides[i] = new InternationalizationLanguageOverrideInfo(
						rec.langOverrides[i].toLangID,
						rec.langOverrides[i].@override
						);
				}
			}
			return recInfo;
		}
		
		private Structures.i18nRecord ConvertRecordInfoToRecord(InternationalizationRecordInfo recInfo)
		{
			var rec = new Structures.i18nRecord();
			rec.uniqueID = recInfo.ID;
			rec.pivotLangID = recInfo.PivotLanguageID;
			rec.prefixComment = recInfo.Prefix;
			rec.postfixComment = recInfo.Postfix;
			rec.bound = recInfo.BoundToTemplate;
			rec.templateID = recInfo.TemplateID;
			// Each override is rebuilt with uniqueID -1 and parentRowID set to the record ID; only
			// its language and text come from the Info object.
			var langOverrides = new Structures.langOverride[recInfo.Overrides.Length];
			for (int i=0; i<recInfo.Overrides.Length; ++i) {
				langOverrides[i] = new Structures.langOverride();
				langOverrides[i].uniqueID = -1;
				langOverrides[i].parentRowID = recInfo.ID;
				langOverrides[i].toLangID = recInfo.Overrides[i].LanguageID;
				langOverrides[i].@override = recInfo.Overrides[i].ReplacementText;
			}
			rec.langOverrides = langOverrides;
			return rec;
		}
		
		private Structures.i18nTemplate ConvertTemplateInfoToTemplate(InternationalizationTemplateInfo tplInfo)
		{
			// Mirrors ConvertRecordInfoToRecord, but carries the name and has no bound flag or
			// template ID.
			var tpl = new Structures.i18nTemplate();
			tpl.uniqueID = tplInfo.ID;
			tpl.pivotLangID = tplInfo.PivotLanguageID;
			tpl.prefixComment = tplInfo.Prefix;
			tpl.postfixComment = tplInfo.Postfix;
			tpl.name = tplInfo.Name;
			var langOverrides = new Structures.langOverride[tplInfo.Overrides.Length];
			for (int i=0; i<tplInfo.Overrides.Length; ++i) {
				langOverrides[i] = new Structures.langOverride();
				langOverrides[i].uniqueID = -1;
				langOverrides[i].parentRowID = tplInfo.ID;
				langOverrides[i].toLangID = tplInfo.Overrides[i].LanguageID;
				langOverrides[i].@override = tplInfo.Overrides[i].ReplacementText;
			}
			tpl.langOverrides = langOverrides;
			return tpl;
		}
	}
	/// <summary>
	/// Immutable pair of old and new language IDs, the argument type of
	/// EltarioServiceBase.OnLanguageChanged.
	/// </summary>
	internal class LanguageChangeInfo
	{
		private int oldLanguageID;
		private int newLanguageID;
		public LanguageChangeInfo(int oldLanguageID, int newLanguageID)
		{
			this.oldLanguageID = oldLanguageID;
			this.newLanguageID = newLanguageID;
		}
		public int OldLanguageID { get { return this.oldLanguageID; } }
		public int NewLanguageID { get { return this.newLanguageID; } }
	}
}
