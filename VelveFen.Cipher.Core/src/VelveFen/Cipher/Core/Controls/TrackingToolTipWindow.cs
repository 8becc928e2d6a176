using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using VelveFen.Cipher.Core.Win32;

namespace VelveFen.Cipher.Core.Controls
{
	/// <summary>
	/// This class implements the ability to track when the mouse has moved outside a region.
	/// Unfortunately the methods of tracking created by the .net framework only include enter
	/// exit and move events.  This window was designed to get around those limitations.
	/// 
	/// Usage: Register a tool window with AddTrackRectangle, then call Activate with the text and
	/// the location in client coordinates to show the tip and start tracking.  When you wish to
	/// deactivate the tracking, call the Deactivate method.  You can always check the status of the
	/// tracking by calling the IsActive method.  RemoveTrackRectangle stops tracking a tool window.
	/// </summary>
	public class TrackingToolTipWindow : NativeWindow
	{
		/// <summary>
		/// Keyed by tool window handle; holds the ToolTipInfo struct that was registered with the
		/// native control.
		/// </summary>
		private Hashtable toolWindowsToTools = new Hashtable();
		/// <summary>
		/// Shown state per tool window; a window never activated reads as inactive.
		/// </summary>
		private System.Collections.IDictionary toolWindowsToShownState = new Hashtable();

		#region Constructor


		/// <summary>
		/// The requisite constructor.  Notice that the parentWindow is taken as IntPtr as this class
		/// is very low level.  Reason being is that this class is very low level and shouldn't even try to hook up
		/// to .Net events on Windows.Forms.Control.  It is the responsibility of whoever wants to handle 
		/// forwarding MouseHover and MouseMove to the handle of this window to ensure that this happens.
		/// </summary>
		public TrackingToolTipWindow( IntPtr parentWindow )
		{
			// A parent is required because the native tooltip window is created as its child.
			if( parentWindow == IntPtr.Zero )
			{
				throw new ArgumentNullException( "parentWindow" );
			}

			CreateParams createParams = GetTrackingToolTipWindowCreateParams( parentWindow );
			// The handle must exist before initialization, which sends messages to it.
			CreateHandle( createParams );

			InitializeTrackingToolTipWindow( parentWindow );
		}

		#endregion


		#region Public Methods


		/// <summary>
		/// This method effectively adds a rectangle to be tracked for the given tool.  This is
		/// a public/client method that handles communicating with the native window to add the information
		/// needed to use this window.
		/// </summary>
		/// <param name="toolWindow">Specifies the tool window that is tracked</param>
		/// <param name="trackRectangle">The rectangle in Client Coordinates that the mouse will be tracked in.</param>
		public void AddTrackRectangle( IntPtr toolWindow, Rectangle trackRectangle )
		{
			// Zero cannot serve as a key or as the tool's owner window.
			if( toolWindow == IntPtr.Zero )
			{
				throw new ArgumentNullException( "toolWindow" );
			}

			// Only add new tools
			if( !toolWindowsToTools.Contains( toolWindow ) )
			{
				// Build the toolItemStruct from the rectangle and the toolWindow handle
				int structSize = Marshal.SizeOf( typeof( ToolTipNative.ToolTipNative.ToolTipInfo ) );
				ToolTipNative.ToolTipNative.ToolTipInfo toolItemStruct = GetToolInfo( toolWindow, trackRectangle, string.Empty );

				// Send the message
				int result = ToolTipNative.ToolTipNative.SendMessage( Handle, ToolTipNative.ToolTipNative.ToolTipMessage.AddTool, 
					IntPtr.Zero, ref toolItemStruct );
				// Check for error
				if( result == 0 )
				{
					// The error is read right after the failed send, before other calls can
					// overwrite it.
					int error = Marshal.GetLastWin32Error();
					string errorMessage = Win32.Win32.GetErrorMessage( 
						Marshal.GetLastWin32Error() );
					// On failure nothing is recorded, so the same window can be added again later.
					throw new Win32Exception( error, "Failed to add tool to tool tip: " + errorMessage );
				}

				// At this point the tool was added properly, so track it
				toolWindowsToTools.Add( toolWindow, toolItemStruct );
			}
		}


		/// <summary>
		/// This method can be used to determine if the given toolWindow has been added to the 
		/// tracking tool tip
		/// </summary>
		/// <param name="toolWindow">The tool window to check</param>
		/// <returns>Whether or not we are tracking the tool window</returns>
		public bool ContainsTrackRectangle( IntPtr toolWindow )
		{
			// Reports registration only; use IsActive for the shown state.
			return( toolWindowsToTools.Contains( toolWindow ) );
		}
		
		
		/// <summary>
		/// This method effectively removes the track rectangle from the TrackingToolTip for the passed
		/// in tool window.  After this method has been called, the tool can still be used, however the
		/// behavior of actually tracking a rectangle will be lost
		/// </summary>
		/// <param name="toolWindow">The tool window to remove from tracking</param>
		public void RemoveTrackRectangle( IntPtr toolWindow )
		{
			// Remove the tool only if it exists
			if( toolWindowsToTools.Contains( toolWindow ) )
			{
				// Stored struct is needed because DelTool identifies the tool by hwnd and uId.
				ToolTipNative.ToolTipNative.ToolTipInfo toolItemStruct =
					(ToolTipNative.ToolTipNative.ToolTipInfo)toolWindowsToTools[ toolWindow ];

				// Tracking is turned off before the tool is deleted so no tip stays on screen.
				ActivateTool( toolWindow, false );

				int result = ToolTipNative.ToolTipNative.SendMessage( Handle, 
					ToolTipNative.ToolTipNative.ToolTipMessage.DelTool, IntPtr.Zero, ref toolItemStruct );
				// The shown state goes with the tool, so IsActive reports false after removal.
				toolWindowsToTools.Remove( toolWindow );
				toolWindowsToShownState.Remove( toolWindow );
			}
		}


		/// <summary>
		/// This method activates the tool tip and enables tracking using the specified tip,
		/// text, and location.  Normally this should be called at MouseHover time to start 
		/// tracking the tool tip
		/// </summary>
		/// <param name="toolWindow">The tool window to track</param>
		/// <param name="text">The text to show</param>
		/// <param name="location">The ClientCoordinate location where to display the upper left corner of the tool tip</param>
		public void Activate( IntPtr toolWindow, string text, Point location )
		{
			// Unregistered windows fail here; Deactivate and Track have no such check.
			if( !toolWindowsToTools.Contains( toolWindow ) )
			{
				throw new ArgumentException( "The tool being activated has not been registered.  Make sure to call AddTrackRectangle",
					"toolWindow" );
			}

			// Struct is a value copy, so changing the text and rect here leaves the stored entry
			// unchanged.
			ToolTipNative.ToolTipNative.ToolTipInfo toolItemStruct =
				(ToolTipNative.ToolTipNative.ToolTipInfo)toolWindowsToTools[ toolWindow ];
			toolItemStruct.text = text;

			// Update the rect of the tool location
			toolItemStruct.rect.Left = location.X;
			toolItemStruct.rect.Top = location.Y;

			// Text goes in before activation so the tip does not appear with stale text.
			ToolTipNative.ToolTipNative.SendMessage( Handle, ToolTipNative.ToolTipNative.ToolTipMessage.UpdateTipText,
				IntPtr.Zero, ref toolItemStruct );

			// Use the font of the tool window for the tool tip
			IntPtr ownerFont = (IntPtr)Win32.Win32.SendMessage( toolWindow, 0x31 /* WM_GETFONT */, IntPtr.Zero, IntPtr.Zero );
			// Font is copied from the owner each time, so a font change on the owner shows on the
			// next activation.
			Win32.Win32.SendMessage( Handle, 0x30 /* WM_SETFONT */, ownerFont, IntPtr.Zero );

			// Track the tool
			Track( toolWindow, text, location );
			
			// Now activate this tool
			ToolTipNative.ToolTipNative.SendMessage( Handle, ToolTipNative.ToolTipNative.ToolTipMessage.TrackActivate,
				(IntPtr)Convert.ToInt32( true ), ref toolItemStruct );

			// We're active now, so update the hash table
			toolWindowsToShownState[ toolWindow ] = true;
		}


		/// <summary>
		/// This method checks to see if the specified tool window has an activated tool or not.  Being active means
		/// that the tool is tracking mouse moves and leaves.
		/// </summary>
		/// <param name="toolWindow">The tool this question is about.</param>
		/// <returns>A true/false result indicating wether or not the tool is active</returns>
		public bool IsActive( IntPtr toolWindow )
		{
			// Unknown windows report false.
			bool result = false;

			// If we already know about this tool window, then return the bool; otherwise return false.
			if( toolWindowsToShownState.Contains( toolWindow ) )
			{
				result = (bool)toolWindowsToShownState[ toolWindow ];
			}

			return( result );
		}


		/// <summary>
		/// This method deactivates the tool tip and disables the tracking of the tool.
		/// </summary>
		public void Deactivate( IntPtr toolWindow )
		{
			// Requires a registered window; the lookup result is cast to the struct type.
			this.ActivateTool( toolWindow, false );
			toolWindowsToShownState[ toolWindow ] = false;
		}


		/// <summary>
		/// This method returns the bounds of the window in screen coordinates.
		/// </summary>
		public Rectangle Bounds
		{
			// Screen coordinates of the tooltip window itself, not of any tool.
			get
			{
				Win32.Win32.Rect winRect = new Win32.Win32.Rect();
				Win32.Win32.GetWindowRect( this.Handle, ref winRect );
				return( Win32.Win32.ToWinFormsRect( winRect ) );
			}
		}


		#endregion


		#region Private Methods

		/// <summary>
		/// Tracks a tool tip visible in the tracking tool tip window to cause auto popup to occur
		/// so that the tool tip can track mouse movement outside of the specified rect.
		/// </summary>
		/// <param name="toolWindow">The tool window</param>
		/// <param name="tipText">Auto popup tooltip text</param>
		/// <param name="tipUpperLeft">The upper left coordinate for where the auto popup tooltip will initially be displayed</param>
		public void Track( IntPtr toolWindow, string tipText, Point tipUpperLeft )
		{
			// Assumes the window is registered; Activate checks this before calling.
			ToolTipNative.ToolTipNative.ToolTipInfo toolItemStruct =
				(ToolTipNative.ToolTipNative.ToolTipInfo)toolWindowsToTools[ toolWindow ];
			toolItemStruct.text = tipText;

			// Update the text
			ToolTipNative.ToolTipNative.SendMessage( Handle, ToolTipNative.ToolTipNative.ToolTipMessage.UpdateTipText,
				IntPtr.Zero, ref toolItemStruct );

			//////////////////////////////////////////////////////////////////////////
			// These calls actually get the tracking to occur correctly.  SetWindowPos
			// must be called BEFORE any updating to the RECT because somehow the windows
			// system resets tracking rects when window position messages get sent
			// to the hWnd.
			//////////////////////////////////////////////////////////////////////////
			Win32.Win32.SetWindowPosFlags flags =  Win32.Win32.SetWindowPosFlags.NoSize |
				Win32.Win32.SetWindowPosFlags.NoMove | Win32.Win32.SetWindowPosFlags.NoActivate;
			// Handle -1 is HWND_TOPMOST; NoSize and NoMove keep size and position, and the window
			// is not given focus.
			Win32.Win32.SetWindowPos( Handle, new IntPtr( -1 ), 0, 0, 0, 0, flags );
			Win32.Win32.Rect rect = toolItemStruct.rect;
			rect.Left = tipUpperLeft.X;
			rect.Top = tipUpperLeft.Y;
			// Adjusts the rect, starting from the requested upper left, before it is used as the
			// track position.
			ToolTipNative.ToolTipNative.SendMessage( Handle, ToolTipNative.ToolTipNative.ToolTipMessage.AdjustRect,
				(IntPtr)Convert.ToInt32( true ), ref rect );

			// MakeLong packs x into the low word and y into the high word.
			Win32.Win32.SendMessage( Handle, 0x412 /* TTM_TRACKPOSITION */,
				IntPtr.Zero, (IntPtr)Win32.Win32.MakeLong( rect.Left, rect.Top ) );
		}


		/// <summary>
		/// Activates the tool given the specified flag
		/// </summary>
		/// <param name="toolWindow">The tool window to activate</param>
		/// <param name="activate">The flag specifying whether or not to activate the tool.</param>
		private void ActivateTool( IntPtr toolWindow, bool activate )
		{
			ToolTipNative.ToolTipNative.ToolTipInfo toolItemStruct =
				(ToolTipNative.ToolTipNative.ToolTipInfo)toolWindowsToTools[ toolWindow ];
			ToolTipNative.ToolTipNative.SendMessage( Handle, ToolTipNative.ToolTipNative.ToolTipMessage.TrackActivate,
				(IntPtr)Convert.ToInt32( activate ), ref toolItemStruct );
		}


		/// <summary>
		/// Used for the constructor only.  Creates the CreateParams for the tool tip window.
		/// </summary>
		private CreateParams GetTrackingToolTipWindowCreateParams( IntPtr parentWindow )
		{
			// Built once for the constructor; only class name, caption, parent and window style
			// (popup, always tip, no prefix) are set.
			CreateParams result = new CreateParams();
			result.ClassName = ToolTipNative.ToolTipNative.ToolTipWindowClassName;
			result.Caption = "";
			result.Parent = parentWindow;
			result.Style = unchecked( (int)0x80000003 );

			return( result );
		}


		/// <summary>
		/// Used for the constructor only.  Does necessary initialization steps to only make this
		/// object a Toplevel window, make it always on top, and disable extraneous parts.
		/// </summary>
		private void InitializeTrackingToolTipWindow( IntPtr parentWindow )
		{
			// Ensure we're topmost
			Win32.Win32.SetWindowPosFlags flags =  Win32.Win32.SetWindowPosFlags.NoSize |
				Win32.Win32.SetWindowPosFlags.NoMove | Win32.Win32.SetWindowPosFlags.NoActivate;
			// Topmost so the tip is not hidden behind the parent or other windows.
			Win32.Win32.SetWindowPos( Handle, new IntPtr( -1 ), 0, 0, 0, 0, flags );
			
			// Activate the tool tip control
			Win32.Win32.SendMessage( Handle, 0x401 /* TTM_ACTIVATE */,
				(IntPtr)Convert.ToInt32( true ), IntPtr.Zero );

			// Set the initial delay time TTDT_INITIAL to zero
			Win32.Win32.SendMessage( Handle, 0x403 /* TTM_SETDELAYTIME */,
				(IntPtr)3, IntPtr.Zero );
		}


		/// <summary>
		/// Gets the info struct that corresponds to the old interface style; this is
		/// necessary for AddTrackRectangle and Track since they both need the same structure
		/// </summary>
		/// <param name="toolWindow">The tool window handle to attach the tooltip to</param>
		/// <param name="rect">The tracking rectangle</param>
		/// <param name="infoTip">A valid info tip</param>
		private ToolTipNative.ToolTipNative.ToolTipInfo GetToolInfo( IntPtr toolWindow, Rectangle rect, string infoTip )
		{
			// Build the tool item struct
			int structSize = Marshal.SizeOf( typeof( ToolTipNative.ToolTipNative.ToolTipInfo ) );
			ToolTipNative.ToolTipNative.ToolTipInfo toolItemStruct = new ToolTipNative.ToolTipNative.ToolTipInfo();
			toolItemStruct.cbSize = (uint)structSize;
			// Tracked tooltips are placed only by TTM_TRACKPOSITION, at absolute coordinates.
			toolItemStruct.uFlags = 0xA0; // TTF_TRACK | TTF_ABSOLUTE
			// Tools are told apart by hwnd alone, so each window has just one tool.
			toolItemStruct.uId = 0;
			toolItemStruct.hwnd = toolWindow;
			toolItemStruct.text = infoTip;
			toolItemStruct.rect.Top = rect.Top;
			toolItemStruct.rect.Left = rect.Left;
			toolItemStruct.rect.Bottom = rect.Bottom;
			toolItemStruct.rect.Right = rect.Right;

			return( toolItemStruct );
		}


		#endregion
	}
}
