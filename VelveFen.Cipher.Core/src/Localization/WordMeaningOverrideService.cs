using System;

using VelveFen.Structures;
using VelveFen.Cipher.Core;
using VelveFen.Cipher.Core.Services;
using VelveFen.Cipher.Core.Utility;

namespace Localization
{
	#region ICustomWordMeaning Implementation

	/// <summary>
	/// IWordMeaningOverrideService provides override services in the context of Eltario-based
	/// applications.  
	/// This service is responsible for providing composite word level information and 
    /// overriding those senses with client contributed "confidence" stats.  
	/// Client applications can obtain instances of IWordMeaningOverrideService via the EltarioServiceProvider.
	/// </summary>
	[RetryContext]
	[NonSharedContext]
	internal sealed class WordMeaningOverrideService : EltarioServiceBase, IWordMeaningOverrideService
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the WordMeaningOverrideService class.
		/// </summary>
		/// <param name="serviceProvider"></param>
		public WordMeaningOverrideService ( EltarioServiceProvider serviceProvider ) : base ( serviceProvider ) 
		{
		}

		#endregion

		#region IWordMeaningOverrideService Implementation

		/// <summary>
		/// Gets all meaning overrides for the given text.
		/// </summary>
		/// <param name="text"></param>
		/// <param name="mask"></param>
		/// <returns></returns>
		public MeaningOverrideInfo [ ] GetAllMeaningOverrides ( string text, string mask )
		{
			if ( text == null )
			{
				throw new ArgumentNullException ( "text" );
			}

			MeaningOverrideInfo [ ] retVal = null;

            // A null response yields null rather than an empty array, so callers must check for
            // null.
            VelveFen.Structures.Override res = WebService.get_all_overrides(SessionId, text, mask);
            if ( res != null )
			{
				// All parallel lists in the response are indexed by position in res.ids, so they
				// must be at least as long as res.ids.
				retVal = new MeaningOverrideInfo [ res.ids.Count ];
				for ( int ix = 0; ix < res.ids.Count; ix++ )
				{
					MeaningOverrideInfo each = new MeaningOverrideInfo ( Convert.ToInt32 ( res.ids [ ix ] ),
						res.word,
						( string ) res.meanings [ ix ],
						( int ) res.types [ ix ],
						( string ) res.reasons [ ix ],
						( string ) res.tags [ ix ],
						( string ) res.domains [ ix ],
						( int ) res.domain_ids [ ix ] );

					retVal [ ix ] = each;
				}
			}

			return retVal;
		}

        /// <summary>
        /// Creates a new composite word meaning from a custom domain meaning.
        /// </summary>
        /// <param name="overrideInfo"></param>
        /// <param name="meaning"></param>
        /// <param name="parentText"></param>
        /// <param name="mask"></param>
        /// <returns></returns>
		public MeaningOverrideInfo CreateMeaningOverride ( MeaningOverrideInfo overrideInfo,
			MeaningInfo meaning,
			string parentText,
			string mask )
		{
			if ( overrideInfo == null )
			{
				throw new ArgumentNullException ( "overrideInfo" );
			}

			MeaningOverrideInfo newOverrideInfo = null;
            int ret = WebService.create_custom_meaning(SessionId,
				overrideInfo.DomainID,
				meaning.IsGlossary,
				meaning.PartOfSpeech,
				overrideInfo.OverrideText,
				meaning.Meaning,
				string.Empty,
				overrideInfo.Tag,
                overrideInfo.OverrideTypeID.ToString(),
                meaning.ID,
                meaning.SynsetId);
			// The service returns -1 on failure, and this method then returns null. Otherwise the
			// returned value becomes the new override's ID.
			if ( ret != -1 )
			{
				newOverrideInfo = new MeaningOverrideInfo ( ret,
					overrideInfo.Word,
					overrideInfo.Meaning,
					overrideInfo.OverrideTypeID,
					overrideInfo.OverrideText,
					overrideInfo.Tag,
					overrideInfo.Domain,
                    overrideInfo.DomainID );
			}

			return newOverrideInfo;
		}

        /// <summary>
        /// Deletes a custom word level override.
        /// </summary>
        /// <param name="overrideInfo"></param>
        /// <returns></returns>
        [RetryOnFalse]
		public bool DeleteMeaningOverride ( MeaningOverrideInfo overrideInfo )
		{
			if ( overrideInfo == null )
			{
				throw new ArgumentNullException ( "overrideInfo" );
			}

            return WebService.delete_custom_override(SessionId, overrideInfo.ID);
		}

        /// <summary>
        /// Updates a custom words level override information.
        /// </summary>
        /// <param name="overrideInfo"></param>
        /// <returns></returns>
		[RetryOnFalse]
		public bool UpdateMeaningOverride ( MeaningOverrideInfo overrideInfo )
		{
			if ( overrideInfo == null )
			{
				throw new ArgumentNullException ( "overrideInfo" );
			}

            return WebService.update_custom_override ( SessionId,
				overrideInfo.ID,
				overrideInfo.OverrideText,
				overrideInfo.OverrideTypeID,
				overrideInfo.Tag,
				overrideInfo.DomainID );
		}
		#endregion
	}

	#endregion ICustomWordMeaning Implementation
}
