using VelveFen.Cipher.Core;
using VelveFen.Cipher.Core.Commands;
using VelveFen.Cipher.Core.Forms;
using VelveFen.Cipher.Core.Services;

namespace VelveFen.Cipher.Commands
{
	/// <summary>
	/// An <see cref="ICommand"/> that configures the session settings.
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
		/// Shows the session settings form.
		/// </summary>
		public override bool Execute()
		{
			// A fresh service manager is created on each execution.
			IEltarioServiceManager serviceManager = CoreClassFactory.CreateServiceManager();
			// Login is required before the UI controller service is requested.
			this.RequireLogin(serviceManager.HasSession);

			EltarioServiceProvider serviceProvider = serviceManager.ServiceProvider;
			IUIControllerService uicService = serviceProvider.GetService(typeof(IUIControllerService)) as IUIControllerService;

			// OK on the form sends the changed settings to the server.
			using (SessionSettingsForm form = new SessionSettingsForm())
			{
				uicService.ConfigureSessionWithModalUI(form);
			}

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
