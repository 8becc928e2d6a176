using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using VelveFen.Cipher.Commands.Forms;
using VelveFen.Cipher.Core;
using VelveFen.Cipher.Core.Forms;
using VelveFen.Cipher.Core.Services;
using Xunit;

namespace VelveFen.Tests
{
    /// <summary>
    /// The administration screens in a session of the stand-in, on the UI thread: their context-menu actions and buttons
    /// are clicked as a user would, and a timer fills the dialogs they open and presses OK.
    /// </summary>
    public class AdminTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so every test logs in its own session and
        /// Dispose logs it out.
        /// </summary>
        readonly EltarioServiceProvider provider = TestSession.LogIn();
        /// <summary>
        /// Static because Answer and Run are also used from other test classes. Run disposes them
        /// all when it ends, so an Answer that never matched cannot fire during a later Run.
        /// </summary>
        static readonly List<Timer> answers = new List<Timer>();
        /// <summary>
        /// An exception thrown in a fill is kept here and rethrown by Run on the calling thread,
        /// after the UI work has ended.
        /// </summary>
        static Exception failure;

        public void Dispose()
        {
            TestSession.LogOut();
        }

        internal static void Run(Action work)
        {
            // This is reset first so that a failure from an earlier Run is not reported again.
            failure = null;
            UiThread.Run(() =>
            {
                try { work(); }
                finally { answers.ForEach(t => t.Dispose()); answers.Clear(); }
            });
            if (failure != null)
                throw failure;
        }

        /// <summary>Fills the next modal T once it shows, then presses OK (or whatever the fill set).</summary>
        internal static void Answer<T>(Action<T> fill) where T : Form
        {
            // A modal dialog runs its own message loop, which keeps a WinForms timer ticking while
            // the call that opened the dialog is blocked. So Answer must be called before the
            // action that opens the dialog.
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                // Modal && Visible keeps forms opened with Show from matching, including the form
                // under test, which any Answer<Form> would otherwise catch. LastOrDefault picks
                // the most recently opened dialog.
                T form = Application.OpenForms.OfType<T>().LastOrDefault(f => f.Modal && f.Visible);
                if (form == null)
                    return;
                // Stopped before the fill so it runs once, because a fill that opens a nested
                // dialog keeps the loop ticking.
                timer.Stop();
                // The exception is caught rather than thrown so the dialog still gets closed and
                // the blocked call can return.
                try { fill(form); }
                catch (Exception e) { failure = e; }
                // A fill that closed the form or chose a result, such as Cancel, keeps it.
                // Otherwise OK is set, which closes a modal form.
                if (form.Visible && form.DialogResult == DialogResult.None)
                    form.DialogResult = DialogResult.OK;
            };
            answers.Add(timer);
            timer.Start();
        }

        static T Find<T>(Control c, Func<T, bool> match = null) where T : Control
        {
            // Depth-first search that checks the control itself before its children. Returns null
            // when nothing matches.
            return c is T t && (match == null || match(t)) ? t : c.Controls.Cast<Control>().Select(x => Find(x, match)).FirstOrDefault(x => x != null);
        }

        static ListViewItem Row(Control c, string text)
        {
            // Matches on the first column's text. Returns null when no row has it, so a row that
            // is gone can be asserted with NotNull.
            return Find<ListView>(c).Items.Cast<ListViewItem>().FirstOrDefault(i => i.Text == text);
        }

        static string[] Rows(Control c)
        {
            return Find<ListView>(c).Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
        }

        /// <summary>Selects the row, if one is named, opens the list's context menu and clicks the item it enabled.</summary>
        static void Menu(Control c, string item, string row = null)
        {
            ListView list = Find<ListView>(c);
            if (row != null)
                Row(c, row).Selected = true;
            // OnPopup is raised so the menu's handlers set each item's state for the current
            // selection, as a right-click would.
            Raise(list.ContextMenu, "OnPopup");
            MenuItem menuItem = list.ContextMenu.MenuItems.Cast<MenuItem>().First(m => m.Text == item);
            // The item text is passed as the message so that a failing assert names the item.
            Assert.True(menuItem.Enabled && menuItem.Visible, item);
            menuItem.PerformClick();
        }

        /// <summary>As opening a menu or double-clicking an item does.</summary>
        static void Raise(object target, string method)
        {
            // The On* methods are protected, so they are reached through reflection and given
            // EventArgs.Empty.
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, new object[] { EventArgs.Empty });
        }

        static void Click(Control c, string text)
        {
            // Matches either the caption or the control name, so buttons like "buGenAdmin" and
            // "New..." can both be pressed.
            Button button = Find<Button>(c, b => b.Text == text || b.Name == text);
            Assert.True(button.Enabled, text);
            button.PerformClick();
        }

        [Fact]
        public void OrganizationModifiedAndAUserInvited()
        {
            Run(() =>
            {
                using (OrgListForm orgs = new OrgListForm())
                {
                    orgs.Show();
                    string location = null;
                    // The fill first reads the location the dialog opened with, then renames the
                    // organization.
                    Answer<AddOrgForm>(f => { location = f.OrgLocation; f.OrgName = "Fenland Translations Ltd"; });
                    Menu(orgs, "Modify Item", "Fenland Translations");
                    Assert.Equal("Ely", location);
                    Assert.NotNull(Row(orgs, "Fenland Translations Ltd"));
                }
                using (AssociationForm invite = new AssociationForm(new UserAssociationControl(2), "Invite User"))
                {
                    invite.Show();
                    Answer<AddUserForm>(f => { f.Login = "joan"; f.Email = "joan@fen.test"; Find<CheckedListBox>(f).SetItemChecked(0, true); });
                    Click(invite, "New...");
                    Assert.Equal("joan", Find<ListBox>(invite).SelectedItem.ToString());
                }
            });
        }

        [Fact]
        public void DomainOfAProductRenamedKeyedAndItsUsersListed()
        {
            Run(() =>
            {
                using (ProductDomainForm domains = new ProductDomainForm(1, 1))
                {
                    domains.Show();
                    Answer<EditDomainForm>(f => f.DomainName = "Computing and IT");
                    Menu(domains, "Modify Item", "Computing");
                    Assert.Equal(new[] { "General", "Computing and IT" }, Rows(domains));

                    string key = null, reread = null, users = null;
                    // The key is read from the only 36-character text box once "New" has filled
                    // it.
                    Answer<ManageDomainKeyForm>(f => { Click(f, "New"); key = Find<TextBox>(f, t => t.Text.Length == 36).Text; });
                    Menu(domains, "Key Manager", "Computing and IT");
                    // With ?. no key box gives null, so the comparison fails instead of throwing.
                    Answer<ManageDomainKeyForm>(f => reread = Find<TextBox>(f, t => t.Text.Length == 36)?.Text);
                    Menu(domains, "Key Manager", "Computing and IT");
                    Assert.Equal(key, reread);
                    Answer<DomainUserListForm>(f => users = string.Join(",", Rows(f)));
                    Menu(domains, "Access Manager", "Computing and IT");
                    Assert.Contains("tester", users.Split(','));
                }
                using (ProductUserListForm users = new ProductUserListForm { OrgId = 1, ProductId = 1 })
                {
                    users.Show();
                    Assert.Contains("tester", Rows(users));
                }
            });
        }

        [Fact]
        public void ProductKeysRegeneratedAreReadBackOnlyWhenClosedWithClose()
        {
            Run(() =>
            {
                Func<ManageProductKeyForm> open = () =>
                {
                    // A fresh form each time, so the keys shown are read back from the service and
                    // not from an earlier form.
                    ManageProductKeyForm f = new ManageProductKeyForm(provider.SessionInfo.WebService) { ProductId = 1, SessionId = provider.SessionInfo.SessionID };
                    f.Show();
                    return f;
                };
                string admin, ro;
                using (ManageProductKeyForm keys = open())
                {
                    Click(keys, "buGenAdmin");
                    Click(keys, "buGenRO");
                    admin = keys.AdminKey;
                    ro = keys.ROKey;
                    // Only closing through btnClose stores the regenerated keys.
                    Click(keys, "btnClose");
                }
                using (ManageProductKeyForm keys = open())
                {
                    // The RW key was never generated, so it reads back empty.
                    Assert.Equal(new[] { admin, "", ro }, new[] { keys.AdminKey, keys.RWKey, keys.ROKey });
                    // This regeneration is followed by Dispose instead of btnClose, so the third
                    // form must still show the first admin key.
                    Click(keys, "buGenAdmin");
                }
                using (ManageProductKeyForm keys = open())
                    Assert.Equal(admin, keys.AdminKey);
            });
        }

        [Fact]
        public void KeywordsOfTheSessionGoToTheStopListOrToADomainOrGetASense()
        {
            IEltarioTextService text = (IEltarioTextService)provider.GetService(typeof(IEltarioTextService));
            // Predicting this text first puts its words among the session's keywords that the form
            // lists.
            text.PredictEltarioText("zorblat quibblet house");
            Run(() =>
            {
                using (KeywordManageForm form = new KeywordManageForm(provider.SessionInfo.WebService, CoreClassFactory.CreateServiceManager()))
                {
                    form.Show();
                    ListView keywords = Find<ListView>(form, l => l.Name == "lvKeywords");
                    // Matches on the third column. Returns null once the keyword has left the
                    // list.
                    Func<string, ListViewItem> keyword = w => keywords.Items.Cast<ListViewItem>().FirstOrDefault(i => i.SubItems[2].Text == w);
                    Assert.False(Find<Button>(form, b => b.Name == "btnAddwMeaning").Enabled);
                    keyword("zorblat").Selected = true;
                    Click(form, "Stop Capture");
                    keyword("quibblet").Selected = true;
                    // A target domain must also be selected before the keyword can be added with a
                    // meaning.
                    Find<ListView>(form, l => l.Name == "lvTargetDomains").Items[0].Selected = true;
                    Click(form, "btnAddwMeaning");
                    Assert.Null(keyword("zorblat"));
                    Assert.Null(keyword("quibblet"));

                    keyword("house").Selected = true;
                    // Cancelling the senses dialog must leave the sense column (SubItems[3])
                    // empty.
                    Answer<EditSensesForm>(f => f.DialogResult = DialogResult.Cancel);
                    Raise(keywords, "OnItemActivate");
                    Assert.Equal("", keyword("house").SubItems[3].Text);
                    string meaning = null;
                    Answer<EditSensesForm>(f =>
                    {
                        ListBox meanings = Find<ListBox>(f, l => l.Name == "lstMeanings");
                        meanings.SelectedIndex = meanings.Items.Count - 1;
                        meaning = ((MeaningInfo)meanings.SelectedItem).Meaning;
                    });
                    Raise(keywords, "OnItemActivate");
                    // The sense column holds Eltario text that the text service maps back to the
                    // meaning that was picked.
                    Assert.Equal(meaning, text.GetMeaningForEltarioText(keyword("house").SubItems[3].Text));
                }
            });
        }

        [Fact]
        public void PasswordIsResetThroughTheFormOnlyWhenTheConfirmationMatches()
        {
            CoreClassFactory.CreateServiceManager().UserName = provider.SessionInfo.UserName;
            Run(() =>
            {
                Func<string, DialogResult> reset = confirm =>
                {
                    using (ResetPassword form = new ResetPassword("", ""))
                    {
                        form.Show();
                        Find<TextBox>(form, t => t.Name == "textBoxOldPassword").Text = "secret";
                        Find<TextBox>(form, t => t.Name == "textBoxNewPassword").Text = "marsh-1";
                        Find<TextBox>(form, t => t.Name == "textBoxConfirm").Text = confirm;
                        Click(form, "OK");
                        return form.DialogResult;
                    }
                };
                string message = null;
                // This one Answer is used up by the mismatch message. If the matching reset opened
                // a dialog, nothing would close it and the test would block.
                Answer<Form>(f => message = f.Text);
                // A mismatch keeps the form open, with no result.
                Assert.Equal(DialogResult.None, reset("marsh-2"));
                Assert.Equal("Password Mismatch", message);
                Assert.Equal(DialogResult.OK, reset("marsh-1"));
            });
        }

        [Fact]
        public void AdministrationMenuOpensEachScreenForTheSessionsOrganizationAndProduct()
        {
            Run(() =>
            {
                MenuItem menu = new AdministrationMenu();
                List<string> opened = new List<string>();
                // The second item is clicked again at the end, to show that the product added
                // through AddProductForm now appears.
                foreach (MenuItem item in menu.MenuItems.Cast<MenuItem>().Concat(new[] { menu.MenuItems[1] }).ToArray())
                {
                    // The switch records what each screen opened with. The AddProductForm case
                    // names the product and records that name in one step.
                    Answer<Form>(f => opened.Add(f switch
                    {
                        ProductDomainForm p => $"{p.CurrentProdId}/{p.OrgId}: " + string.Join(",", Find<ComboBox>(p).Items.Cast<object>()),
                        ProductUserListForm u => $"{u.ProductId}/{u.OrgId}",
                        ManageProductKeyForm k => $"{k.ProductId} {k.OurProductName}",
                        AddProductForm a => a.ProdName = "Fen Atlas",
                        _ => f.GetType().Name
                    }));
                    item.PerformClick();
                }
                // The order follows the menu's items, and then the repeated second item.
                Assert.Equal(new[] { "OrgListForm", "1/1: VelveFen Cipher,VelveFen Reader", "1/1", "1 VelveFen Cipher", "Fen Atlas", "KeywordManageForm",
                    "AssociationForm", "ResetPassword", "1/1: VelveFen Cipher,VelveFen Reader,Fen Atlas" }, opened);
            });
        }
    }
}
