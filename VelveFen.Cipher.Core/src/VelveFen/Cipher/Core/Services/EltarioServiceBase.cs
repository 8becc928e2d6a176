/*
 * Base for the Eltario services: it holds the EltarioServiceProvider and reaches the web service
 * proxy and session id through it. It derives from ContextBoundObject, so context attributes such
 * as NonSharedContext on subclasses take effect. It implements ISupportInitialize with empty
 * BeginInit and EndInit for subclasses to override.
 */
using System;
using System.ComponentModel;
using Localization;

namespace VelveFen.Cipher.Core.Services
{
	/// <summary>
	/// Base class of all eltario services, holding the service provider
	/// </summary>
	public abstract class EltarioServiceBase : ContextBoundObject, ISupportInitialize
	{
		private EltarioServiceProvider serviceProvider = null;

		public EltarioServiceBase(EltarioServiceProvider serviceProvider) {
			if (serviceProvider == null) {
				throw new ArgumentNullException("serviceProvider");
			}
			this.serviceProvider = serviceProvider;
		}
		
		public virtual void BeginInit() {}
		
		public virtual void EndInit() {}
		
		protected EltarioServiceProvider ServiceProvider { get { return this.serviceProvider; } }
		
		/// <summary>
		/// Read through the provider on each access, so the next call uses whatever session the
		/// provider holds at that moment.
		/// </summary>
		protected WebService.VelveFenWebService WebService { get { return this.serviceProvider.SessionInfo.WebService; } }
		
		public EltarioSessionInfo SessionInfo { get { return this.serviceProvider.SessionInfo; } }
		
		/// <summary>
		/// Comes from the same SessionInfo as WebService, so both refer to one session at the time
		/// of the call.
		/// </summary>
		protected int SessionId { get { return this.serviceProvider.SessionInfo.SessionData.session; } }
		
		/// <summary>
		/// Does nothing here; subclasses may override it to react to a language change.
		/// </summary>
		internal virtual void OnLanguageChanged(object sender, LanguageChangeInfo e)
		{}
	}
}
