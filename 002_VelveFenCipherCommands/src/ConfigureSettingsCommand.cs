using VelveFen.Cipher.Core;
using VelveFen.Cipher.Core.Commands;
using VelveFen.Cipher.Core.Services;

namespace VelveFen.Cipher.Commands
{
	/// <summary>
	/// An <see cref="ICommand"/> that configures settings.
	/// </summary>
	public class ConfigureSettingsCommand: NonTextCommandBase
	{
		/// <summary>
		/// Creates a new instance of <see cref="ConfigureSettingsCommand"/>.
		/// </summary>
		public ConfigureSettingsCommand()
		{
		}

		/// <summary>
		/// Requests the UI controller service.
		/// </summary>
		public override bool Execute()
		{
			// A fresh service manager is created on each execution.
			IEltarioServiceManager serviceManager = CoreClassFactory.CreateServiceManager();
			// Login is required before the UI controller service is requested.
			this.RequireLogin(serviceManager.HasSession);

			EltarioServiceProvider serviceProvider = serviceManager.ServiceProvider;
			
			// The returned service is not used; only the request itself is made.
			serviceProvider.GetService(typeof(IUIControllerService));

			// Always reports success once login has passed.
			return true;
		}

		/// <summary>
		/// Does not exit current process.
		/// </summary>
		public override bool IsExit
		{
			get
			{
				return false;
			}
		}
	}
}
