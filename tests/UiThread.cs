using System;
using System.Diagnostics;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;

namespace VelveFen.Tests
{
    /// <summary>
    /// One UI thread for every test: the program's windows, timers and the keyboard hook stand-in live on the
    /// thread that made them, while xunit runs tests on whatever thread it likes.
    /// </summary>
    static class UiThread
    {
        static Form host;

        static UiThread()
        {
            // The thread must not touch this class's static fields while this constructor runs.
            ManualResetEvent ready = new ManualResetEvent(false);
            Form form = null;
            Thread thread = new Thread(() =>
            {
                form = new Form();
                IntPtr handle = form.Handle;
                ready.Set();
                Application.Run();
            });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            ready.WaitOne();
            host = form;
        }

        public static T Run<T>(Func<T> work)
        {
            T result = default(T);
            Exception error = null;
            host.Invoke((MethodInvoker)delegate
            {
                try { result = work(); }
                catch (Exception e) { error = e; }
            });
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
            return result;
        }

        public static void Run(Action work)
        {
            Run(() => { work(); return 0; });
        }

        /// <summary>
        /// On the UI thread: handles messages until the condition holds or the time is up.
        /// </summary>
        public static bool PumpUntil(Func<bool> condition, int milliseconds = 5000)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition() && watch.ElapsedMilliseconds < milliseconds)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return condition();
        }

        /// <summary>On the UI thread: a user's keys and clicks through xdotool.</summary>
        public static void Xdotool(string arguments)
        {
            Process xdotool = Process.Start("xdotool", arguments);
            PumpUntil(() => xdotool.HasExited);
        }
    }
}
