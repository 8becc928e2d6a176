using System;
using System.Windows.Forms;
using CommandMapping;
using FileLogging;
using KeyboardNavigation;
using VelveFen.Cipher.Core.Commands;
using VelveFen.Cipher.Core.Diagnostics;
using VelveFen.Cipher.Core.Navigation;
using VelveFen.Cipher.Core.Services;

namespace VelveFen.Cipher.Core
{
	/// <summary>
	/// Static factory for the core objects; it cannot be instantiated, and the service manager it
	/// hands out is shared by every caller.
	/// </summary>
	public class CoreClassFactory
	{
		/// <summary>
		/// Cached service manager; created on first request and cleared by DestroyServiceManager.
		/// </summary>
		private static IEltarioServiceManager sharedServiceManager = null;
		
		private CoreClassFactory()
		{

		}

		#region Command Related Object Creation Methods

		public static INavManager CreateNavManager()
		{
			return( new KeyboardNavigationManager() );
		}


		public static ICommandMap CreateCommandMapEmpty()
		{
			return( CreateCommandMap( Keys.None, false, false, false, IntPtr.Zero ) );
		}

		
		/// <summary>
		/// Both version flags stay false unless a session exists, and at most one can be true
		/// because each compares the same version_type value.
		/// </summary>
		public static ICommandMap CreateCommandMap( Keys key, bool ctrl, bool alt, bool shift, IntPtr hwnd )
		{
			CommandMap map = new CommandMap( key, ctrl, alt, shift );
			
			// Check to see if the user has a session and set the commands based
			// on this setting.
			IEltarioServiceManager serviceManager = CreateServiceManager();
			// Going through CreateServiceManager means this call creates the shared manager if
			// none exists yet.
			if( serviceManager.HasSession )
			{
				if( serviceManager.ServiceProvider.SessionInfo.SessionData.version_type == "WrVersion" )
				{
					map.WriterVersion = true;
				}
				else
				{
					map.WriterVersion = false;
				}

				if( serviceManager.ServiceProvider.SessionInfo.SessionData.version_type == "TxVersion" )
				{
					map.TranslatorVersion = true;
				}
				else
				{
					map.TranslatorVersion = false;
				}
			}
			else
			{
				// A session does not exist, so disable all commands for now
				map.WriterVersion = false;
				map.TranslatorVersion = false;
			}

			// Load the window hook resources
			map.WinManager = new VelveFen.Cipher.Core.Win32.WindowManager( hwnd );
			
			// The map always carries a WindowManager, even when hwnd is IntPtr.Zero, as it is for
			// CreateCommandMapEmpty.
			return( map );
		}


		#endregion

		#region Service Provider Creation / Clean-up


		/// <summary>
		/// This function creates the instance of the service provider for the application.  The
		/// methodology applied by this method is similar to the Singleton pattern
		/// </summary>
		/// <returns>A valid instance of the service provider</returns>
		[System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.Synchronized )]
		public static IEltarioServiceManager CreateServiceManager()
		{
			// Synchronized makes this check and the assignment one step, so concurrent first calls
			// share a single instance.
			if( sharedServiceManager == null )
			{
				sharedServiceManager = new EltarioServiceManager();
			}

			// Just return it now
			return( sharedServiceManager );
		}


		/// <summary>
		/// Disposes the service provider instance of the application and clears it.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.Synchronized )]
		public static void DestroyServiceManager()
		{
			try
			{
				// The using block disposes the instance captured on entry, even though the field
				// is cleared inside; a null field skips disposal.
				using( sharedServiceManager )
				{
					sharedServiceManager = null;
				}
			}
			catch( Exception )
			{
			}
		}


		#endregion

		#region Logger Creation

		public static ILogger CreateLogger()
		{
			return( new TraceFileLogger() );
		}


		#endregion
	}
}
