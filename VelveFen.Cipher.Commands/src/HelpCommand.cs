using System.Windows.Forms;
using System.Diagnostics;
using VelveFen.Cipher.Core;
using VelveFen.Cipher.Core.Commands;
using VelveFen.Cipher.Core.Services;

namespace VelveFen.Cipher.Commands
{
	/// <summary>
	/// An <see cref="ICommand"/> that opens the online documentation.
	/// </summary>
	public class HelpCommand : NonTextCommandBase
	{
		/// <summary>
		/// Creates a new instance of <see cref="HelpCommand"/>.
		/// </summary>
		public HelpCommand()
		{
		}

		/// <summary>
		/// Opens the online documentation in the default browser.
		/// </summary>
		public override bool Execute()
		{
                // Opens the page through the shell, so the default browser handles it. No login is
                // needed.
                System.Diagnostics.Process.Start("http://www.velvefen.com/index.php/main-documentation");

			// Always reports success.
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
