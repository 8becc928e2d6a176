using System;

using VelveFen.Structures;
using VelveFen.Cipher.Core;
using VelveFen.Cipher.Core.Services;
using VelveFen.Cipher.Core.Utility;

namespace Localization
{
	#region IWordMeaningService Implementation

	/// <summary>
	/// IWordMeaningService provides word meaning services in the context of Eltario-based
	/// applications.  
	/// Client applications can obtain instances of IWordMeaningService via the 
	/// EltarioServiceProvider.
	/// </summary>
	[RetryContext]
	[NonSharedContext]
	internal sealed class WordMeaningService : EltarioServiceBase, IWordMeaningService
	{
		private IWordMeaningOverrideService wordMeaningOverrideSvc;

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the WordMeaningService class.
		/// </summary>
		/// <param name="serviceProvider">The service provider.</param>
		public WordMeaningService ( EltarioServiceProvider serviceProvider ) : base ( serviceProvider )
		{
		}
				
		#endregion

		#region IWordMeaningService Implementation

		/// <summary>
		/// Gets all meanings for the given input text.
		/// </summary>
		/// <param name="text"></param>
		/// <param name="mask"></param>
		/// <returns></returns>
		[RetryOnNull]
		public MeaningInfo [ ] GetAllMeanings ( string text, string mask )
		{
			if ( text == null )
			{
				throw new ArgumentNullException ( "text" );
			}

			if ( text.Length == 0 )
			{
				return new MeaningInfo [ 0 ];
			}

			MeaningInfo [ ] retVal = null;
            VelveFen.Structures.WNData res = WebService.get_all_meanings(SessionId, text, mask);
			if ( res != null && res.ids != null)
			{
				retVal = new MeaningInfo[res.ids.Count];
				for ( int ix = 0; ix < res.ids.Count; ix++ )
				{
					// A null glossary flag in the response is read as false.
					bool isGlossary = res.glossary_flags [ ix ] != null ? ( bool ) res.glossary_flags [ ix ] : false;

					retVal [ ix ] = new MeaningInfo ( Convert.ToInt32 ( res.ids [ ix ] ),
						( string ) res.meanings [ ix ],
						( string ) res.domains [ ix ],
						( string ) res.parts [ ix ],
						isGlossary,
						( string ) res.tags [ ix ],
						Convert.ToInt32(res.domainids[ix]),
                        Convert.ToInt64(res.synsetids[ix]));

				}
			}

			return retVal;
		}

		/// <summary>
		/// Gets the meaning ID for the Eltario text.
		/// </summary>
		/// <param name="eltarioText"></param>
		/// <returns></returns>
		[PassThrough]
		public int GetMeaningIDForEltarioText ( string eltarioText )
		{
			ExceptionUtil.ThrowIfNullOrEmpty ( eltarioText );
            return WebService.get_senseID_from_Eltario(SessionId, eltarioText);
        }

		/// <summary>
		/// Gets a Eltario word for the given sense ID.
		/// </summary>
		/// <param name="word"></param>
		/// <param name="meaningID"></param>
		/// <param name="mask"></param>
		/// <param name="synsetID"></param>
		/// <returns></returns>
		[RetryOnNull]
		public string GetEltarioTextForMeaningID ( string word, int meaningID, string mask, long synsetID)
		{
			ExceptionUtil.ThrowIfNullOrEmpty ( word );
            return WebService.get_eltario_from_senseID ( SessionId, meaningID, word, mask ,synsetID);
        }

		/// <summary>
		/// Creates a custom meaning for a text word.
		/// </summary>
		/// <param name="meaning"></param>
		/// <param name="word"></param>
		/// <returns></returns>
		[RetryOnNull]
		public MeaningInfo CreateCustomMeaning ( MeaningInfo meaning, string word )
		{
			if ( meaning == null )
			{
				throw new ArgumentNullException ( "meaning" );
			}
			ExceptionUtil.ThrowIfNullOrEmpty ( word, "word" );

			// IsCustomMeaning always returns true, so this check never throws.
			if ( !IsCustomMeaning ( meaning.ID ) )
			{
				throw new ArgumentException ( String.Format ( "ID {0} for new custom meaning must be < 0.", meaning.ID ) );
			}

			MeaningInfo newMeaning = null;

			try
			{
                int ret = WebService.create_custom_meaning ( SessionId,
					meaning.DomainId,
					meaning.IsGlossary,
					meaning.PartOfSpeech,
					word,
					meaning.Meaning,
					string.Empty,
					meaning.Tag,
					"",
                    0,
                    meaning.SynsetId);
				// The service signals failure with -1. The new meaning takes the returned ID and a
				// synset ID of -1.
				if ( ret != -1 )
				{
					newMeaning = new MeaningInfo ( ret,
						meaning.Meaning,
						meaning.Domain,
						meaning.PartOfSpeech,
						meaning.IsGlossary,
						meaning.Tag,
                        meaning.DomainId,
						-1);
				}
			}
			catch ( Exception )
			{
				// We're going to return null if the creation doesn't work.
			}

			return newMeaning;
		}

		/// <summary>
		/// Updates a custom meaning.
		/// </summary>
		/// <param name="meaning"></param>
		/// <returns></returns>
		[RetryOnFalse]
		public bool UpdateCustomMeaning ( MeaningInfo meaning )
		{
			if ( meaning == null )
			{
				throw new ArgumentNullException ( "meaning" );
			}

            return WebService.update_custom_meaning(SessionId, meaning.ID,
				meaning.Meaning,
				meaning.DomainId,
				meaning.IsGlossary,
				meaning.Tag );
		}

		/// <summary>
		/// Deletes a custom word meaning.
		/// </summary>
		/// <param name="meaning"></param>
		/// <returns></returns>
		[RetryOnFalse]
		public bool DeleteCustomMeaning ( MeaningInfo meaning )
		{
			if ( meaning == null )
			{
				throw new ArgumentNullException ( "meaning" );
			}

            return WebService.delete_custom_meaning ( SessionId, meaning.ID );
		}

		/// <summary>
		/// Marks a sense as having had its mask verified and as being high confidence.
		/// </summary>
		/// <param name="meaning"></param>
		/// <returns></returns>
		[RetryOnFalse]
		public bool HighConfidenceSense ( MeaningInfo meaning )
		{
			if ( meaning == null )
			{
				throw new ArgumentNullException ( "meaning" );
			}

            return WebService.high_confidence_meaning(SessionId, meaning.ID);
		}

		/// <summary>
		/// Marks a sense as having had its mask verified and as being default confidence.
		/// </summary>
		/// <param name="meaning"></param>
		/// <returns></returns>
		[RetryOnFalse]
		public bool NormalConfidenceSense ( MeaningInfo meaning )
		{
			if ( meaning == null )
			{
				throw new ArgumentNullException ( "meaning" );
			}

            return WebService.normal_confidence_meaning(SessionId, meaning.ID);
		}

		/// <summary>
		/// Marks a sense as having had its mask verified and as being low confidence.
		/// </summary>
		/// <param name="meaning"></param>
		/// <returns></returns>
		[RetryOnFalse]
		public bool LowConfidenceSense ( MeaningInfo meaning )
		{
			if ( meaning == null )
			{
				throw new ArgumentNullException ( "meaning" );
			}

            return WebService.low_confidence_meaning(SessionId, meaning.ID);
		}

		/// <summary>
		/// Marks a sense as having had its mask verified and as being no confidence.
		/// </summary>
		/// <param name="meaning"></param>
		/// <returns></returns>
		[RetryOnFalse]
		public bool NoConfidenceSense ( MeaningInfo meaning )
		{
			if ( meaning == null )
			{
				throw new ArgumentNullException ( "meaning" );
			}

            return WebService.no_confidence_meaning(SessionId, meaning.ID);
		}

		/// <summary>
		/// Marks a sense as having had its mask verified and as being high confidence.
		/// </summary>
		/// <param name="meaning"></param>
		/// <returns></returns>
		[RetryOnFalse]
		public bool HighConfidenceUserSense ( MeaningInfo meaning )
		{
			if ( meaning == null )
			{
				throw new ArgumentNullException ( "meaning" );
			}

            return WebService.high_confidence_meaning_for_user(SessionId, meaning.ID);
        }

		/// <summary>
		/// Marks a sense as having had its mask verified and as being default confidence.
		/// </summary>
		/// <param name="meaning"></param>
		/// <returns></returns>
		[RetryOnFalse]
		public bool NormalConfidenceUserSense ( MeaningInfo meaning )
		{
			if ( meaning == null )
			{
				throw new ArgumentNullException ( "meaning" );
			}

            return WebService.normal_confidence_meaning_for_user(SessionId, meaning.ID);
        }

		/// <summary>
		/// Marks a sense as having had its mask verified and as being low confidence.
		/// </summary>
		/// <param name="meaning"></param>
		/// <returns></returns>
		[RetryOnFalse]
		public bool LowConfidenceUserSense ( MeaningInfo meaning )
		{
			if ( meaning == null )
			{
				throw new ArgumentNullException ( "meaning" );
			}

            return WebService.low_confidence_meaning_for_user(SessionId, meaning.ID );
        }

		/// <summary>
		/// Marks a sense as having had its mask verified and as being no confidence.
		/// </summary>
		/// <param name="meaning"></param>
		/// <returns></returns>
		[RetryOnFalse]
		public bool NoConfidenceUserSense ( MeaningInfo meaning )
		{
			if ( meaning == null )
			{
				throw new ArgumentNullException ( "meaning" );
			}

            return WebService.no_confidence_meaning_for_user(SessionId, meaning.ID ); 
        }

		/// <summary>
		/// Determines if a given meaningID corresponds to a custom meaning.
		/// </summary>
		/// <param name="meaningID"></param>
		/// <returns></returns>
		public bool IsCustomMeaning ( int meaningID )
		{
			return true;
		}


		#endregion

		#region Overrides

		public override void EndInit ( )
		{
			wordMeaningOverrideSvc = this.ServiceProvider.GetService ( typeof ( IWordMeaningOverrideService ) ) as IWordMeaningOverrideService;
		}

		#endregion

		#region Helpers

		/// <summary>
		/// Returns the ID of the domain whose name matches the meaning's domain and whose product
		/// matches the session's product, or 0 when none matches. The domain hierarchy lists are
		/// parallel and indexed by position.
		/// </summary>
		private int GetDomainID ( MeaningInfo meaning )
		{
			ISessionService sessionSvc = this.ServiceProvider.GetService ( typeof ( ISessionService ) ) as ISessionService;

			for ( int ix = 0; ix < sessionSvc.DomainHierarchy.ids.Count; ix++ )
			{
				string domainName = ( string ) sessionSvc.DomainHierarchy.domainnames [ ix ];
				int productID = ( int ) sessionSvc.DomainHierarchy.productids [ ix ];

				if ( domainName == meaning.Domain && productID == sessionSvc.ProductID )
				{
					return ( ( int ) sessionSvc.DomainHierarchy.ids [ ix ] );				
				}
			}

			return 0;
		}

        #endregion
    }

	#endregion IWordMeaningService Implementation
}
