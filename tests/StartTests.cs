using System;
using System.Threading;
using System.Windows.Forms;
using VelveFen.Cipher.Commands.Forms.Intellisense;
using VelveFen.Cipher.Core;
using VelveFen.Cipher.Core.Navigation;
using VelveFen.ManagedHooks;
using Xunit;

namespace VelveFen.Tests
{
    public class StartTests
    {
        /// <summary>On the UI thread, as the start joins them: Command.xml, a session, the keyboard navigation.</summary>
        static void Started(Action<EltarioServiceProvider, INavManager> work)
        {
            // Command.xml is loaded by a relative path, so the working directory is set to the
            // test binaries' folder.
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            CoreClassFactory.CreateCommandMapEmpty().LoadCommands("Command.xml");
            EltarioServiceProvider provider = TestSession.LogIn();
            try
            {
                UiThread.Run(() =>
                {
                    using (INavManager nav = CoreClassFactory.CreateNavManager())
                        work(provider, nav);
                });
            }
            finally
            {
                // Logout runs even when the UI work fails, so the next test starts without the
                // service manager.
                TestSession.LogOut();
            }
        }

        [Fact]
        public void CapsHotkeyUpperCasesTheEditorSelectionOnlyInATranslatorSession()
        {
            Started((provider, nav) =>
            {
                nav.SelectorEnabled = true;
                Assert.True(nav.SelectorEnabled);
                // In a plain session the hotkey leaves the text as it was.
                Assert.Equal("hello world", PressCaps());
                provider.SessionInfo.SessionData.version_type = "TxVersion";
                // With "TxVersion" only the selected "hello" is upper-cased.
                Assert.Equal("HELLO world", PressCaps());
            });
        }

        [Fact]
        public void LogoutHotkeyEndsAPlainSessionAndTypingGoesOnWithoutError()
        {
            Exception error = null;
            ThreadExceptionEventHandler record = (sender, e) => error = e.Exception;
            Started((provider, nav) =>
            {
                using (new IntellisenseManager())
                {
                    nav.NavigationException += record;
                    Application.ThreadException += record;
                    TextBox editor = HookFactory.Editor.Editor;
                    editor.Text = "";
                    // The keys go through real window focus; typing continues right after the
                    // logout hotkey.
                    UiThread.Xdotool("search --name ^Editor$ windowfocus --sync key ctrl+shift+F10 type --delay 60 \"recieve inte\"");
                    bool typed = UiThread.PumpUntil(() => editor.Text == "recieve inte");
                    // The handler is removed before the asserts, and any exception from typing or
                    // navigation is checked after the UI work.
                    Application.ThreadException -= record;
                    Assert.True(typed);
                    // A session that can't be revived shows the hotkey ended it.
                    Assert.False(provider.SessionInfo.WebService.revive_session(provider.SessionInfo.SessionID));
                }
            });
            Assert.Null(error);
        }

        /// <summary>
        /// Selects "hello" in the editor window and presses CapsCommand's hotkey there as a user would.
        /// </summary>
        static string PressCaps()
        {
            TextBox editor = HookFactory.Editor.Editor;
            editor.Text = "hello world";
            editor.Select(0, 5);
            UiThread.Xdotool("search --name ^Editor$ windowfocus --sync key ctrl+shift+u");
            // If nothing changes within 1000 ms the unchanged text is returned, which the
            // plain-session case expects.
            UiThread.PumpUntil(() => editor.Text != "hello world", 1000);
            return editor.Text;
        }
    }
}
