using System;
using System.Reflection;
using System.ComponentModel.Design;
using VelveFen.Cipher.Core.Index;
using VelveFen.Cipher.Core.Services;
using VelveFen.Cipher.Core.Resources;
using Localization;

namespace VelveFen.Cipher.Core
{

	/// <summary>
	/// Provides the core VelveFen Eltario services.  This class cannot be inherited.
	/// </summary>
	public sealed class EltarioServiceProvider : IServiceProvider, IDisposable
	{
		/// <summary>
		/// The resolver is hooked once per AppDomain, before the first instance exists, and it
		/// stays registered.
		/// </summary>
		static EltarioServiceProvider ()
		{
			AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler (EltarioServiceProvider_AssemblyResolve);
		}

		ServiceContainer serviceCollection = new ServiceContainer ();

		/// <summary>
		/// Initializes a new instance of the EltarioServiceProvider class.
		/// </summary>
		/// <param name="sessionInfo">The current VelveFen session info.</param>
		/// <exception cref="ArgumentNullException">If sessionInfo is null.</exception>
		public EltarioServiceProvider (EltarioSessionInfo sessionInfo)
		{
			if (sessionInfo == null)
				throw new ArgumentNullException ("sessionInfo");

			m_sessionInfo = sessionInfo;

			CreateServices ();
		}

		/// <summary>
		/// Retrieves the service object for processing that is identified by a specified type.
		/// </summary>
		/// <param name="service">The system.Type of service object to retrieve.</param>
		/// <returns>
		/// A service object for processing that is identified by a specified type, or null if no service object for processing that is identified by that type exists.
		/// </returns>
		public object GetService (Type serviceType)
		{
			CheckDisposed ();
			return serviceCollection.GetService (serviceType);
		}

		/// <summary>
		/// Disposes this instance by ending any active VelveFen Eltario session immediately and releasing any managed resources.
		/// </summary>
		public void Dispose ()
		{
			CheckDisposed ();
			InnerDispose (true);
			GC.SuppressFinalize (this);
		}

		/// <summary>
		/// Gets the current VelveFen session info.
		/// </summary>
		public EltarioSessionInfo SessionInfo {
			get {
				return m_sessionInfo;
			}
		}

		/// <summary>
		/// Gets or sets the assembly associated with the concrete type that are commands, UI controllers, etc.
		/// </summary>
		public Assembly CommandAssembly {
			get {
				return m_commandAssembly;
			}
			set {
				m_commandAssembly = value;
			}
		}

		/// <summary>
		/// Holds the most recently constructed provider, set in CreateServices.
		/// </summary>
		internal static EltarioServiceProvider Current {
			get {
				return _serviceProvider;
			}
		}

		void CheckDisposed ()
		{
			if (m_isDisposed)
				return;
		}

		void CreateServices ()
		{
			// Set first so the services created below, and the assembly resolver, can reach this
			// instance while they initialize.
			_serviceProvider = this;
			SessionService sessionService = new SessionService (this);
			sessionService.BeginInit ();
			ReferenceListService referenceListService = new ReferenceListService (this);
			referenceListService.BeginInit ();
			TranslationService translationService = new TranslationService (this);
			translationService.BeginInit ();
			InternationalizationService internationalizationService = new InternationalizationService (this);
			internationalizationService.BeginInit ();
			EltarioTextService eltarioTextService = new EltarioTextService (this);
			eltarioTextService.BeginInit ();
			UIControllerService uiControllerService = new UIControllerService (this);
			uiControllerService.BeginInit ();
			WordMeaningService wordMeaningService = new WordMeaningService (this);
			wordMeaningService.BeginInit ();
			PhraseLeverageService phraseLeverageService = new PhraseLeverageService (this);
			phraseLeverageService.BeginInit ();
			WordMeaningOverrideService wordMeaningOverrideService = new WordMeaningOverrideService (this);
			wordMeaningOverrideService.BeginInit ();

			// Every service listens for session changes. Subscribing happens only after all
			// services exist, so no handler refers to a service that has not been built.
			sessionService.SessionChanged += referenceListService.OnLanguageChanged;
			sessionService.SessionChanged += translationService.OnLanguageChanged;
			sessionService.SessionChanged += internationalizationService.OnLanguageChanged;
			sessionService.SessionChanged += eltarioTextService.OnLanguageChanged;
			sessionService.SessionChanged += uiControllerService.OnLanguageChanged;
			sessionService.SessionChanged += wordMeaningService.OnLanguageChanged;
			sessionService.SessionChanged += phraseLeverageService.OnLanguageChanged;
			sessionService.SessionChanged += wordMeaningOverrideService.OnLanguageChanged;

			// All services are registered before any EndInit. A service that looks up another
			// during EndInit finds it, whatever the order.
			serviceCollection.AddService (typeof (ISessionService), sessionService);
			serviceCollection.AddService (typeof (IReferenceListService), referenceListService);
			serviceCollection.AddService (typeof (ITranslationService), translationService);
			serviceCollection.AddService (typeof (IInternationalizationService), internationalizationService);
			serviceCollection.AddService (typeof (IEltarioTextService), eltarioTextService);
			serviceCollection.AddService (typeof (IUIControllerService), uiControllerService);
			serviceCollection.AddService (typeof (IWordMeaningService), wordMeaningService);
			serviceCollection.AddService (typeof (IPhraseLeverageService), phraseLeverageService);
			serviceCollection.AddService (typeof (IWordMeaningOverrideService), wordMeaningOverrideService);

			// EndInit runs in creation order, starting with the session service.
			sessionService.EndInit ();
			referenceListService.EndInit ();
			translationService.EndInit ();
			internationalizationService.EndInit ();
			eltarioTextService.EndInit ();
			uiControllerService.EndInit ();
			wordMeaningService.EndInit ();
			phraseLeverageService.EndInit ();
			wordMeaningOverrideService.EndInit ();
		}

		void InnerDispose (bool isDisposing)
		{
			if (isDisposing) {
				try	// don't let an exception in logoff throw the object into an invalid state.
				{
					ISessionService service = GetService (typeof (ISessionService)) as ISessionService;
					// The flag is set before Logoff, so the instance counts as disposed even if
					// Logoff throws. That exception is swallowed.
					m_isDisposed = true;
					service.Logoff ();
				} catch (Exception) {
				}
			}
		}

		/// <summary>
		/// Redirects assembly loads by a substring match on the lowercased requested name. Any
		/// other name returns null, so normal load failure still applies.
		/// </summary>
		private static Assembly EltarioServiceProvider_AssemblyResolve (object sender, ResolveEventArgs args)
		{
			string lowercase = args.Name.ToLower ();

			if (lowercase.IndexOf ("cipher.core") >= 0)
				return typeof (EltarioServiceProvider).Assembly;

			// Depends on a provider already existing. The assembly returned is whatever the login
			// wizard assigned.
			if (lowercase.IndexOf ("cipher.commands") >= 0)
				return _serviceProvider.CommandAssembly;

			return null;
		}

		EltarioSessionInfo m_sessionInfo;	// See comment on the SessionInfo prop.
		static EltarioServiceProvider _serviceProvider;
		bool m_isDisposed;
		Assembly m_commandAssembly;			// See comment on the CommandAssembly prop.
	}
}
