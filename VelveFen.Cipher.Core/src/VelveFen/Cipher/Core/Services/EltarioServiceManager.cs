/*
 * Holds a client's service provider and service factory, plus the credentials it uses. The user
 * name and password are static fields, so setting them on any manager changes them for every
 * manager in the process. HasSession reports whether a provider with session info is attached, and
 * Dispose disposes that provider and detaches it.
 */
using System.Web;

namespace VelveFen.Cipher.Core.Services
{
	public class EltarioServiceManager : IEltarioServiceManager, System.IDisposable
	{
		private static string userName = string.Empty;
		private static string password = string.Empty;
		private static string webServer = string.Empty;
		private EltarioServiceProvider serviceProvider = null;
		private EltarioServiceFactory serviceFactory = new EltarioServiceFactory();
		
		public EltarioServiceManager() {}
		
		public string UserName { get { return userName; } set { userName = value; } }
		public string Password { get { return password; } set { password = value; } }
		public EltarioServiceFactory ServiceFactory { get { return serviceFactory; } }
		
		public EltarioServiceProvider ServiceProvider
		{
			get { return this.serviceProvider; }
			set {
				// Null is rejected here, so only Dispose sets the field back to null.
				if (value == null) {
					throw new System.ArgumentNullException("ServiceProvider");
				}
				serviceProvider = value;
			}
		}
		
		public bool HasSession
		{
			[System.Diagnostics.DebuggerStepThroughAttribute()]
			get {
				// False until a provider is assigned, and also while that provider has no
				// SessionInfo.
				bool isNotNull = !(this.ServiceProvider == null);
				return isNotNull && this.ServiceProvider.SessionInfo != null;
			}
		}
		
		public void Dispose()
		{
			// using disposes the provider held when the block starts, even though the field is
			// cleared inside it; a second Dispose finds null and disposes nothing.
			using (this.serviceProvider)
			{
				this.serviceProvider = null;
			}
		}
	}
}
