using System;
using System.Windows.Forms;

namespace VelveFen
{
	/// <summary>
	/// The program's main window; closing it ends the program.
	/// </summary>
	public class MainForm : Form
	{
		private MainMenu mainMenu = new MainMenu();
		private MenuItem fileMenuItem = new MenuItem( "&File" );
		private MenuItem exitMenuItem = new MenuItem( "E&xit" );

		public MainForm()
		{
			// Closing the main window ends the program, so Exit only needs to close it.
			exitMenuItem.Click += delegate { Close(); };
			fileMenuItem.MenuItems.Add( exitMenuItem );
			mainMenu.MenuItems.Add( fileMenuItem );
			mainMenu.MenuItems.Add( new AdministrationMenu() );
			Menu = mainMenu;
			Text = "VelveFen";
			ClientSize = new System.Drawing.Size( 320, 60 );
		}
	}
}
