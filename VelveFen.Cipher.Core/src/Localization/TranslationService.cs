using System;
using System.Collections;
using System.Collections.Specialized;

using VelveFen.Structures;
using VelveFen.Cipher.Core;
using VelveFen.Cipher.Core.Services;

namespace Localization
{
	#region TranslationService Implementation

	/// <summary>
	/// <p>Translates Eltario text from its English message key into the language(s) specified by the end-user.</p> 
	/// </summary>
	[NonSharedContext]
	internal class TranslationService : EltarioServiceBase, ITranslationService
	{
		#region Constructors

		internal TranslationService ( EltarioServiceProvider provider ) : base ( provider )
		{
		}

		#endregion

		#region Members

		/// <summary>
		/// Cache of translations keyed by language ID and source text, so the same text in two
		/// languages gets two entries.
		/// </summary>
		private StringDictionary lookupTable = new StringDictionary ( );

		#endregion
	
		#region ITranslationService Members

		public string TranslateEltarioText ( string eltarioString )
		{		
			// The key carries the current UI language, so a lookup never returns a translation
			// made for another language.
			string lookupKey = GetKey ( eltarioString, SessionInfo.SessionData.uiLangID );
			string xlate = lookupTable [ lookupKey ];

			if ( xlate == null )
			{
				xlate = WebService.translate_single_string ( SessionId, SessionInfo.SessionData.uiLangID, eltarioString );
				lookupTable [ lookupKey ] = xlate;
			}

			return xlate;
		}

		/// <summary>
		/// Returns an array parallel to the input: entry i is the translation of eltarioStrings[i].
		/// Only cache misses go to the web service, in a single batched request.
		/// </summary>
		public string [ ] TranslateEltarioText ( string [ ] eltarioStrings )
		{
			if ( eltarioStrings == null )
			{
				throw new ArgumentNullException ( "eltarioStrings" );
			}

			// An empty input returns an empty array without calling the web service.
			if ( eltarioStrings.Length == 0 )
			{
				return new string [ 0 ];
			}

			string [ ] xlated = new string [ eltarioStrings.Length ];

			// Positions in eltarioStrings that missed the cache, used later to place each batched
			// result back at its original index.
			ArrayList toXlateIndexes = new ArrayList ( );

			for ( int ix = 0; ix < eltarioStrings.Length; ix++ )
			{
				string lookupKey = GetKey ( eltarioStrings [ ix ], SessionInfo.SessionData.uiLangID );
				string xlate = lookupTable [ lookupKey ];

				// We don't have a translation for this string.
				if ( xlate == null )
				{
					toXlateIndexes.Add ( ix );
				}
				else
				{
					xlated [ ix ] = xlate;
				}
			}

            object [ ] idsToXlate = new object [ toXlateIndexes.Count ];
			object [ ] toXlate = new object [ toXlateIndexes.Count ];

			for ( int ix = 0; ix < toXlateIndexes.Count; ix++ )
			{
				int xlateIx = ( int ) toXlateIndexes [ ix ];
				toXlate [ ix ] = eltarioStrings [ xlateIx ];
                // Every request in the batch is tagged with the same language ID, the current UI
                // language.
                idsToXlate [ ix ] = SessionInfo.SessionData.uiLangID;
			}

			if ( toXlateIndexes.Count > 0 )
			{
                UITranslationRequests uireq = new UITranslationRequests();
                uireq.session = this.SessionId;
                uireq.requests = new ArrayList(toXlate);
                uireq.ids = new ArrayList(idsToXlate);
                UITranslations res = WebService.translate_request_structure(uireq, SessionInfo.SessionData.uiLangID);


                // Result i is matched to toXlateIndexes[i], so the service must return
                // translations in request order. If it returns fewer than requested, the remaining
                // slots stay null.
                for (int ix = 0; ix < res.translations.Count; ix++)
                {
                    string xlatedStr = (string)res.translations[ix];

                    int key_ix = (int)toXlateIndexes[ix];
                    xlated[key_ix] = xlatedStr;
                }

				// The whole input is written back to the cache, hits included, under the current
				// language key. Duplicate input strings share one key, so the last one written
				// wins.
				for ( int ix = 0; ix < eltarioStrings.Length; ix++ )
				{
					string lookupKey = GetKey ( eltarioStrings [ ix ], SessionInfo.SessionData.uiLangID );
					lookupTable [ lookupKey ] = xlated [ ix ];
				}
			}

			return xlated;
		}

		#endregion

		#region Overrides

		/// <summary>
		/// Dropping the whole cache on a language change keeps it from growing with entries for
		/// languages no longer shown.
		/// </summary>
		internal override void OnLanguageChanged ( object sender, LanguageChangeInfo info )
		{
			lookupTable = new StringDictionary ( );
		}

		#endregion

		#region Helpers

		/// <summary>
		/// Example: language ID 1033 and text "Save" give the key "1033-Save".
		/// </summary>
		private string GetKey ( string str, int langId )
		{
			return string.Format ( "{0}-{1}", Convert.ToString ( langId ), str );
		}

		#endregion
	}

	#endregion TranslationService Implementation
}
