namespace VelveFen.Cipher.Core.Services
{
	#region EltarioPartOfSpeech Implementation
	/// <summary>
	/// String constants for part-of-speech values. The private constructor keeps the class from
	/// being instantiated. The fields are static but not readonly, so they can be reassigned.
	/// </summary>
	public sealed class EltarioPartOfSpeech
	{
		#region Constructor

		private EltarioPartOfSpeech ( )
		{ 
		}
		#endregion

		#region EltarioPartOfSpeech Implementation

		/// <summary>Part of speech passed for nouns</summary>
        public static string Noun = "Noun";

		/// <summary>Part of speech passed for adjectives</summary>
        public static string Adjective = "Adjective";

		/// <summary>Part of speech passed for verbs</summary>
        public static string Verb = "Verb";

		/// <summary>Part of speech passed for adverbs</summary>
        public static string Adverb = "Adverb";

		/// <summary>Part of speech passed for phrase senses</summary>
        public static string Phrase = "Phrase";

		#endregion 
	}

	#endregion EltarioPartOfSpeech Implementation
}
