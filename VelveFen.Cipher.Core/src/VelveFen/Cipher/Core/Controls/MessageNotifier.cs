using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using ComboListHooks;
using VelveFen.Cipher.Core.Win32;


namespace VelveFen.Cipher.Core.Controls
{
    /// <summary>
    /// Intercepts messages for a control, and raises events for
    /// some control notification messages.
    /// </summary>
    public class MessageNotifier : IMessageFilter, IDisposable
    {
        private nint _source = IntPtr.Zero;
        private nint _target = IntPtr.Zero;
        private MessageFilterWindow _subclasser = null;
        private bool _enabled = false;

        public event NotificationReceivedHandler NotificationReceived;
        public event CommandRecievedHandler CommandReceived;

        /// <summary>
        /// The control's parent receives the control's notifications, so a parent is required.
        /// </summary>
        public MessageNotifier(Control source)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }

            if (source.Parent == null)
            {
                string msg = "source must have a non-null value for the Parent property.";
                throw new ArgumentException(msg, "source");
            }

            this.Init(source.Handle, source.Parent.Handle);
        }

        public MessageNotifier(Control source, Control target)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }

            if (target == null)
            {
                throw new ArgumentNullException("target");
            }

            this.Init(source.Handle, target.Handle);
        }

        /// <summary>
        /// A zero handle on either side throws.
        /// </summary>
        public MessageNotifier(nint source, nint target)
        {
            if (source == IntPtr.Zero)
            {
                throw new ArgumentNullException("source");
            }

            if (target == IntPtr.Zero)
            {
                throw new ArgumentNullException("target");
            }

            this.Init(source, target);
        }

        /// <summary>
        /// Implements <see cref="IMessageFilter.PreFilterMessage"/> to inspect/modify messages sent to the target window.
        /// </summary>
        /// <param name="m">Message to inspect.</param>
        /// <returns>Always false so that every message reaches the target window.</returns>
        bool IMessageFilter.PreFilterMessage(ref Message m)
        {
            // Reads notifications arriving at the target window before it processes them; nothing
            // is raised while disabled.
            if (_enabled)
            {
                // Snag and check all notification messages
                if (m.Msg == (int)Messages.WM_NOTIFY)
                {
                    // LParam of WM_NOTIFY points to the notification header sent by the child.
                    NotificationHeader header =
                        (NotificationHeader)Marshal.PtrToStructure(m.LParam, typeof(NotificationHeader));

                    NotificationReceivedEventArgs notifyArgs =
                        new NotificationReceivedEventArgs(m.LParam, header, _target, m.Result);

                    OnNotificationReceived(notifyArgs);

                    // Handlers may set a result to be returned to the sending window; it replaces
                    // the message result only when changed.
                    if (notifyArgs.Result != m.Result)
                    {
                        m.Result = notifyArgs.Result;
                    }
                }
                else if (m.Msg == (int)Messages.WM_COMMAND)
                {
                    // WM_COMMAND LParam is the handle of the control that sent it; commands from
                    // other children are ignored.
                    if (m.LParam == _source)
                    {
                        CommandReceivedEventArgs commandArgs =
                            new CommandReceivedEventArgs(_source, Win32.Win32.HighOrderWord((int)m.WParam));
                        OnCommandReceived(commandArgs);
                    }
                }
            }
            // Always allow message to continue to target processor
            return false;
        }

        /// <summary>
        /// Releases resources associated with this instance.
        /// </summary>
        public void Dispose()
        {
            // Ends the subclassing of the target window; events are not detached.
            _subclasser.ReleaseHandle();
        }

        /// <summary>
        /// Raises the CommandReceived event.
        /// </summary>
        protected virtual void OnCommandReceived(CommandReceivedEventArgs args)
        {
            if (CommandReceived != null)
            {
                CommandReceived(this, args);
            }
        }

        /// <summary>
        /// Raises the <see cref="NotificationReceived"/> event.
        /// </summary>
        /// <param name="args">Data for the notification.</param>
        protected virtual void OnNotificationReceived(NotificationReceivedEventArgs args)
        {
            if (NotificationReceived != null)
            {
                NotificationReceived(this, args);
            }
        }

        /// <summary>
        /// Subclasses the target window, not the source, since notifications go to the receiver.
        /// </summary>
        private void Init(nint source, nint target)
        {
            _source = source;
            _target = target;
            _subclasser = new MessageFilterWindow(this);
            // Hook message filter with target window
            _subclasser.AssignHandle(target);

            this.Enabled = true;
        }

        /// <summary>
        /// Gets and sets whether the MessageNotifier is active.
        /// </summary>
        public bool Enabled
        {
            get { return _enabled; }
            // Turning this off stops the events but leaves the subclass in place.
            set { _enabled = value; }
        }

        /// <summary>
        /// Gets the window sending notification messages to its parent.
        /// </summary>
        public nint SourceWindow
        {
            get { return _source; }
        }

        /// <summary>
        /// Gets the window recieving notification messages sent by its child.
        /// </summary>
        public nint TargetWindow
        {
            get { return _target; }
        }
    }

    /// <summary>
    /// Event arguments class for a notification reception.
    /// </summary>
    public class NotificationReceivedEventArgs : EventArgs
    {
        private nint _notificationHandle;
        private NotificationHeader _header;
        private nint _target;
        private nint _result;

        internal NotificationReceivedEventArgs(nint pNotificationHeader, NotificationHeader notifyHeader,
            nint targetWindow, nint result)
        {
            _notificationHandle = pNotificationHeader;
            _header = notifyHeader;
            _target = targetWindow;
            _result = result;
        }

        /// <summary>
        /// Gets the pointer to the <see cref="NotificationHeader"/> for the notification.
        /// </summary>
        public nint PNotificationHeader
        {
            get { return _notificationHandle; }
        }

        /// <summary>
        /// Gets a reference to the <see cref="NotificationHeader"/> associated with the notification.
        /// </summary>
        public NotificationHeader NotificationHeader
        {
            get { return _header; }
        }

        /// <summary>
        /// Gets the target window for the notification.
        /// </summary>
        public nint TargetWindow
        {
            get { return _target; }
        }

        /// <summary>
        /// Gets and sets the value to be returned to sending window.
        /// </summary>
        public nint Result
        {
            get { return _result; }
            set { _result = value; }
        }
    }

    /// <summary>
    /// Event arguments class for a WM_COMMAND reception.
    /// </summary>
    public class CommandReceivedEventArgs : EventArgs
    {
        private nint _source;
        private int _code;

        internal CommandReceivedEventArgs(nint source, int code)
        {
            _source = source;
            _code = code;
        }

        /// <summary>
        /// Gets the handle of the window/control originating the command notification.
        /// </summary>
        public nint SourceHandle
        {
            get { return _source; }
        }

        /// <summary>
        /// Gets the notification code identifying the notification.
        /// </summary>
        public int NotificationCode
        {
            get { return _code; }
        }
    }
}
