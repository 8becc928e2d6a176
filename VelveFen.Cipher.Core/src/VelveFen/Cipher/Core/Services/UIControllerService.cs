using System;
using System.Windows.Forms;

using VelveFen.Cipher.Core.AbstractForms;
using VelveFen.Cipher.Core.Resources;
using VelveFen.Cipher.Core.Utility;

namespace VelveFen.Cipher.Core.Services
{
	/// <summary>
	/// UIControllerService provides UI services in the context of Eltario-based
	/// applications.  
	/// UIControllerService relies on an IWordMeaningService, IWordMeaningOverrideService 
    /// and an IEltarioTextService provided by the EltarioServiceProvider.  
	/// Client applications can obtain instances of UIControllerService via a EltarioServiceProvider.
	/// </summary>
	public sealed class UIControllerService : EltarioServiceBase, IUIControllerService
	{
		private sealed class TemplateMessages
		{
			public static string NoTemplatesAvailable = "NoTemplatesAvailable";
		}
        
		private EltarioTextManager textMgr;

		// Cached services
		private IWordMeaningService wordMeaningSvc;
		/// <summary>
		/// These are resolved once in EndInit, so they stay null until EndInit has run.
		/// </summary>
		private IWordMeaningOverrideService wordMeaningOverrideSvc;
		private IEltarioTextService eltarioTextSvc;
		private ISessionService sessionSvc;

		// Diagnostics
		private DateTime startTime;

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the UIControllerService class.
		/// </summary>
		/// <param name="serviceProvider"></param>
		public UIControllerService ( EltarioServiceProvider serviceProvider ) : base ( serviceProvider )
		{
		}
		
		#endregion
		
		#region IUIControllerService Implementation

		/// <summary>
		/// Configures the session with a session configuration dialog.
		/// </summary>
		/// <param name="wizardForm"></param>
		/// <returns></returns>
		public bool ConfigureSessionWithModalUI ( IServicableForm wizardForm )
		{
			// Only DialogResult.OK counts as success. Cancel, or the dialog closing any other way,
			// returns false.
			bool configured = false;

			wizardForm.ServiceProvider = this.ServiceProvider;	
			DialogResult dr = wizardForm.ShowDialog ();

			if ( DialogResult.OK == dr )
			{
				configured = true;
			}

			return configured;
		}

		/// <summary>
		/// Edits word senses (either custom or database) using the specified dialog form 
		/// and returns the chosen text (either plain English or Eltario), inclusive of 
		/// any grammar mask, without any pseudo-language or contextual-style markup.
		/// </summary>
		/// <param name="text"></param>
		/// <param name="editSenseForm"></param>
		/// <returns></returns>
		public string EditSensesWithModalUI ( string text, IEditSenseForm editSenseForm )
		{
			// Only null is rejected here. An empty string still reaches the meaning services.
			if ( text == null )
			{
				throw new ArgumentNullException ( "text" );
			}

			return EditSenseWithModalUI ( text, editSenseForm );
		}

		/// <summary>
		/// Internationalizes the input text using the specified form.
		/// </summary>
		/// <param name="text"></param>
		/// <param name="recordForm"></param>
		/// <param name="templateForm"></param>
		/// <returns></returns>
		public string InternationalizeWithModalUI ( string text, II18NRecordForm recordForm, II18NTemplateForm templateForm )
		{
			ExceptionUtil.ThrowIfNullOrEmpty ( text, "text" );

			string xlatedText = text;

			// The internationalization service is looked up on each call rather than cached in
			// EndInit.
			IInternationalizationService i18nSvc = this.ServiceProvider.GetService ( typeof ( IInternationalizationService ) ) as IInternationalizationService;

			InternationalizationTemplateInfo template = null;

			// Check if any i18n records are available for this word.
			InternationalizationRecordInfo record = i18nSvc.GetRecord ( text );
			// A record with ID 0 is treated the same as having no record, so the user is sent
			// through template selection instead.
			if ( record != null && record.ID != 0 )
			{
				SelectTemplateResult templateResult = null;				

				// When the record has no template ID, templateResult stays null, so the record form opens with
				// its template settings left unset.
				if ( record.TemplateID > 0 )
				{   
					// If the record contains a template ID, try to lookup that template.
					template = i18nSvc.GetTemplate ( record );
					templateResult = new SelectTemplateResult ( template, true );
				}
				// Returns null when the user cancels the record form.
				xlatedText = InternationalizeWithModalUI ( text, templateResult, record, recordForm );	
   
			}
			else
			{
				// No database record, assume the default.
				SelectTemplateResult templateResult = SelectInternationalizationTemplateWithModalUI ( text, templateForm );
				xlatedText = InternationalizeWithModalUI ( text, templateResult, null, recordForm );
			}

			return xlatedText;
		}

		/// <summary>
		/// Selects an internationalization template from the server.
		/// </summary>
		/// <param name="text"></param>
		/// <param name="templateForm"></param>
		/// <returns></returns>
		public SelectTemplateResult SelectInternationalizationTemplateWithModalUI ( string text, II18NTemplateForm templateForm )
		{
			ExceptionUtil.ThrowIfNullOrEmpty ( text, "text" );
          
			SelectTemplateResult templateResult = null;

			IInternationalizationService i18nSvc = this.ServiceProvider.GetService ( typeof ( IInternationalizationService ) ) as IInternationalizationService;

			InternationalizationTemplateInfo [ ] templates = i18nSvc.GetTemplates ( text );

			// A null or empty template list still gives a result, with AreTemplatesAvailable
			// false, so callers never receive null from this method.
			if ( templates != null && templates.Length > 0 )
			{
				templateResult = SelectInternationalizationTemplateWithModalUI ( text, templates, templateForm );		
			}
			// There are no records for this text, so create an empty result and be done with it.
			else
			{
				templateResult = new SelectTemplateResult ( null, false );
			}

			return templateResult;
		}

		/// <summary>
		/// Returns null when the mask dialog is not confirmed with OK. Otherwise returns the Eltario
		/// text predicted from the plain text and the mask entered in the dialog.
		/// </summary>
		public string PredictEltarioWithModalMaskUI ( string plainText, IMaskForm maskForm )
		{
			ExceptionUtil.ThrowIfNullOrEmpty ( plainText, "plainText" );

			string eltarioText = null;

			maskForm.ServiceProvider = this.ServiceProvider;
			maskForm.BaseWord = plainText;

			if ( maskForm.ShowDialog ( ) == DialogResult.OK )
			{ 
                IEltarioTextService textSvc = this.ServiceProvider.GetService ( typeof ( IEltarioTextService ) ) as IEltarioTextService;
                eltarioText = textSvc.PredictEltarioText(plainText, maskForm.MaskedWord);
			}

			return eltarioText;
		}

		/// <summary>
		/// The phrases are parsed before the dialog opens so the form can show them. They are
		/// leveraged only if the user confirms with OK; otherwise the method returns null.
		/// </summary>
		public string PredictEltarioWithModalLeveragePhraseUI ( string text, ILeveragedPhrasesForm phraseForm )
		{
			ExceptionUtil.ThrowIfNullOrEmpty ( text, "text" );

			string leverageEltarioText = null;

			IPhraseLeverageService pLvrgSvc = this.ServiceProvider.GetService ( typeof ( IPhraseLeverageService ) ) as IPhraseLeverageService;

			LeverageInfo lvgInfo = pLvrgSvc.ParseLeveragablePhrases ( text );

			phraseForm.ServiceProvider = this.ServiceProvider;
			phraseForm.LeverageInfo = lvgInfo;

			if ( DialogResult.OK == phraseForm.ShowDialog ( ) )
			{
				leverageEltarioText = pLvrgSvc.LeveragePhrases ( lvgInfo );
			}

			return leverageEltarioText;
		}

        /// <summary>
        /// Provides a modal form allowing an end-user to edit pairs of source language text to target language
        /// text - e.g. this language pair to this xlation; overriding the service languages.
        /// </summary>
        /// <param name="pairsForm"></param>
        public void EditTranslationPairsWithModalUI(ITranslationPairsForm pairsForm)
		{
			// sessionSvc is set in EndInit, so calling this before EndInit throws.
			if ( sessionSvc == null ) 
			{
				string msg = "The session service has not been initialized.";
				throw new InvalidOperationException ( msg );
			}
            
			PairsInfo pairsToEdit = sessionSvc.TranslationPairs;      

			if ( pairsToEdit == null )
			{
				string msg = "The session service does not contain any translation pairs.";
				throw new InvalidOperationException ( msg );
			}

			pairsForm.ServiceProvider = this.ServiceProvider;
			pairsForm.TranslationPairs = pairsToEdit;
			DialogResult dr = pairsForm.ShowDialog ( );			
		}
		#endregion

		#region Overrides

		/// <summary>
		/// Looks up and caches the dependent services, then translates this service's own UI text.
		/// It must run before any method that uses the cached services.
		/// </summary>
		public override void EndInit ( )
		{
			// Initialize cache.
			eltarioTextSvc = this.ServiceProvider.GetService ( typeof ( IEltarioTextService ) ) as IEltarioTextService;
			wordMeaningSvc = this.ServiceProvider.GetService ( typeof ( IWordMeaningService ) ) as IWordMeaningService;
			wordMeaningOverrideSvc = this.ServiceProvider.GetService ( typeof ( IWordMeaningOverrideService ) ) as IWordMeaningOverrideService;
			sessionSvc = this.ServiceProvider.GetService ( typeof ( ISessionService ) ) as ISessionService;
			ITranslationService xlateSvc = this.ServiceProvider.GetService ( typeof ( ITranslationService ) ) as ITranslationService;

			// Initialize the Eltario text manager.
			textMgr = new EltarioTextManager ( ResourceMap.Map.Assembly, ResourceMap.Map.UIControllerServicePath, xlateSvc );
			textMgr.TranslateText ( );		
		}

		#endregion

		#region Helpers

		/// <summary>
		/// Preselects the sense the text already encodes. A custom meaning takes priority, and the
		/// overrides are searched only when no meaning matches. Returns the input text unchanged on
		/// cancel, or when pseudo-language output is off and the user did not ask to override that
		/// preference.
		/// </summary>
		private string EditSenseWithModalUI ( string text, IEditSenseForm editSenseForm )
		{
			// Start time for the load-time diagnostic read in wForm_Load.
			startTime = System.DateTime.Now;
			MeaningInfo selectedMeaning = null;
			MeaningOverrideInfo selectedOverride = null;

			// Get base word level information.
			MeaningInfo [ ] meanings = wordMeaningSvc.GetAllMeanings ( text, string.Empty );
			MeaningOverrideInfo [ ] overrides = wordMeaningOverrideSvc.GetAllMeaningOverrides ( text, string.Empty );

			// Only Eltario text carries a sense ID, so plain text opens with nothing preselected.
			if ( EltarioUtil.IsEltarioBase ( text, EltarioTextMode.MixedText ) )
			{
				int senseId = wordMeaningSvc.GetMeaningIDForEltarioText ( text );

				// Check if the sense id is for a custom meaning.
				foreach ( MeaningInfo meaning in meanings )
				{
					if ( meaning.ID == senseId )
					{
						selectedMeaning = meaning;
						break;
					}
				}

				// If there's no custom meaning, check if it's a composite word.
				if ( selectedMeaning == null )
				{
					foreach ( MeaningOverrideInfo meaningOverride in overrides )
					{
						if ( meaningOverride.ID == senseId )
						{
							selectedOverride = meaningOverride;
							break;
						}
					}
				}
			}

			editSenseForm.ServiceProvider = this.ServiceProvider;
			editSenseForm.WordToEdit = text;
			editSenseForm.WordMeanings = meanings;
			editSenseForm.WordMeaningOverrides = overrides;
			editSenseForm.SelectedMeaning = selectedMeaning;
			editSenseForm.SelectedMeaningOverride = selectedOverride;

			string res = null;
			DialogResult dr = editSenseForm.ShowDialog ( );

			if ( DialogResult.OK != dr )
			{
				return text;
			}            

			selectedMeaning = editSenseForm.SelectedMeaning;
			if ( selectedMeaning != null )
			{
				string mask = editSenseForm.MaskedWord;
                if (sessionSvc.RetPseudo || editSenseForm.OverridePseudoPrefs)
				{
					// When a synset ID is present it identifies the sense, so 0 is passed as the
					// meaning ID.
					if (selectedMeaning.SynsetId != 0)
					{
						res = wordMeaningSvc.GetEltarioTextForMeaningID(text, 0, mask, selectedMeaning.SynsetId);
					}
					else
					{
						res = wordMeaningSvc.GetEltarioTextForMeaningID(text, selectedMeaning.ID, mask, selectedMeaning.SynsetId);
					}
					return res;
				}
				return text;
			}
			else if ( editSenseForm.SelectedMeaningOverride != null )
			{
				string mask = editSenseForm.MaskedWord;
                if (sessionSvc.RetPseudo || editSenseForm.OverridePseudoPrefs)
				{
					res = wordMeaningSvc.GetEltarioTextForMeaningID(text, editSenseForm.SelectedMeaningOverride.ID, mask, 0 );
					return res;
				}
				return text;
			}

			// Reached only when the user chose neither a meaning nor an override, and then returns
			// null.
			return res;
		}

		private SelectTemplateResult SelectInternationalizationTemplateWithModalUI ( string text, 
			InternationalizationTemplateInfo [ ] templates,
			II18NTemplateForm templateForm )
		{
			SelectTemplateResult templateResult = new SelectTemplateResult ( );
			// The caller only passes a non-empty template list, so templates are always available
			// here even if the user cancels.
			templateResult.AreTemplatesAvailable = true;

			templateForm.ServiceProvider = this.ServiceProvider;
			templateForm.WordForTemplates = text;
			templateForm.Templates = templates;
			DialogResult dr = templateForm.ShowDialog ( );

			if ( DialogResult.OK == dr )
			{
				InternationalizationTemplateInfo template = templateForm.SelectedTemplate;
				templateResult.SelectedTemplate = template;
			}

			return templateResult;
		}

		private string InternationalizeWithModalUI ( string text,
			SelectTemplateResult selectTemplateResult,
			InternationalizationRecordInfo record,
			II18NRecordForm recordForm )
		{
			string xlatedText = null;

			recordForm.ServiceProvider = this.ServiceProvider;
			recordForm.TextToInternationalize = text;

			// The null checks leave the form's own defaults in place for anything the caller did
			// not supply.
			if ( selectTemplateResult != null )
			{
				recordForm.HasTemplates = selectTemplateResult.AreTemplatesAvailable;

				if ( selectTemplateResult.SelectedTemplate != null )
				{
					recordForm.SelectedTemplate = selectTemplateResult.SelectedTemplate;
				}
			}

			if ( record != null )
			{
				recordForm.Record = record;
			}

			DialogResult dr = recordForm.ShowDialog ( );

			if ( DialogResult.OK == dr )
			{
				xlatedText = recordForm.InternationalizedText;
			}

			return xlatedText;
		}
		#endregion
        
		private void ConfigureModalWindow ( Control ctl, ModalWindowSetup setup )
		{
			if ( setup.WindowFont != null )
			{
				ctl.Font = setup.WindowFont;
			}
			else
			{
				ctl.Font = System.Windows.Forms.SystemInformation.MenuFont;
			}
		}

		private void wForm_Load ( object sender, EventArgs e )
		{
			TimeSpan ts = System.DateTime.Now.Subtract ( startTime );
		}
	}
}
