using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using VelveFen.Cipher.Commands;
using VelveFen.Cipher.Core;
using VelveFen.Cipher.Core.Controls;
using VelveFen.Cipher.Core.Diagnostics;
using VelveFen.Cipher.Core.Forms;
using VelveFen.Cipher.Core.Resources;
using VelveFen.Cipher.Core.Services;
using Xunit;

namespace VelveFen.Tests
{
    /// <summary>The 002 commands and the forms behind the AbstractForms interfaces, in sessions of the stand-in.</summary>
    public class CommandsTests
    {
        [Fact]
        public void PhraseCommandsAppendTheirEntriesToTheDataFile()
        {
            // The commands add "data\\" to the base directory as it is, which here has no closing separator.
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            // File.Delete does not throw when the file is absent, so only this run's entries are
            // read back.
            string file = Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "data").FullName + "/new_entries.csv";
            File.Delete(file);

            // The surrounding spaces are trimmed. Each entry is recorded under several leading
            // parts of the phrase; for example, "program" is recorded under "pro", "prog" and
            // "progr".
            Assert.Null(new BanPhraseCommand().Execute(" river bank "));
            Assert.Null(new ElevatePhraseCommand().Execute("program"));
            Assert.Null(new ElevatePhraseCommand().Execute("house"));
            Assert.Null(new AutoDeleteSenseCommand().Execute("program"));
            // An empty selection returns "" instead of null.
            Assert.Equal("", new BanPhraseCommand().Execute(""));
            // a word too short for its keys is not recorded, and is no failure
            string failure = null;
            // Runs on the UI thread with an Answer, so a message form opened by the command is
            // recorded instead of blocking the test.
            AdminTests.Run(() =>
            {
                AdminTests.Answer<Form>(f => failure = f.Text);
                Assert.Null(new BanPhraseCommand().Execute("bank"));
            });
            Assert.Null(failure);
            Assert.Equal(new[]
            {
                "r!river b!river bank!-2", "r!river ba!river bank!-2",
                "e!pro!program!-2", "e!prog!program!-2", "e!progr!program!-2",
                "-!pro!program!-1", "-!prog!program!-1", "-!progr!program!-1",
            }, File.ReadAllLines(file));
        }

        [Fact]
        public void TextCommandsReturnWhatTheServerMadeOfTheSelectionAndNeedASession()
        {
            TestSession.LogIn();
            try
            {
                Assert.Equal("ｔｈｅ\u3000ｈｏｕｓｅ", new PredictEltarioCommand().Execute("the house"));
                Assert.Equal("", new PredictEltarioCommand().Execute("zebra"));
                Assert.Equal("ｒｉｖｅｒ\u3000ｂａｎｋ", new ConvertToBaseCommand().Execute("river bank"));
                Assert.Equal("the river", new AutoRecognizeCommand().Execute("ｔｈｅ\u3000ｒｉｖｅｒ"));
                Assert.Equal("ｔｈｅ\u3000ｋｅｙ", new AutoTranslateCommand().Execute("the key"));
                Assert.True(new AutoSynchronizeCommand().Execute());
                // An empty selection throws for a prediction but gives "" for a sense command.
                Assert.Throws<Exception>(() => new PredictEltarioCommand().Execute(""));
                Assert.Equal("", new HighConfidenceSenseCommand().Execute(""));
            }
            finally
            {
                TestSession.LogOut();
            }
            // Once logged out, commands throw LoginException.
            Assert.Throws<LoginException>(() => new PredictEltarioCommand().Execute("house"));
        }

        [Fact]
        public void SenseConfidenceCommandsMarkTheSelectionsMeanings()
        {
            IEltarioTextService text = TestSession.LogIn().GetService(typeof(IEltarioTextService)) as IEltarioTextService;
            try
            {
                // With no confidence, "key" stays as typed. With high confidence, it converts.
                new NoConfidenceUserSenseCommand().Execute("key");
                Assert.Equal("key", text.PredictEltarioText("key"));
                new HighConfidenceUserSenseCommand().Execute("key");
                Assert.Equal("ｋｅｙ", text.PredictEltarioText("key"));
            }
            finally
            {
                TestSession.LogOut();
            }
        }

        /// <summary>On the UI thread: makes the form and passes it to the call, which shows it; the answer runs once it is shown.</summary>
        static T Answered<F, T>(Func<F> make, Func<F, T> call, Action<F> answer) where F : Form
        {
            // The call shows the form modally, so Shown runs the answer inside the form's loop. An
            // error closes the form so the call returns, and it is then rethrown with its stack
            // kept.
            return UiThread.Run(() =>
            {
                Exception error = null;
                using (F form = make())
                {
                    form.Shown += delegate
                    {
                        try { answer(form); }
                        catch (Exception e) { error = e; form.Close(); }
                    };
                    T result = call(form);
                    if (error != null)
                        ExceptionDispatchInfo.Capture(error).Throw();
                    return result;
                }
            });
        }

        /// <summary>
        /// Searches nested controls. Single throws unless exactly one control has that name.
        /// </summary>
        internal static T Find<T>(Form form, string name) where T : Control => (T)form.Controls.Find(name, true).Single();

        /// <summary>
        /// Keeps the last message instead of showing it, so the test can assert on it.
        /// </summary>
        class Messages : IMessageService
        {
            public string Last;
            public void ShowWarning(string message) { Last = message; }
            public void ShowMessage(string message) { Last = message; }
        }

        [Fact]
        public void ListTipsOfARemovedListAreNoLongerActive()
        {
            UiThread.Run(() =>
            {
                using (Form form = new Form())
                {
                    TrackingToolTipWindow tips = new TrackingToolTipWindow(form.Handle);
                    tips.AddTrackRectangle(form.Handle, form.ClientRectangle);
                    tips.Activate(form.Handle, "the river bank", Point.Empty);
                    tips.RemoveTrackRectangle(form.Handle);
                    Assert.False(tips.IsActive(form.Handle));
                }
            });
        }

        [Fact]
        public void LoginWizardOpensASessionOrShowsWhyNot()
        {
            EltarioServiceFactory factory = CoreClassFactory.CreateServiceManager().ServiceFactory;
            Messages messages = new Messages();
            // Without a password, Accept keeps the wizard open. Cancel then yields no provider,
            // and the login failure message is the one reported.
            Assert.Null(Answered(() => new EltarioLoginWizard { MessageService = messages }, factory.ConnectWithModalWizard, f =>
            {
                Find<TextBox>(f, "txtLogin").Text = "ann";
                f.AcceptButton.PerformClick();
                Assert.True(f.Visible);
                f.CancelButton.PerformClick();
            }));
            Assert.Equal(EltarioExceptions.LoginFailureErrorCode(-3).Message, messages.Last);

            EltarioServiceProvider provider = Answered(() => new EltarioLoginWizard(), factory.ConnectWithModalWizard, f =>
            {
                Find<TextBox>(f, "txtLogin").Text = "ann";
                Find<TextBox>(f, "txtPassword").Text = "pw";
                f.AcceptButton.PerformClick();
            });
            using (provider)
            {
                Assert.Equal("ann", provider.SessionInfo.UserName);
                Assert.True(provider.SessionInfo.SessionID > 0);
                // The commands are loaded from the wizard's assembly.
                Assert.Same(typeof(EltarioLoginWizard).Assembly, provider.CommandAssembly);
            }
        }

        [Fact]
        public void MaskTemplateAndLeverageFormsGiveTheUsersChoiceOnOk()
        {
            EltarioServiceProvider provider = TestSession.LogIn();
            IUIControllerService ui = provider.GetService(typeof(IUIControllerService)) as IUIControllerService;
            try
            {
                // The text from the mask character onward stays as typed, while the rest converts.
                Assert.Equal("ｔｈｅ house", Answered(() => new MaskForm(), f => ui.PredictEltarioWithModalMaskUI("the house", f), f =>
                {
                    Find<TextBox>(f, "txtMask").Text = "the " + EltarioCharacters.MaskChar;
                    f.AcceptButton.PerformClick();
                }));
                Assert.Null(Answered(() => new MaskForm(), f => ui.PredictEltarioWithModalMaskUI("the house", f), f => f.CancelButton.PerformClick()));

                IInternationalizationService i18n = provider.GetService(typeof(IInternationalizationService)) as IInternationalizationService;
                // A unique word, so templates from earlier runs cannot match, and index 0 is the
                // template made here.
                string word = "greeting " + Guid.NewGuid().ToString("N");
                InternationalizationTemplateInfo template = i18n.CreateTemplate(word, "Greeting", null);
                Assert.True(i18n.UpdateTemplate(template));
                SelectTemplateResult picked = Answered(() => new I18NTemplateForm(), f => ui.SelectInternationalizationTemplateWithModalUI(word, f), f =>
                {
                    Find<ListBox>(f, "lstTemplates").SelectedIndex = 0;
                    f.AcceptButton.PerformClick();
                });
                Assert.Equal(template.ID, picked.SelectedTemplate.ID);

                ISessionService session = provider.GetService(typeof(ISessionService)) as ISessionService;
                // The language with ID 2 is French, so the leverage form's Cancel button reads
                // "Annuler".
                session.UILanguage = (provider.GetService(typeof(IReferenceListService)) as IReferenceListService).GetUILanguages().Single(l => l.ID == 2);
                session.UpdateSession(false);
                // the server's pairs may have been edited by another test: compare with the target offered
                string chosen = null;
                string leveraged = Answered(() => new LeveragedPhrasesForm(), f => ui.PredictEltarioWithModalLeveragePhraseUI("the river bank", f), f =>
                {
                    ListBox targets = Find<ListBox>(f, "lstLeveragablePhrases");
                    // The last target is picked, and its text is kept for the comparison.
                    targets.SelectedIndex = targets.Items.Count - 1;
                    chosen = targets.Text;
                    Assert.Equal("Annuler", Find<Button>(f, "btnCancel").Text);
                    f.AcceptButton.PerformClick();
                });
                Assert.Equal("the " + chosen, leveraged);
            }
            finally
            {
                TestSession.LogOut();
            }
        }
    }
}
