using VelveFen.Structures;

namespace VelveFen.Cipher.Core
{
	/// <summary>The options of the current session; UpdateSession sends the changed ones to the server.</summary>
	public interface ISessionService
	{
		string UserName { get; }
		bool AutoComplete { get; set; }
		bool RetPseudo { get; set; }
		bool TermProof { get; set; }
		string TermProofChar { get; set; }
		bool SentenceProof { get; set; }
		string SentenceProofChar { get; set; }
		string Continuation { get; set; }
		int Threshold { get; set; }
		object[] PublicDomains { get; set; }
		object[] PrivateDomains { get; set; }
		object[] PrivateDomainRights { get; set; }
		LanguageInfo UILanguage { get; set; }
		LanguageInfo DocumentLanguage { get; set; }
		LanguageInfo TargetLanguage { get; set; }
		int OnBehalfOrganizationID { get; set; }
		int ProductID { get; set; }
		DomainHierarchy DomainHierarchy { get; set; }
		/// <summary>
		/// Read-only here; pairs change only through UpdateTranslationPairs.
		/// </summary>
		PairsInfo TranslationPairs { get; }
		/// <summary>
		/// Pass true to send the domain hierarchy as well; the settings form passes false.
		/// </summary>
		void UpdateSession(bool updateDomainHierarchy);
		void ForceDomainUpdate();
		void ReviveSession();
		void Logoff();
		void UpdateTranslationPairs(int codePageID, PairInfo[] changedPairs);
	}
}
