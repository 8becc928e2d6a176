/*
 * Watches global key presses through a keyboard hook and runs the mapped navigation commands one
 * at a time from a Windows Forms timer. The hook handler builds a command map for the pressed keys
 * and the foreground window, queues it in a synchronized list and may swallow the key. Every 50 ms
 * the timer takes the oldest queued map and runs it. PerformNavigation wraps each run with the
 * BeginNavigation, NavigationComplete and NavigationException events, and holds isActive so that
 * keys seen during a run are ignored. Dispose releases the hook and the timer, after which the
 * Enabled and SelectorEnabled accessors throw.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using VelveFen.Cipher.Core;
using VelveFen.Cipher.Core.Commands;
using VelveFen.Cipher.Core.Diagnostics;
using VelveFen.Cipher.Core.Index;
using VelveFen.Cipher.Core.Intellisense;
using VelveFen.Cipher.Core.Navigation;
using VelveFen.Cipher.Core.Resources;
using VelveFen.Cipher.Core.Services;
using VelveFen.Cipher.Core.Win32;
using VelveFen.ManagedHooks;
using VelveFen.Structures;
using System.Collections;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace KeyboardNavigation
{
    internal class KeyboardNavigationManager : INavManager, IDisposable
    {
        /// <summary>
        /// Its KeyDown event feeds the queue. Dispose sets it to null, and that null is what
        /// CheckDisposed tests.
        /// </summary>
        private IKeyboardHookExt _hooks = HookFactory.CreateKeyboardHookExt();
        /// <summary>
        /// True only while PerformNavigation runs a command; the hook handler drops keys while it
        /// is set.
        /// </summary>
        bool isActive = false;
        bool m_disabled = false;
        private bool m_selectorEnabled;
        internal KeyboardNavigationManager()
        {
            _hooks.KeyDown += _hooks_KeyDown;
            // Field initializers run before this body, so the queue and the timer already exist
            // here. Each tick handles at most one map, so three key presses queued together take
            // three ticks to drain.
            mapperTimer.Interval = 50;
            mapperTimer.Tick += (s, e) =>
            {
                // The take-and-remove pair runs under this lock. The map is removed before it
                // runs, so a command that throws is not retried.
                lock (mapperTimer)
                {
                    if (_timerMappers.Count == 0)
                        return;
                    var mapper = _timerMappers[0] as ICommandMap;
                    _timerMappers.RemoveAt(0);
                    PerformNavigation(mapper);
                }
            };
            mapperTimer.Start();
        }

        ~KeyboardNavigationManager()
        {
            Dispose(false);
        }

        #region Fields

        /// <summary>
        /// A first-in, first-out queue of ICommandMap objects. Synchronized wraps every call in a
        /// lock, so Add from the hook handler and RemoveAt from the tick do not interleave.
        /// </summary>
        private System.Collections.ArrayList _timerMappers = System.Collections.ArrayList.Synchronized(new System.Collections.ArrayList());
        /// <summary>
        /// A Windows Forms timer raises Tick on the thread that owns its message loop, so commands
        /// run there rather than inside the hook callback.
        /// </summary>
        private System.Windows.Forms.Timer mapperTimer = new System.Windows.Forms.Timer();

        #endregion

        #region Events

        public event System.EventHandler ExitRequested;
        public event System.EventHandler BeginNavigation;
        public event System.EventHandler NavigationComplete;
        public event ThreadExceptionEventHandler NavigationException;

        #endregion

        #region Properties

        /// <summary>
        /// Disabling makes the hook handler return at once, so keys pass through untouched and
        /// nothing is queued.
        /// </summary>
        public bool Enabled {
            get {
                CheckDisposed();
                return !m_disabled;
            }
            set {
                CheckDisposed();
                m_disabled = !value;
            }
        }

        /// <summary>
        /// When false, key combinations that match the map's SelectorList are ignored and passed
        /// through to the application.
        /// </summary>
        public bool SelectorEnabled {
            get {
                CheckDisposed();
                return m_selectorEnabled;
            }
            set {
                CheckDisposed();
                m_selectorEnabled = value;
            }
        }

        public bool IsActive {
            get { return isActive; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns true when the pressed key and all three modifier states equal some entry of the
        /// list; an empty list gives false.
        /// </summary>
        private bool IsSelectorKeyCombo(VelveFen.ManagedHooks.KeyboardHookEventArgs args, IndexedCommandSettings[] list)
        {
            foreach (var command in list)
                if (args.Key == command.Key &&
                    args.Alt == command.Alt && args.Ctrl == command.Ctrl &&
                    args.Shift == command.Shift && args.Key == command.Key)
                {
                    return true;
                }
            return false;
        }

        /// <summary>
        /// Synchronized locks on this instance, so two hook callbacks never run the checks and the
        /// enqueue at the same time.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        void _hooks_KeyDown (object sender, KeyboardHookEventArgs e)
        {
            if (m_disabled)
                return;

            // make sure it's not recursive...
            if (isActive)
                return;

            // Passed to the map factory so the command map is built for the window that had focus
            // when the key went down.
            System.IntPtr hwnd = User32.GetForegroundWindow ();

            var mapper = CoreClassFactory.CreateCommandMap (e.Key, e.Ctrl, e.Alt, e.Shift, hwnd);

            if (IsSelectorKeyCombo (e, mapper.SelectorList)) {
                if (!m_selectorEnabled)
                    return;
            }

            // Unmapped keys return before e.Cancel is set, so they reach the application normally.
            if (!mapper.IsCommandMapped)
                return;

            _timerMappers.Add(mapper);

            // Setting Cancel swallows the keystroke. The key is still delivered only when the
            // target window's title contains the literal tested here.
            e.Cancel = (mapper.WinManager.WindowTitle.IndexOf("NetBeans") < 0);
        }

        /// <summary>
        /// Handler exceptions are written to the debug output and swallowed, so a faulty subscriber
        /// cannot stop the navigation that follows.
        /// </summary>
        private void OnBeginNavigation ()
        {
            try
            {
                if (this.BeginNavigation != null) {
                    BeginNavigation (this, EventArgs.Empty);
                }
            }
            catch (Exception e) {
                System.Diagnostics.Debug.WriteLine ("Error on BeginNavigate event: " + e.ToString ());
            }
        }

        private void OnNavigationComplete ()
        {
            try {
                if (this.NavigationComplete != null) {
                    NavigationComplete (this, EventArgs.Empty);
                }
            } catch (Exception e) {
                System.Diagnostics.Debug.WriteLine ("Error on NavigationComplete event: " + e.ToString ());
            }
        }
        /// <summary>
        /// The exception is wrapped in ThreadExceptionEventArgs. A handler that throws is only
        /// logged, so the failure never escapes the timer tick.
        /// </summary>
        private void OnNavigationException (Exception e)
        {
            try {
                if (this.NavigationException != null) {
                    ThreadExceptionEventArgs eventArgs = new ThreadExceptionEventArgs (e);
                    NavigationException (this, eventArgs);
                }
            } catch (Exception ex) {
                System.Diagnostics.Debug.WriteLine ("Error on NavigationException event: " + ex.ToString ());
            }
        }
        /// <summary>
        /// Unlike the other raisers this one does not catch. A handler exception therefore leaves
        /// DoNavigation and reaches PerformNavigation's catch, where it is reported as a
        /// NavigationException.
        /// </summary>
        private void OnExitRequested ()
        {
            if (ExitRequested != null) {
                ExitRequested (this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The order is: set isActive, raise BeginNavigation, run DoNavigation, clear isActive in
        /// the finally block, then raise NavigationComplete. If DoNavigation throws,
        /// NavigationComplete is skipped and NavigationException is raised instead.
        /// </summary>
        private void PerformNavigation(ICommandMap mapper)
        {
            try
            {
                isActive = true;
                OnBeginNavigation();

                try
                {

                    DoNavigation(mapper);
                }
                finally
                {
                    isActive = false;
                }

                OnNavigationComplete();
            }
            catch (Exception e)
            {
                isActive = false;
                OnNavigationException(e);
            }
        }

        /// <summary>
        /// The command is disposed when the block ends, even after Execute throws. It runs only if
        /// it is allowed or the map reports TranslatorVersion. ExitRequested is raised after the
        /// command runs, not in place of it.
        /// </summary>
        protected virtual void DoNavigation(ICommandMap mapper)
        {
            using (ICommand command = mapper.CreateCommand())
            {
                if (command.IsAllowed || mapper.TranslatorVersion)
                {
                    if (!command.IsTextCommand)
                    {
                        bool success = command.Execute();
                    }
                    else
                        HandleTextCommand(mapper, command);

                    if (command.IsExit)
                        OnExitRequested();
                }
            }
        }

        /// <summary>
        /// Focus must succeed first, because the selected text is read from that window and written
        /// back to it. If focus fails, the command is never executed.
        /// </summary>
        private void HandleTextCommand (ICommandMap mapper, ICommand command)
        {
            WindowManager windowMgr = mapper.WinManager;
            if (!windowMgr.Focus ()) {
                return;
            }
            string text = windowMgr.AquireSelectedText (mapper.Key, mapper.Shift, mapper.Ctrl, mapper.Alt);
            // A non-empty result replaces the selection; "" and null leave the text as it is.
            string result = command.Execute (text);
            if (!string.IsNullOrEmpty (result))
                windowMgr.ReplaceSelectedText (result);
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Calls the private overload, which disposes the hook and the timer and sets both fields
        /// to null. A second call finds null fields and does nothing.
        /// </summary>
        public void Dispose ()
        {
            GC.SuppressFinalize (this);
            Dispose (true);
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// CheckDisposed method wraps the disposed logic into a simple check of a
        /// resource object.
        /// </summary>
        private void CheckDisposed ()
        {
            if (_hooks == null)
            {
                string message = "The navigation manager cannot be used after it has been disposed.";
                throw new System.ObjectDisposedException ("hooks", message);
            }
        }

        #endregion

        #region Private Methods

        private void Dispose (bool disposing)
        {
            // using captures the current instance before the field is set to null, so the old
            // object is still disposed. Setting _hooks to null is what makes CheckDisposed throw
            // afterwards.
            using (_hooks) { _hooks = null; }
            using (mapperTimer) { mapperTimer = null; }
        }

        #endregion
    }
}
