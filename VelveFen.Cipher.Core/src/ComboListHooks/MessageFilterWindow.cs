using System;
using System.Windows.Forms;

namespace ComboListHooks
{
    /// <summary>
    /// Overrides a NativeWindow class to filter messages using and
    /// IMessageFilter implementation.
    /// </summary>
    internal class MessageFilterWindow : NativeWindow
    {
        private IMessageFilter _filter;

        /// <summary>
        /// Initializes an instance of the class, using IMessageFilter to
        /// filter messages for this window.
        /// </summary>
        /// <param name="filter">IMessageFilter implementation.</param>
        public MessageFilterWindow(IMessageFilter filter)
        {
            if (filter == null)
            {
                throw new ArgumentNullException("filter");
            }

            _filter = filter;
        }

        /// <summary>
        /// Initializes an instance of the class, using IMessageFilter to
        /// filter messages for this window.
        /// </summary>
        /// <param name="windowToSubclass">Window to intercept messages
        /// sent to it.</param>
        /// <param name="filter">IMessageFilter implementation.</param>
        public MessageFilterWindow(nint windowToSubclass, IMessageFilter filter)
        {
            if (filter == null)
            {
                throw new ArgumentNullException("filter");
            }

            _filter = filter;
            AssignHandle(windowToSubclass);
        }

        /// <summary>
        /// Overrides the default behavior of WndProc to use the message filter
        /// set on this class to intercept messages before they are
        /// forwarded to the original window's WndProc.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            // PreFilterMessage returns true to filter message & stop route
            if (!_filter.PreFilterMessage(ref m))
            {
                base.WndProc(ref m);
            }
        }
    }
}
