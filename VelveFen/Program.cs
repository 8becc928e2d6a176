using System;
using System.IO;
using System.Windows.Forms;
using VelveFen.Cipher.Commands;
using VelveFen.Cipher.Commands.Forms.Intellisense;
using VelveFen.Cipher.Core;
using VelveFen.Cipher.Core.Commands;
using VelveFen.Cipher.Core.Diagnostics;
using VelveFen.Cipher.Core.Navigation;

namespace VelveFen
{
	/// <summary>
	/// The start: trace log, command map, shortcut codes, login, keyboard navigation and the main window.
	/// </summary>
	static class Program
	{
		[STAThread]
		static void Main()
		{
			string folder = AppDomain.CurrentDomain.BaseDirectory;
			// latextx.txt and holds.txt are read from the current directory.
			Environment.CurrentDirectory = folder;

			ILogger log = CoreClassFactory.CreateLogger();
			log.Install( Path.Combine( folder, "VelveFen.log" ) );

			ICommandMap map = CoreClassFactory.CreateCommandMapEmpty();
			map.LoadCommands( Path.Combine( folder, "Command.xml" ) );
			map.LoadShortcuts( ShortcutFile( folder ) );

			// On cancel the program runs without a session, with the commands the allow list lets through.
			new LoginCommand().Execute();

			MainForm main = new MainForm();
			INavManager nav = CoreClassFactory.CreateNavManager();
			nav.ExitRequested += delegate { main.Close(); };
			nav.NavigationException += delegate( object sender, System.Threading.ThreadExceptionEventArgs e )
			{
				MessageBox.Show( e.Exception.Message, "VelveFen", MessageBoxButtons.OK, MessageBoxIcon.Warning );
			};

			// Autocomplete and term proof follow the typing once a session exists.
			IntellisenseManager intellisense = CoreClassFactory.CreateServiceManager().HasSession ? new IntellisenseManager() : null;

			Application.Run( main );

			if( intellisense != null )
				intellisense.Dispose();
			nav.Dispose();
			CoreClassFactory.DestroyServiceManager();
			log.Dispose();
		}

		/// <summary>
		/// The shortcut codes file EditShortcutsCommand opens, written from the shipped default when it is missing.
		/// </summary>
		static string ShortcutFile( string folder )
		{
			string dir = Path.Combine( Environment.GetFolderPath( Environment.SpecialFolder.LocalApplicationData ), "PrinoRio" );
			string file = Path.Combine( dir, "shortcutcodes.txt" );
			if( !File.Exists( file ) )
			{
				Directory.CreateDirectory( dir );
				File.Copy( Path.Combine( folder, "shortcutcodes.txt" ), file );
			}
			return file;
		}
	}
}
