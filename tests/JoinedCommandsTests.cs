using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using VelveFen.Cipher.Commands;
using VelveFen.Cipher.Core;
using VelveFen.Cipher.Core.Forms;
using VelveFen.Cipher.Core.Services;
using Xunit;
using static VelveFen.Tests.CommandsTests;

namespace VelveFen.Tests
{
    /// <summary>
    /// The commands and the service call joined to their forms, run on the UI thread in a session of the stand-in:
    /// a timer fills each dialog and presses OK or Cancel.
    /// </summary>
    public class JoinedCommandsTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test logs in its own session and
        /// ends it in Dispose.
        /// </summary>
        readonly EltarioServiceProvider provider = TestSession.LogIn();

        public void Dispose()
        {
            TestSession.LogOut();
        }

        T Service<T>() where T : class => provider.GetService(typeof(T)) as T;

        /// <summary>Runs the work on the UI thread while a timer answers the modal dialogs it opens, one step each.</summary>
        static T Answering<T>(Func<T> work, params Action<Form>[] steps)
        {
            return UiThread.Run(() =>
            {
                Queue<Action<Form>> queue = new Queue<Action<Form>>(steps);
                List<Form> answered = new List<Form>();
                Exception error = null;
                using (Timer timer = new Timer { Interval = 50 })
                {
                    timer.Tick += delegate
                    {
                        // The newest visible modal form not yet answered is taken, so a dialog
                        // still closing after its step is never answered twice.
                        Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible && !answered.Contains(f));
                        // A tick with no new dialog or with no step left does nothing.
                        if (form != null && queue.Count > 0)
                        {
                            answered.Add(form);
                            // A failing step closes its dialog so the modal call in work returns;
                            // the error is rethrown after work on this thread.
                            try { queue.Dequeue()(form); }
                            catch (Exception e) { error = e; form.Close(); }
                        }
                    };
                    timer.Start();
                    // work runs the modal loop itself, so the timer ticks inside it on this same
                    // thread.
                    T result = work();
                    if (error != null)
                        throw error;
                    // Every step must have been used, so a dialog that never opened fails the
                    // test.
                    Assert.Empty(queue);
                    return result;
                }
            });
        }

        static void Ok(Form form) => form.AcceptButton.PerformClick();
        static void Cancel(Form form) => form.CancelButton.PerformClick();

        [Fact]
        public void InternationalizeWritesTheRecordOnOkAndFindsItNextTime()
        {
            InternationalizeCommand command = new InternationalizeCommand();
            string prefix = null;
            // The prefix is read before it is overwritten, so the next run can see what the form
            // was loaded with.
            Action<Form> fill = f => { prefix = Find<TextBox>(f, "txtPrefix").Text; Find<TextBox>(f, "txtPrefix").Text = "[["; Find<TextBox>(f, "txtPostfix").Text = "]]"; };
            Assert.Equal("", Answering(() => command.Execute("the river"), f => { fill(f); Cancel(f); }));
            // An empty starting prefix shows the cancelled run stored nothing.
            Assert.Equal("[[the river]]", Answering(() => command.Execute("the river"), f => { fill(f); Assert.Equal("", prefix); Ok(f); }));
            // The OK'd record is found on the next run and loaded into the form.
            Assert.Equal("", Answering(() => command.Execute("the river"), f => { Assert.Equal("[[", Find<TextBox>(f, "txtPrefix").Text); Cancel(f); }));
        }

        [Fact]
        public void ConfigureSettingsSendsTheFormsOptionsToTheServerOnOkOnly()
        {
            ISessionService session = Service<ISessionService>();
            Action<Form> fill = f =>
            {
                Assert.True(Find<CheckBox>(f, "chkAutoComplete").Checked);
                Find<CheckBox>(f, "chkAutoComplete").Checked = false;
                Find<NumericUpDown>(f, "numThreshold").Value = 7;
                ComboBox target = Find<ComboBox>(f, "cboTargetLanguage");
                target.SelectedItem = target.Items.Cast<LanguageInfo>().Single(l => l.Name == "German");
            };
            Answering(() => new ConfigureSettingsCommand().Execute(), f => { fill(f); Cancel(f); });
            // After Cancel the server still holds the login values: true, 3 and "maison" for
            // "house".
            Assert.Equal(new object[] { true, 3, "maison" }, new object[] { session.AutoComplete, session.Threshold, Target(session, "house") });
            Answering(() => new ConfigureSettingsCommand().Execute(), f => { fill(f); Ok(f); });
            Assert.Equal(new object[] { false, 7, "Haus" }, new object[] { session.AutoComplete, session.Threshold, Target(session, "house") });
        }

        /// <summary>The target of a pair, as the server gives the session's pairs.</summary>
        static string Target(ISessionService session, string source) => session.TranslationPairs.Pairs.Single(p => p.Source == source).Target;

        [Fact]
        public void ImportTranslationsPutsTheEditedPairOnOkOnly()
        {
            ISessionService session = Service<ISessionService>();
            string old = Target(session, "river bank");
            Action<Form> fill = f =>
            {
                Find<ListView>(f, "lvPairs").Items.Cast<ListViewItem>().Single(i => i.Text == "river bank").Selected = true;
                Find<TextBox>(f, "txtTarget").Text = old + "x";
            };
            Answering(() => new ImportTranslationsCommand().Execute(), f => { fill(f); Cancel(f); });
            Assert.Equal(old, Target(session, "river bank"));
            Answering(() => new ImportTranslationsCommand().Execute(), f => { fill(f); Ok(f); });
            Assert.Equal(old + "x", Target(session, "river bank"));
        }

        [Fact]
        public void ShowMeaningShowsTheMeaningOfTheSelectionAndLeavesIt()
        {
            IEltarioTextService text = Service<IEltarioTextService>();
            string eltario = text.PredictEltarioText("the house");
            Assert.Equal("the house", text.UndoEltarioText(eltario));
            string shown = null;
            // The command itself returns an empty string, so the meaning is read from the dialog's
            // text box.
            Assert.Equal("", Answering(() => new ShowMeaningCommand().Execute(eltario), f => { shown = f.Controls.Find("textBoxMeaning", true).Single().Text; Cancel(f); }));
            Assert.Equal(text.GetMeaningForEltarioText(eltario), shown);
            Assert.NotEmpty(shown);
        }

        [Fact]
        public void EditSensesGivesTheChosenSensesEltarioTextOnOkAndTheWordOnCancel()
        {
            IUIControllerService ui = Service<IUIControllerService>();
            IEltarioTextService text = Service<IEltarioTextService>();
            MeaningInfo chosen = null;
            // Its Meaning is what the returned Eltario text must decode to after OK.
            Action<Form> pick = f => { ListBox meanings = Find<ListBox>(f, "lstMeanings"); meanings.SelectedIndex = meanings.Items.Count - 1; chosen = (MeaningInfo)meanings.SelectedItem; };
            // Cancel gives back the word unchanged.
            Assert.Equal("bank", Answering(() => ui.EditSensesWithModalUI("bank", new EditSensesForm()), f => { pick(f); Cancel(f); }));
            string eltario = Answering(() => ui.EditSensesWithModalUI("bank", new EditSensesForm()), f => { pick(f); Ok(f); });
            Assert.Equal(chosen.Meaning, text.GetMeaningForEltarioText(eltario));
        }
    }
}
