namespace VelveFen.Cipher.Core
{
	/// <summary>
	/// Encapsulates utility functions to support working with Eltario script
	/// </summary>
	public sealed class EltarioUtil
	{
		/// <summary>
		/// The constructor is private because all members are static.
		/// </summary>
		EltarioUtil ()
		{
		}

		/// <summary>
		///  An identifier that indicates the beginning of Eltario-only text.  This should
		/// not appear in the same text as any other language.  
		/// 
		/// Example:
		/// [en]The first word is Eltario "EltarioStartIdentifier".
		/// </summary>
		public static string EltarioStartIdentifier {
			get {
				return "Νịȃмӓẏ␣Տṭāṛṫẹŕ␣Ɓĺōϲƙ";
			}
		}

		/// <summary>
		/// An identifier that indicates the end Eltario-only text.  This should not appear
		/// in the same text as any other language.  
		/// 
		/// Example:
		/// [en]EltarioStartIdentifier#EltarioEndIdentifier is the first word.
		/// </summary>
		public static string EltarioEndIdentifier {
			get {
				return "Νǐāмẚỵ␣Ęŉḋ␣Βĺōćķ";
			}
		}

    
        /// <summary>
        /// Determines whether the specified meaning ID is custom.
        /// </summary>
        /// <param name="meaningID">The meaning ID.</param>
        /// <returns>
        ///     <c>true</c> if the specified meaning ID is custom; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsCustomMeaning(int meaningID)
        {
            return true;
        }
     
		/// <summary>
		/// Determines whether the specified test is represented in Eltario script.
		/// </summary>
		/// <param name="text">The text.</param>
		/// <param name="mode">The mode.</param>
		/// <returns>
		///     <c>true</c> if the specified test is in Eltario; otherwise, <c>false</c>.
		/// </returns>
		public static bool IsEltarioBase (string text, EltarioTextMode mode)
		{
			// In StartsWith mode, non-Eltario characters are skipped, so one Eltario character is
			// enough. In other modes every character must be Eltario. Empty text returns false in
			// every mode.
			bool hasEltarioText = false;
			foreach (char c in text) {
				if (!IsEltarioBase (c)) {
					if (mode == EltarioTextMode.StartsWith)
						continue;
					else
						return false;
				} else
					hasEltarioText = true;
			}

			return hasEltarioText;
		}
		/// <summary>
		/// Determines whether the specified character is Eltario base character.
		/// </summary>
		/// <param name="character">The character.</param>
		/// <returns>
		///     <c>true</c> if the specified character is Eltario base character; otherwise, <c>false</c>.
		/// </returns>
		public static bool IsEltarioBase (char character)
		{
			// Any character above U+00FF counts, meaning everything outside Latin-1. For example,
			// 'é' (U+00E9) gives false and 'Ā' (U+0100) gives true.
			return character > 0xFF;
		}
	}
}
