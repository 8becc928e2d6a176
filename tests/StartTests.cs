using System;
using System.Diagnostics;
using System.Windows.Forms;
using VelveFen.Cipher.Core;
using VelveFen.Cipher.Core.Navigation;
using VelveFen.ManagedHooks;
using Xunit;

namespace VelveFen.Tests
{
    public class StartTests
    {
        [Fact]
        public void CapsHotkeyUpperCasesTheEditorSelectionOnlyInATranslatorSession()
        {
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            CoreClassFactory.CreateCommandMapEmpty().LoadCommands("Command.xml");
            EltarioServiceProvider provider = TestSession.LogIn();
            try
            {
                UiThread.Run(() =>
                {
                    using (INavManager nav = CoreClassFactory.CreateNavManager())
                    {
                        Assert.Equal("hello world", PressCaps());
                        provider.SessionInfo.SessionData.version_type = "TxVersion";
                        Assert.Equal("HELLO world", PressCaps());
                    }
                });
            }
            finally
            {
                TestSession.LogOut();
            }
        }

        /// <summary>
        /// Selects "hello" in the editor window and presses CapsCommand's hotkey there as a user would.
        /// </summary>
        static string PressCaps()
        {
            TextBox editor = HookFactory.Editor.Editor;
            editor.Text = "hello world";
            editor.Select(0, 5);
            Process xdotool = Process.Start("xdotool", "search --name ^Editor$ windowfocus --sync key ctrl+shift+u");
            UiThread.PumpUntil(() => xdotool.HasExited);
            UiThread.PumpUntil(() => editor.Text != "hello world", 1000);
            return editor.Text;
        }
    }
}
