/*
 * Wraps a bare window handle as an IWin32Window for Windows Forms calls that take one; Handle
 * returns it unchanged.
 */
using System;

namespace VelveFen.Cipher.Core.Controls
{
	public class Win32WindowAdapter : System.Windows.Forms.IWin32Window
	{
		private IntPtr handle;

		public Win32WindowAdapter( IntPtr handle )
		{
			this.handle = handle;
		}

		#region IWin32Window Members

		public IntPtr Handle
		{
			get
			{
				return handle;
			}
		}

		#endregion
	}
}
