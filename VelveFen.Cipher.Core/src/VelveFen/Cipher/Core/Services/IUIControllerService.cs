using VelveFen.Cipher.Core.AbstractForms;

namespace VelveFen.Cipher.Core.Services
{
	/// <summary>The services' modal user interfaces.</summary>
	public interface IUIControllerService
	{
		/// <summary>
		/// Each method takes the form it shows, so the caller supplies the UI. The call returns
		/// only when the dialog closes.
		/// </summary>
		bool ConfigureSessionWithModalUI(IServicableForm wizardForm);
		string EditSensesWithModalUI(string text, IEditSenseForm editSenseForm);
		/// <summary>
		/// Needs both a record form and a template form.
		/// </summary>
		string InternationalizeWithModalUI(string text, II18NRecordForm recordForm, II18NTemplateForm templateForm);
		SelectTemplateResult SelectInternationalizationTemplateWithModalUI(string text, II18NTemplateForm templateForm);
		string PredictEltarioWithModalMaskUI(string text, IMaskForm maskForm);
		string PredictEltarioWithModalLeveragePhraseUI(string text, ILeveragedPhrasesForm leveragedPhrasesForm);
		void EditTranslationPairsWithModalUI(ITranslationPairsForm pairsForm);
	}
}
