using System.Windows.Forms;

namespace WindowHandles
{
	/// <summary>
	/// Wraps a raw window handle as an IWin32Window.
	/// </summary>
	internal class WindowHandleWrapper : IWin32Window
	{
		private System.IntPtr m_handle;

		/// <summary>
		/// The handle is stored as given. Callers such as ModalWindowSetup do the checking.
		/// </summary>
		public WindowHandleWrapper (System.IntPtr handle)
		{
			m_handle = handle;
		}

		public System.IntPtr Handle {
			get {
				return m_handle;
			}
		}
	}
}
