using System;
using System.Linq;
using System.Windows.Forms;
using VelveFen.Cipher.Commands.Forms.Intellisense;
using VelveFen.Cipher.Core;
using VelveFen.Cipher.Core.Intellisense;
using VelveFen.ManagedHooks;
using VelveFen.Structures;
using Xunit;

namespace VelveFen.Tests
{
    public class IntellisenseTests
    {
        [Fact]
        public void TypingTheStartOfAStoredWordListsItAndTheSelectorKeyWritesIt()
        {
            Assert.Equal("internet", Typed("inte", () =>
            {
                AutoCompleteAdvisoryForm advisory = Advisory<AutoCompleteAdvisoryForm>();
                // The first entry of the advisory list is the completion that Ctrl+1 writes.
                return advisory != null && advisory.ConvertUniversalIndex(0) == "internet";
            }));
        }

        [Fact]
        public void FinishingAMisspeltWordShowsItsProofAndAPickReplacesIt()
        {
            Assert.Equal("I receive ", Typed("I recieve ", () =>
            {
                TermProofAdvisoryForm advisory = Advisory<TermProofAdvisoryForm>();
                return advisory != null && advisory.Results.GetResult(advisory.ConvertUniversalIndex(0)).ToText == "receive";
            }));
        }

        [Fact]
        public void AFragmentWithAnUnderscoreAndABracketIsMatchedAsTyped()
        {
            TestSession.LogIn();
            try
            {
                AutoCompleteManager manager = new AutoCompleteManager(CoreClassFactory.CreateServiceManager());
                // Underscores and brackets in the fragment are matched as typed, and the fragment
                // is returned unchanged.
                Assert.Equal("inte_(", manager.straightprocess("inte_(", "", "", ""));
            }
            finally
            {
                TestSession.LogOut();
            }
        }

        [Fact]
        public void ThePhraseListKeepsItsSelectionWhenResized()
        {
            UiThread.Run(() =>
            {
                using (WordWrappingListBox phrases = new WordWrappingListBox())
                {
                    phrases.Items.AddRange(new object[] { "first", "second" });
                    ((ListBox)phrases.Controls[0]).SelectedIndex = 1;
                    phrases.Width += 40;
                    Assert.Equal(1, phrases.SelectedIndex);
                }
            });
        }

        [Fact]
        public void NeitherAdvisoryShowsWhenTheSessionHasThemOff()
        {
            Func<bool> shown = () => Advisory<AutoCompleteAdvisoryForm>() != null || Advisory<TermProofAdvisoryForm>() != null;
            // With the flags off, no advisory shows and Ctrl+1 leaves the text as typed.
            Assert.Equal("inte", Typed("inte", shown, 'N'));
            Assert.Equal("recieve ", Typed("recieve ", shown, 'N'));
        }

        /// <summary>
        /// Types the text in the editor window with the session's autocomplete and term-proof flags set, waits for
        /// the advisory (which must show only when they are on), presses the first selector key (Ctrl+1 in
        /// Command.xml) and returns the editor's text.
        /// </summary>
        static string Typed(string text, Func<bool> advisoryShown, char flags = 'Y')
        {
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            // Loading the shipped map makes Ctrl+1 the first selector key.
            CoreClassFactory.CreateCommandMapEmpty().LoadCommands("Command.xml");
            SessionData session = TestSession.LogIn().SessionInfo.SessionData;
            // Set before the IntellisenseManager is made, so it sees the flags when typing starts.
            session.autocomplete = session.termproof = flags;
            try
            {
                return UiThread.Run(() =>
                {
                    using (new IntellisenseManager())
                    {
                        TextBox editor = HookFactory.Editor.Editor;
                        editor.Text = "";
                        // Types into the window titled exactly "Editor", waiting 60 ms between
                        // keys.
                        UiThread.Xdotool("search --name ^Editor$ windowfocus --sync type --delay 60 \"" + text + "\"");
                        // Waits up to 5 s for an advisory that should appear. When none should
                        // appear, it waits 1.5 s, because passing then means timing out.
                        Assert.Equal(flags == 'Y', UiThread.PumpUntil(advisoryShown, flags == 'Y' ? 5000 : 1500));
                        UiThread.Xdotool("key ctrl+1");
                        // With nothing to write, this times out after 2 s and the unchanged text
                        // is returned.
                        UiThread.PumpUntil(() => editor.Text != text, 2000);
                        return editor.Text;
                    }
                });
            }
            finally
            {
                TestSession.LogOut();
            }
        }

        static T Advisory<T>() where T : Form
        {
            // Returns null when no form of that type is visible.
            return Application.OpenForms.OfType<T>().FirstOrDefault(form => form.Visible);
        }
    }
}
