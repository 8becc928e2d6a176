using VelveFen.Structures;

namespace VelveFen.Cipher.Core.Services
{
	/// <summary>The reference lists the server holds for the session.</summary>
	public interface IReferenceListService
	{
		OrganizationInfo[] GetOnBehalfOrganizations();
		/// <summary>
		/// There are three separate language lists. The settings form fills one box from each and
		/// selects the session's language by ID.
		/// </summary>
		LanguageInfo[] GetUILanguages();
		LanguageInfo[] GetDocumentLanguages();
		LanguageInfo[] GetTargetLanguages();
		ProductInfo[] GetProducts();
		DomainInfo[] GetDomains();
		DomainHierarchy GetDomainHierarchy();
		MeaningOverrideTypeInfo[] GetMeaningOverrideTypes();
		CodePageInfo[] GetCodePages();
		GenderInfo[] GetGenders();
	}
}
