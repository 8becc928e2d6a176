using System.Windows.Forms;
using System.Drawing;
using VelveFen.Cipher.Core.Diagnostics;
using WindowHandles;

namespace VelveFen.Cipher.Core
{
	/// <summary>
	/// Specifies the modal window parameters for windows displayed by Cipher.Core.
	/// </summary>
	public sealed class ModalWindowSetup
	{
		/// <summary>
		/// Initializes a new instance of the ModalWindowSetup class.
		/// </summary>
		/// <param name="parentWindowHandle"></param>
		public ModalWindowSetup (System.IntPtr parentWindowHandle) : this (new WindowHandleWrapper (parentWindowHandle))
		{
		}

		/// <summary>
		/// Initializes a new instance of the ModalWindowSetup class.
		/// </summary>
		/// <param name="parentWindow"></param>
		public ModalWindowSetup (IWin32Window parentWindow)
		{
			// Assigned through the property so the null and zero-handle check also applies at
			// construction.
			ParentWindow = parentWindow;
		}

		public IWin32Window ParentWindow {
			get {
				return m_parentWindow;
			}
			set {
				// A wrapper around IntPtr.Zero is rejected like null, so the IntPtr constructor
				// cannot produce a setup without an owner window.
				if (value == null || value.Handle == System.IntPtr.Zero)
					throw new System.ArgumentNullException ("ParentWindow");
				m_parentWindow = value;
			}
		}

		public IMessageService MessageService {
			get {
				return m_messageService;
			}
			set {
				m_messageService = value;
			}
		}

		public Font WindowFont {
			get {
				return m_windowFont;
			}
			set {
				m_windowFont = value;
			}
		}

		IWin32Window m_parentWindow;
		IMessageService m_messageService;
		Font m_windowFont;
	}
}
