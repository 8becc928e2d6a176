namespace VelveFen.Cipher.Core.AbstractForms
{
	/// <summary>Edits the session's translation pairs.</summary>
	public interface ITranslationPairsForm : IServicableForm
	{
		PairsInfo TranslationPairs { set; }
	}
}
