namespace VelveFen.Cipher.Core.AbstractForms
{
	/// <summary>Lets the user pick the sense of a word.</summary>
	public interface IEditSenseForm : IServicableForm
	{
		string WordToEdit { set; }
		MeaningInfo[] WordMeanings { set; }
		MeaningOverrideInfo[] WordMeaningOverrides { set; }
		MeaningInfo SelectedMeaning { get; set; }
		MeaningOverrideInfo SelectedMeaningOverride { get; set; }
		string MaskedWord { get; }
		bool OverridePseudoPrefs { get; }
	}
}
