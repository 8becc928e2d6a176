using VelveFen.Cipher.Core;
using VelveFen.Cipher.Core.Commands;
using VelveFen.Cipher.Core.Services;

namespace VelveFen.Cipher.Commands
{
	/// <summary>
	/// An <see cref="ICommand"/> that auto synchronize with selected text in <see cref="IEltarioTextService"/>.
	/// </summary>
	public class AutoSynchronizeCommand : NonTextCommandBase
	{
		/// <summary>
		/// Creates a new instance of <see cref="AutoSynchronizeCommand"/>.
		/// </summary>
		public AutoSynchronizeCommand()
		{
		}

		/// <summary>
		/// Synchronizes with the selected text through the text service.
		/// </summary>
		public override bool Execute()
		{
			// A fresh service manager is created on each execution.
			IEltarioServiceManager serviceManager = CoreClassFactory.CreateServiceManager();
			// Login is required before the provider is read.
			this.RequireLogin(serviceManager.HasSession);

			EltarioServiceProvider serviceProvider = serviceManager.ServiceProvider;
			
			IEltarioTextService textService = serviceProvider.GetService(typeof(IEltarioTextService)) as IEltarioTextService;
			// The text service's own result is returned as the command's success flag.
			return textService.AutoSynchronize();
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
