using System;
using System.Collections.Generic;
using System.Threading;
using System.Collections;
using VelveFen.Cipher.Core;
using VelveFen.Structures;
using VelveFen.Cipher.Core.Services;

namespace Localization
{
    /// <summary>Manages the session.</summary>
    [NonSharedContext]
    internal class SessionService : EltarioServiceBase, ISessionService
    {
        #region Private Members

        /// <summary>Whether or not the session has been changed since the last update.</summary>
        private bool sessionChanged = false;
        /// <summary>The current hierarchy.</summary>
        private DomainHierarchy currentHierarchy = null;
        /// <summary>The translation pairs.</summary>
        private PairsInfo currentPairs = null;
        /// <summary>The current Document Language.</summary>
        private LanguageInfo mCurrentDocLang;
        /// <summary>The current UI Language.</summary>
        private LanguageInfo mCurrentUILang;
        /// <summary>The current Target Language.</summary>
        private LanguageInfo mCurrentTarLang;
        /// <summary>The current Codepage.</summary>
        private int m_currentCodepage;
        /// <summary>Object containing information about the new session.</summary>
        private LanguageChangeInfo evt;
        /// <summary>Fires when a new session is created event.</summary>
        private event ServiceChangedHandler NewSessionCreated;
        #endregion

        #region Construction
        /// <summary>Creates a new Session Service.</summary>
        /// <param name="services">The service provider this service belongs to.</param>
        internal SessionService(EltarioServiceProvider services) : base(services)
        {
        }
        #endregion

        #region ISessionService Members

        /// <summary>Gets the user's name.</summary>
        /// <value>The user's name.</value>
        public string UserName
        {
            // The setters below only mark the session as changed. Nothing reaches the server until
            // UpdateSession runs.
            get
            {
                return SessionInfo.UserName;
            }
        }

        /// <summary>Gets or sets the Auto Complete Option.</summary>
        /// <value>The Auto Complete Option.</value>
        /// <remarks>True means the Auto Complete should be enabled.</remarks>
        public bool AutoComplete
        {
            get
            {
                // Flags are stored as 'Y' or 'N'; any other stored value reads as false.
                return SessionInfo.SessionData.autocomplete == 'Y';
            }
            set
            {
                // Setting the same value does not mark the session as changed, so UpdateSession
                // skips the server call.
                if (this.AutoComplete == value)
                {
                    return; // No change...
                }
                // Value is changed...
                this.sessionChanged = true;
                SessionInfo.SessionData.autocomplete = value ? 'Y' : 'N';
            }
        }

        /// <summary>Gets or sets the Return Pseudo Option.</summary>
        /// <value>The Return Pseudo Option.</value>
        /// <remarks>True means the Return Pseudo should be enabled.</remarks>
        public bool RetPseudo
        {
            get
            {
                return SessionInfo.SessionData.returnpseudo == 'Y';
            }
            set
            {
                if (this.RetPseudo == value)
                {
                    return; // No change...
                }
                // Value is changed...
                this.sessionChanged = true;
                SessionInfo.SessionData.returnpseudo = value ? 'Y' : 'N';;
            }
        }

        /// <summary>Gets or sets the TermProof Option.</summary>
        /// <value>The TermProof Option.</value>
        /// <remarks>True means the TermProof should be enabled.</remarks>
        public bool TermProof
        {
            get
            {
                return SessionInfo.SessionData.termproof == 'Y';
            }
            set
            {
                if (this.TermProof == value)
                {
                    return; // No change...
                }
                // Value is changed...
                this.sessionChanged = true;
                SessionInfo.SessionData.termproof = value ? 'Y' : 'N';
            }
        }

        /// <summary>Gets or sets the TermProof Character.</summary>
        /// <value>The TermProof Character.</value>
        public string TermProofChar {
            get {
                return SessionInfo.SessionData.termproofchar;
            }
            set {
                if (SessionInfo.SessionData.termproofchar == value)
                {
                    return; // No change...
                }
                // Value is changed...
                this.sessionChanged = true;
                SessionInfo.SessionData.termproofchar = value;
            }
        }

        /// <summary>Gets or sets the SentenceProof Option.</summary>
        /// <value>The SentenceProof Option.</value>
        public bool SentenceProof
        {
            get
            {
                return SessionInfo.SessionData.sentenceproof == 'Y';
            }
            set
            {
                if (this.SentenceProof == value)
                {
                    return; // No change...
                }
                // Value is changed...
                this.sessionChanged = true;
                SessionInfo.SessionData.sentenceproof = value ? 'Y' : 'N';
            }
        }

        /// <summary>Gets or sets the SentenceProof Character</summary>
        /// <value>The SentenceProof Character.</value>
        public string SentenceProofChar
        {
            get
            {
                return SessionInfo.SessionData.sentenceproofchar;
            }
            set
            {
                if (SessionInfo.SessionData.sentenceproofchar == value)
                {
                    return; // No change...
                }
                // Value is changed...
                this.sessionChanged = true;
                SessionInfo.SessionData.sentenceproofchar = value;
            }
        }

        /// <summary>Gets or sets the Continuation Character.</summary>
        /// <value>The Continuation Character.</value>
        public string Continuation
        {
            get 
            {
                return SessionInfo.SessionData.continuationchar;
            }
            set
            {
                if (SessionInfo.SessionData.continuationchar == value)
                {
                    return; // No change...
                }
                // Value is changed...
                this.sessionChanged = true;
                SessionInfo.SessionData.continuationchar = value;
            }
        }

        /// <summary>Gets or sets the threshold.</summary>
        /// <value>The threshold.</value>
        public int Threshold
        {
            get
            {
                return SessionInfo.SessionData.threshold;
            }
            set
            {
                if (SessionInfo.SessionData.threshold == value)
                {
                    return; // No change
                }
                // Value is changed...
                this.sessionChanged = true;
                SessionInfo.SessionData.threshold = value;
            }
        }

        /// <summary>Gets or sets the Public Domains in the Current Hierarchy.</summary>
        /// <value>The Public Domains in the Current Hierarchy.</value>
        public object[] PublicDomains
        {
            get
            {
                return SessionInfo.SessionData.publicDomains.ToArray();
            }
            set
            {
                // This is a reference comparison: a fresh ToArray() never equals value, so every
                // set marks the session changed. A null value makes AddRange throw after the flag
                // is already set.
                if (SessionInfo.SessionData.publicDomains != null && SessionInfo.SessionData.publicDomains.ToArray() == value)
                {
                    return; // No change
                }
                // Value is changed...
                this.sessionChanged = true;
                SessionInfo.SessionData.publicDomains = new ArrayList();
                SessionInfo.SessionData.publicDomains.AddRange(value);
            }
        }

        /// <summary>Gets or sets the Private Domains in the Current Hierarchy.</summary>
        /// <value>The Private Domains in the Current Hierarchy.</value>
        public object[] PrivateDomains
        {
            get
            {
                return SessionInfo.SessionData.privateDomains.ToArray();
            }
            set
            {
                if (SessionInfo.SessionData.privateDomains != null && SessionInfo.SessionData.privateDomains.ToArray() == value)
                {
                    return; // No change
                }
                // Value is changed...
                this.sessionChanged = true;
                SessionInfo.SessionData.privateDomains = new ArrayList();
                SessionInfo.SessionData.privateDomains.AddRange(value);
            }
        }

        /// <summary>Gets or sets the Private Domain Rights in the Current Hierarchy.</summary>
        /// <value>The Private Domain Rights in the Current Hierarchy.</value>
        public object[] PrivateDomainRights
        {
            get
            {
                return SessionInfo.SessionData.privateDomainRights.ToArray();
            }
            set
            {
                // There is no equality check, so every set marks the session changed.
                this.sessionChanged = true;
                SessionInfo.SessionData.privateDomainRights = new ArrayList(value);
            }
        }


        /// <summary>Gets or sets the current UI Language.</summary>
        /// <value>The current UI Language.</value>
        public LanguageInfo UILanguage
        {
            get
            {
                return this.mCurrentUILang;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("UILanguage");
                }
                // The cached language is null until EndInit has found a match; any language is
                // then a change.
                if (this.mCurrentUILang == null || value.ID != this.mCurrentUILang.ID)
                {
                    // reset flags...
                    this.sessionChanged = true;
                    // Only a UI language change records a change event; OnNewSessionCreated fires
                    // listeners only when this event is set.
                    this.evt = new LanguageChangeInfo(SessionInfo.SessionData.uiLangID, value.ID);

                    // Keep track of the UI Language change
                    SessionInfo.SessionData.uiLangID = value.ID;
                    
                    // Change the value..
                    this.mCurrentUILang = value;
                    
                }
            }
        }

        /// <summary>Gets or sets the current Document Language.</summary>
        /// <value>The current Document Language.</value>
        public LanguageInfo DocumentLanguage 
        {
            get
            {
                return this.mCurrentDocLang;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("DocumentLanguage");
                }
                if (this.mCurrentDocLang == null || value.ID != this.mCurrentDocLang.ID)
                {
                    // reset flags...
                    this.sessionChanged = true;
                    // Change the value...
                    SessionInfo.SessionData.docLangID = value.ID;
                    this.mCurrentDocLang = value;
                }
            }
        }

        /// <summary>Gets or sets the current Target Language.</summary>
        /// <value>The current Target Language.</value>
        public LanguageInfo TargetLanguage
        {
            get
            {
                return this.mCurrentTarLang;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("TargetLanguage");
                }
                if (this.mCurrentTarLang == null || value.ID != this.mCurrentTarLang.ID)
                {
                    // reset flags...
                    this.sessionChanged = true;
                    
                    SessionInfo.SessionData.tarLangID = value.ID;
                    
                    // Change the value..
                    this.mCurrentTarLang = value;
                }
            }
        }

        /// <summary>Gets or sets the current OnBehalfOrganization ID.</summary>
        /// <value>The current On Behalf Organization ID.</value>
        public int OnBehalfOrganizationID
        {
            get
            {
                return SessionInfo.SessionData.onbehalfID;
            }
            set
            {
                if (value != SessionInfo.SessionData.onbehalfID)
                {
                    this.sessionChanged = true;
                    SessionInfo.SessionData.onbehalfID = value;
                }
            }
        }

        /// <summary>Gets or sets the current Product ID.</summary>
        /// <value>The current Product ID.</value>
        public int ProductID
        {
            get
            {
                    return SessionInfo.SessionData.productID;
            }
            set
            {
                if (value != SessionInfo.SessionData.productID)
                {
                    this.sessionChanged = true;
                    SessionInfo.SessionData.productID = value;
                }
            }
        }

        /// <summary>Gets or sets the current Domain Hierarchy.</summary>
        /// <value>The current Domain Hierarchy.</value>
        public DomainHierarchy DomainHierarchy
        {
            get
            {
                // When the server returns null, this stays null and a later get asks the server
                // again.
                if (this.currentHierarchy == null)
                {
                    // The DH is not cached, get it from the server
                    this.GetSessionHierarchy();
                }
                
                // Return the Domain Hierarchy...
                return this.currentHierarchy;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("DomainHierarchy");
                }
                this.currentHierarchy = value;
            }
        }

        /// <summary>Gets the current translation pairs.</summary>
        /// <value>The current translation pairs.</value>
        public PairsInfo TranslationPairs
        {
            get
            {
                // Re-retrive the translation pairs
                this.currentPairs = this.GetTranslationPairs();
                return this.currentPairs;
            }
        }

        /// <summary>Updates the session on the server.</summary>
        /// <param name="updateDomainHierarchy">Indicates whether or not to update the Domain Hierarchy object.</param>
        public void UpdateSession(bool updateDomainHierarchy)
        {
            // The server is updated only when a setter changed a value. The change flag is not
            // cleared after the update.
            if (this.sessionChanged)
            {
                // Update the session.
                int onBehalfOrganizationID = this.OnBehalfOrganizationID;
                string productPrefix = this.WebService.get_product_prefix(SessionId, onBehalfOrganizationID);
                string contentPrefix = this.WebService.get_content_prefix(SessionId, onBehalfOrganizationID);
                // The argument order must match the service's update_session signature; the flags
                // are sent as "Y" or "N" strings.
                this.WebService.update_session(
                    this.SessionId,
                    this.UILanguage.ID,
                    this.DocumentLanguage.ID,
                    this.TargetLanguage.ID,
                    this.OnBehalfOrganizationID,
                    this.ProductID,
                    true,       // Always pass in true for domain hierarchy here.
                    this.AutoComplete ? "Y" : "N",
                    this.Continuation.ToString(),
                    this.RetPseudo ? "Y" : "N",
                    this.SentenceProof ? "Y" : "N",
                    this.SentenceProofChar.ToString(),
                    this.TermProofChar.ToString(),
                    this.TermProof ? "Y" : "N",
                    this.Threshold,
                    productPrefix,
                    contentPrefix
                    );

                // We've updated the session, we are in the clear
                this.OnNewSessionCreated();
            }
            // The hierarchy push runs even when no setting changed.
            if (updateDomainHierarchy)
            {
                // Update the session (Domain Hierarchy...)
                this.ForceDomainUpdate();
            }
        }

        /// <summary>Sends the current Domain Hierarchy to the server and keeps the one it returns.</summary>
        public void ForceDomainUpdate()
        {
            // Update the Domain Hierarchy
            this.DomainHierarchy = WebService.set_session_hierarchy(SessionId, this.DomainHierarchy);
        }

        /// <summary>Revives the current session.</summary>
        public void ReviveSession()
        {
            // Tell the server to revive the session...
            bool ret = WebService.revive_session(this.SessionId);
            // A false reply is turned into a SessionException, which the retry sink passes back to
            // the caller of the first call.
            if (ret == false)
            {
                // Failure...
                throw new SessionException("Failed to revive session.");
            }
        }

        /// <summary>Forces the session to terminate.</summary>
        public void Logoff()
        {
            // Tell the server to let go of the session's resources...
            this.WebService.logoff_service(this.SessionId);
        }

        /// <summary>Updates the remote translation pairs.</summary>
        /// <param name="codePageID">The Codepage ID of the translation pairs.</param>
        /// <param name="changedPairs">The revised translation pairs.</param>
        public void UpdateTranslationPairs(int codePageID, PairInfo[] changedPairs)
        {
            if (changedPairs == null)
            {
                throw new ArgumentNullException("changedPairs");
            }
            // Only the ID, target, gender and clue of each pair are sent.
            UpdatesStruct updatesStruct = this.CreateChangedPairs(codePageID, changedPairs);
            this.WebService.put_pairs(this.SessionId, updatesStruct);
        }
        #endregion

        #region Public Methods

        /// <summary>Performs tasks postponed until Begin/End Init<br />
        /// Done to support cases where services accept initialization data.
        /// </summary>
        public override void EndInit()
        {
            // The reference lists must be loaded here because the language setters compare against
            // the cached languages. An ID with no match leaves that language null.
            IReferenceListService referenceListService = ServiceProvider.GetService(typeof(IReferenceListService)) as IReferenceListService;
            // Now that we've been initialized with basic session data, the lazy-load object properties can be initialized

            // Setup Document Language...
            LanguageInfo[] docLangs = referenceListService.GetDocumentLanguages();
            int docLang = SessionInfo.SessionData.docLangID;
            foreach(LanguageInfo lang in docLangs)
            {
                if (lang.ID == docLang)
                {
                    mCurrentDocLang = lang;
                    break;
                }
            }

                        // Setup UI Language...
            LanguageInfo[] uiLangs = referenceListService.GetUILanguages();
            int uiLang = SessionInfo.SessionData.uiLangID;
            foreach (LanguageInfo lang in uiLangs)
            {
                if (lang.ID == uiLang)
                {
                    mCurrentUILang = lang;
                    break; 
                }
            }
            
            // Setup Target Language...
            LanguageInfo[] tarLangs = referenceListService.GetTargetLanguages();
            int tarLang = SessionInfo.SessionData.tarLangID;
            foreach (LanguageInfo lang in tarLangs)
            {
                if (lang.ID == tarLang)
                {
                    mCurrentTarLang = lang;
                    break;
                }
            }
            // Setup Domain Hierarchy...
            GetSessionHierarchy();
        }

        /// <summary>Notifies the session has been changed.</summary>
        internal event ServiceChangedHandler SessionChanged
        {
            add
            {
                // Lock-free add: combine with the current handler and swap it in only if no one
                // changed it meanwhile, otherwise retry.
                ServiceChangedHandler onEvent = this.NewSessionCreated;
                ServiceChangedHandler handler;
                do
                {
                    handler = onEvent;
                    ServiceChangedHandler combined = (ServiceChangedHandler)Delegate.Combine(handler, value);
                    onEvent = Interlocked.CompareExchange(ref this.NewSessionCreated, combined, handler);

                } while ((object)onEvent != (object)handler);

            }

            remove
            {
                ServiceChangedHandler onEvent = this.NewSessionCreated;
                ServiceChangedHandler handler;
                do
                {
                    handler = onEvent;
                    ServiceChangedHandler remaining = (ServiceChangedHandler)Delegate.Remove(handler, value);
                    onEvent = Interlocked.CompareExchange(ref this.NewSessionCreated, remaining, handler);

                } while ((object)onEvent != (object)handler) ;
            }
        }
 
        /// <summary>Sends a notification that the session has changed.</summary>
        private void OnNewSessionCreated()
        {
                // Notify interested parties of updated session
            if (this.evt != null)
            {
                // After notifying, the event is cleared so the same language change is not
                // reported twice.
                ServiceChangedHandler handler = this.NewSessionCreated;
                if (handler != null)
                {
                    handler(this, this.evt);
                }
                this.evt = null;
            }
        }

        /// <summary>Retrieves the curent session's Domain Hierarchy object.</summary>
        private void GetSessionHierarchy()
        {
            // Get the current hierarchy ONLY if it is not ready cached...
            if (this.currentHierarchy == null)
            {
                DomainHierarchy hierarchy = WebService.get_session_hierarchy(SessionId);
                if (hierarchy != null)
                {
                    currentHierarchy = ReferenceListService.CreateCopyOfDomainHierarchy(hierarchy);
                }
            }
        }

        /// <summary>Retrieves the translation pairs from the server.</summary>
        /// <returns>The translation pairs.</returns>
        private PairsInfo GetTranslationPairs()
        {
            PairsInfo pairsData = null;
            PairInfo[] pairs;

            // Get the Translation Pairs from the SOAP service
            PairsStruct translationPairs = WebService.get_pairs(SessionId);
            if (translationPairs != null)
            {
                // The codepage is recorded before the pairs are converted. A null reply from the
                // server leaves it unchanged and returns null.
                this.m_currentCodepage = translationPairs.codepageID;

                // Convert the ArrayLists in translationPairs into an array of PairInfo objects...
                pairs = translationPairs.ids != null ? new PairInfo[translationPairs.ids.Count] : new PairInfo[0];
                for (int i = 0; i < pairs.Length; i++)
                {
                    // A gender ID of 0 becomes -1, so 0 is never passed to PairInfo. For example,
                    // stored IDs 0 and 3 give -1 and 3.
                    int gender = -1;
                    if ((int)translationPairs.genderID[i] != 0)
                    {
                        gender = (int)translationPairs.genderID[i];
                    }

                    // Create the pair
                    pairs[i] = new PairInfo(
                        Convert.ToInt32(translationPairs.ids[i]),
                        (string)translationPairs.source[i],
                        (string)translationPairs.target[i],
                        gender,
                        (string)translationPairs.clue[i],
                        (string)translationPairs.meaning[i],
                        (string)translationPairs.POS[i]
                        );
                }
                pairsData = new PairsInfo(
                        translationPairs.title,
                        translationPairs.codepageID,
                        pairs
                        );
            }
            
            return pairsData;
        }

        /// <summary>Generates an UpdateStruct object for putting pairs to the server.</summary>
        /// <param name="codePageID">The codepage ID.</param>
        /// <param name="changedPairs">The revised pairs.</param>
        /// <returns>The UpdateStruct representing the pairs.</returns>
        private UpdatesStruct CreateChangedPairs(int codePageID, PairInfo[] changedPairs)
        {
            UpdatesStruct result = new UpdatesStruct();
            result.codepageID = codePageID;
            result.session = this.SessionId;
            result.ids = new ArrayList(changedPairs.Length);
            result.target = new ArrayList(changedPairs.Length);
            result.genderID = new ArrayList(changedPairs.Length);
            result.clue = new ArrayList(changedPairs.Length);

            for (int i = 0; i < changedPairs.Length; i++)
            {
                result.ids.Add(changedPairs[i].ID);
                result.target.Add(changedPairs[i].Target);
                result.genderID.Add(changedPairs[i].GenderID);
                result.clue.Add(changedPairs[i].Clue);
            }

            return result;
        }
        #endregion
    }
}
