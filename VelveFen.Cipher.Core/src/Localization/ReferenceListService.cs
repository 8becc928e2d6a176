/*
 * Fetches reference lists from the web service for the current session and converts the parallel
 * lists each call returns (ids, names and similar columns) into typed info arrays. Each list
 * method stores its array in a field. Only GetCodePages and GetGenders read that field first and
 * skip the service call once it is filled. The other list methods call the service every time and
 * overwrite the field, so when the service returns null they hand back the previous array, or null
 * if none was stored. OnLanguageChanged clears every field through ResetCache, so the next call
 * fetches fresh lists.
 */
using System;
using System.Collections.Generic;
using VelveFen.Cipher.Core;
using VelveFen.Cipher.Core.Services;
using VelveFen.Structures;

namespace Localization
{
    /// <summary>Provides basic Reference List information.</summary>
    [NonSharedContext]
    [RetryContext]
    internal sealed class ReferenceListService : EltarioServiceBase, IReferenceListService
    {
        /// <summary>
        /// Each field holds the last array converted for its list. It is null before the first
        /// successful fetch and again after ResetCache; for genders and codePages a non-null value
        /// means the service is not asked again.
        /// </summary>
        private OrganizationInfo[] organizations;
        private LanguageInfo[] uiLanguages;
        private LanguageInfo[] docLanguages;
        private LanguageInfo[] targetLanguages;
        private ProductInfo[] products;
        private CodePageInfo[] codePages;
        private GenderInfo[] genders;
        private MeaningOverrideTypeInfo[] overrideTypes;

        #region Construction
        internal ReferenceListService(EltarioServiceProvider services) : base(services)
        {
        }
        #endregion

        #region IReferenceListService Members

        /// <summary>Gets a collection of On Behalf Organizations.</summary>
        /// <returns>A collection of On Behalf Organizations.</returns>
        [MethodMarker]
        [RetryOnNull]
        public OrganizationInfo[] GetOnBehalfOrganizations()
        {
            // When the service returns null, organizations is left as it was, so this returns the
            // last list built, or null if no call has succeeded yet.
            OrganizationList orgList = WebService.get_on_behalf_organizations(SessionId);
            if (orgList != null)
            {
                // The lists are parallel: index i of ids, names, locations and states describes
                // one organization, and the length comes from ids. Three ids give a three-element
                // array, reading index 0 to 2 of each other list.
                organizations = new OrganizationInfo[orgList.ids.Count];
                for (int i = 0; i < orgList.ids.Count; i++)
                {
                    // Convert.ToInt32 accepts a boxed number or a numeric string. The string casts
                    // throw InvalidCastException if an element is some other type; a null element
                    // passes through as null.
                    organizations[i] = new OrganizationInfo(
                        Convert.ToInt32(orgList.ids[i]),
                        (string)orgList.names[i],
                        (string)orgList.locations[i],
                        (string)orgList.states[i]
                        );
                }
            }
            return organizations;
        }

        /// <summary>Gets a collection of supported User Interface Languages.</summary>
        /// <returns>A collection of supported User Interface Languages.</returns>
        [MethodMarker]
        [RetryOnNull]
        public LanguageInfo[] GetUILanguages()
        {
            LanguageList langList = WebService.get_supported_ui_languages_with_session(SessionId);
            if (langList != null)
            {
                // Each language keeps only id, name and ISO code. SessionService.EndInit searches
                // this array for the session's uiLangID to set its current UI language.
                uiLanguages = new LanguageInfo[langList.ids.Count];
                for (int i = 0; i < langList.ids.Count; i++)
                {
                    uiLanguages[i] = new LanguageInfo(
                        Convert.ToInt32(langList.ids[i]),
                        (string)langList.names[i],
                        (string)langList.iso_codes[i]
                        );
                }
            }
            return uiLanguages;
        }

        /// <summary>Gets a collection of supported Document Languages.</summary>
        /// <returns>A collection of supported Document Languages.</returns>
        [RetryOnNull]
        [MethodMarker]
        public LanguageInfo[] GetDocumentLanguages()
        {
            // Same conversion as GetUILanguages, from the document-language call. EndInit matches
            // SessionData.docLangID against the array returned here.
            LanguageList langList = WebService.get_supported_doc_languages_with_session(SessionId);
            if (langList != null)
            {
                docLanguages = new LanguageInfo[langList.ids.Count];
                for (int i = 0; i < langList.ids.Count; i++)
                {
                    docLanguages[i] = new LanguageInfo(
                        Convert.ToInt32(langList.ids[i]),
                        (string)langList.names[i],
                        (string)langList.iso_codes[i]
                        );
                }
            }
            return docLanguages;
        }

        /// <summary>Gets a collection of supported Target Languages.</summary>
        /// <returns>A collection of supported Target Languages.</returns>
        [RetryOnNull]
        [MethodMarker]
        public LanguageInfo[] GetTargetLanguages()
        {
            // Same conversion again, from the target-language call. EndInit matches
            // SessionData.tarLangID against the result.
            LanguageList langList = WebService.get_supported_target_languages_with_session(SessionId);
            if (langList != null)
            {
                targetLanguages = new LanguageInfo[langList.ids.Count];
                for (int i = 0; i < langList.ids.Count; i++)
                {
                    targetLanguages[i] = new LanguageInfo(
                        Convert.ToInt32(langList.ids[i]),
                        (string)langList.names[i],
                        (string)langList.iso_codes[i]
                        );
                }
            }
            return targetLanguages;
        }

        /// <summary>Gets a collection of Products.</summary>
        /// <returns>A collection of Products.</returns>
        [MethodMarker]
        [RetryOnNull]
        public ProductInfo[] GetProducts()
        {
            ProductList prodList = WebService.get_products(SessionId);
            // This method also checks that ids is non-null. If either check fails, products keeps
            // its previous value.
            if (prodList != null && prodList.ids != null)
            {
                products = new ProductInfo[prodList.ids.Count];
                for (int i = 0; i < prodList.ids.Count; i++)
                {
                    products[i] = new ProductInfo(
                        Convert.ToInt32(prodList.ids[i]),
                        (string)prodList.names[i],
                        (string)prodList.versions[i],
                        (string)prodList.platforms[i],
                        (string)prodList.states[i]
                        );
                }
            }
            return products;
        }

        /// <summary>Gets the collection of Domains relevant to the User's Login Org and selected Product.</summary>
        /// <returns>The collection of Domains relevant to the User's Login Org and selected Product.</returns>
        [RetryOnNull]
        [MethodMarker]
        public DomainInfo[] GetDomains()
        {
            // Starting from an empty array means a missing hierarchy gives a zero-length result,
            // never null. So the null test in RetryMessageSink.ShouldRetryCall never triggers a
            // retry for this method. The result is also not stored in any field.
            DomainInfo[] domains = new DomainInfo[0];

            // The organization and product ids are read from the session data on every call, so a
            // change to either one changes the domains returned on the next call.
            DomainHierarchy hierarchy = WebService.get_org_product_domains(SessionId, SessionInfo.SessionData.onbehalfID, SessionInfo.SessionData.productID);
            if (hierarchy != null && hierarchy.ids != null)
            {
                domains = new DomainInfo[hierarchy.ids.Count];
                for (int i = 0; i < hierarchy.ids.Count; i++)
                {
                    // ids and domainids are separate columns: each entry keeps both ids, plus the
                    // product id, priority and active flag. The active flag is kept as a string.
                    domains[i] = new DomainInfo(
                        Convert.ToInt32(hierarchy.ids[i]),
                        Convert.ToInt32(hierarchy.domainids[i]),
                        (string)hierarchy.domainnames[i],
                        Convert.ToInt32(hierarchy.productids[i]),
                        Convert.ToInt32(hierarchy.priorities[i]),
                        (string)hierarchy.activeflags[i]
                        );
                }
            }
            return domains;
        }

        /// <summary>Gets a Domain Hierarchy object representing the current set of available Domains.</summary>
        /// <returns>A Domain Hierarchy object representing the current set of available Domains.</returns>
        [MethodMarker]
        [RetryOnNull]
        public DomainHierarchy GetDomainHierarchy()
        {
            // Calls the same service method as GetDomains but returns its object unconverted. A
            // null from the service reaches the caller as null.
            return WebService.get_org_product_domains(SessionId, SessionInfo.SessionData.onbehalfID,
                SessionInfo.SessionData.productID);
        }

        /// <summary>Gets a collection of Meaning Override Types.</summary>
        /// <returns>A collection of Meaning Override Types.</returns>
        [MethodMarker]
        [RetryOnNull]
        public MeaningOverrideTypeInfo[] GetMeaningOverrideTypes()
        {
            TypedList typeList = WebService.get_override_types(SessionId);
            if (typeList != null)
            {
                // Each entry keeps only an id and a name, taken from the parallel ids and names
                // lists.
                overrideTypes = new MeaningOverrideTypeInfo[typeList.ids.Count];
                for (int i = 0; i < typeList.ids.Count; i++)
                {
                    overrideTypes[i] = new MeaningOverrideTypeInfo(
                        Convert.ToInt32(typeList.ids[i]),
                        (string)typeList.names[i]
                        );
                }
            }
            return overrideTypes;
        }

        /// <summary>Gets a collection of Codepages.</summary>
        /// <returns>A collection of Codepages.</returns>
        [MethodMarker]
        [RetryOnNull]
        public CodePageInfo[] GetCodePages()
        {
            // Fetches only when nothing is stored. If the service returns null, codePages stays
            // null and the next call asks again. Once filled, the same array instance is returned
            // until ResetCache runs.
            if (codePages == null)
            {
                CodepageList cpList = WebService.get_codepage_values(SessionId);
                if (cpList != null)
                {
                    codePages = new CodePageInfo[cpList.ids.Count];
                    for (int i = 0; i < cpList.ids.Count; i++)
                    {
                        codePages[i] = new CodePageInfo(
                            Convert.ToInt32(cpList.ids[i]),
                            (string)cpList.names[i]
                            );
                    }
                }
            }
            return codePages;
        }

        /// <summary>Gets a collection of Genders.</summary>
        /// <returns>A collection of Genders.</returns>
        [RetryOnNull]
        [MethodMarker]
        public GenderInfo[] GetGenders()
        {
            // Same fetch-once rule as GetCodePages: the first non-null list is kept and returned
            // on every later call.
            if (genders == null)
            {
                GenderList gList = WebService.get_gender_values(SessionId);
                if (gList != null)
                {
                    genders = new GenderInfo[gList.ids.Count];
                    for (int i = 0; i < gList.ids.Count; i++)
                    {
                        genders[i] = new GenderInfo(
                            Convert.ToInt32(gList.ids[i]),
                            (string)gList.names[i]
                            );
                    }
                }
            }
            return genders;
        }
        #endregion

        /// <summary>Resets the cache.</summary>
        /// <param name="sender">The object sending the notification.</param>
        /// <param name="e">The event data.</param>
        internal override void OnLanguageChanged(object sender, LanguageChangeInfo e)
        {
            // When the session is updated, clear out our cache
            ResetCache();
        }

        /// <summary>Resets the cache.</summary>
        private void ResetCache()
        {
            // Every list field is cleared, including the two fetch-once lists, so they are rebuilt
            // on their next call. The other methods refetch on every call anyway; for them this
            // only drops the fallback value used when the service returns null.
            organizations = null;
            uiLanguages = null;
            docLanguages = null;
            targetLanguages = null;
            products = null;
            overrideTypes = null;
            genders = null;
            codePages = null;
        }

        /// <summary>Copies a Domain Hierarchy returned by the Web Service.</summary>
        /// <param name="hierarchy">The Hierarchy to copy.</param>
        /// <returns>The copied Hierarchy, or an empty one when the source has no ids.</returns>
        internal static DomainHierarchy CreateCopyOfDomainHierarchy(DomainHierarchy hierarchy)
        {
            if (hierarchy == null)
            {
                // SessionService.GetSessionHierarchy calls this only after checking for null, so
                // this exception signals a caller that skipped that check.
                throw new ArgumentNullException("hierarchy");
            }
            // A hierarchy with no ids is replaced by a new DomainHierarchy. GetSessionHierarchy
            // therefore caches a non-null object even when the server sends no ids.
            if (hierarchy.ids == null)
            {
                return new DomainHierarchy();
            }
            DomainHierarchy copy = new DomainHierarchy();
            copy = hierarchy;
            return copy;
        }
    }
}
