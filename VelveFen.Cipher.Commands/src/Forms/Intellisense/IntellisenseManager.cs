using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using VelveFen.Cipher.Core;
using VelveFen.Cipher.Core.Commands;
using VelveFen.Cipher.Core.Intellisense;
using VelveFen.Cipher.Core.Services;
using VelveFen.Cipher.Core.Win32;
using VelveFen.ManagedHooks;

namespace VelveFen.Cipher.Commands.Forms.Intellisense {
	/// <summary>
	/// Joins typing to the autocomplete and term-proof managers: it follows the keys typed in the window the
	/// user works in, asks the managers as a word grows or ends, shows their advisories and writes a pick back.
	/// </summary>
	public class IntellisenseManager : IIntellisenseManager, IDisposable {
		private ICommandMap map = CoreClassFactory.CreateCommandMapEmpty();
		private AutoCompleteManager autoComplete;
		private TermProofManager termProof;
		private AutoCompleteAdvisoryForm autoCompleteForm;
		private TermProofAdvisoryForm termProofForm;
		private IKeyboardHookExt hook;
		private bool enabled = true;
		private bool sending;
		private IntPtr ownWindow;
		private IntPtr target;
		private string fragment = "";
		private string lastWord = "";
		private string lastLastWord = "";
		private string sentence = "";
		private string proofTerm = "";
		private string mode = "";

		public IntellisenseManager() {
			autoComplete = new AutoCompleteManager(CoreClassFactory.CreateServiceManager());
			termProof = new TermProofManager(CoreClassFactory.CreateServiceManager());
			autoComplete.AutoCompleteShow += autoComplete_AutoCompleteShow;
			termProof.TermProofShow += termProof_TermProofShow;
			autoCompleteForm = new AutoCompleteAdvisoryForm(this);
			autoCompleteForm.AutoCompleteSelected += autoCompleteForm_AutoCompleteSelected;
			// The managers raise their events on any thread; this form's handle brings them to this one.
			IntPtr handle = autoCompleteForm.Handle;
			termProofForm = newTermProofForm();
			start();
		}

		public bool Enabled {
			get { return enabled; }
			set { enabled = value; }
		}

		public void start() {
			hook = HookFactory.CreateKeyboardHookExt();
			hook.KeyDown += hook_KeyDown;
		}

		public void stop() {
			using (hook) {
				hook = null;
			}
			CloseWindows();
		}

		public event EventHandler AutoCompleteShow {
			add { autoComplete.AutoCompleteShow += value; }
			remove { autoComplete.AutoCompleteShow -= value; }
		}

		public event EventHandler TermProofShow {
			add { termProof.TermProofShow += value; }
			remove { termProof.TermProofShow -= value; }
		}

		public event CancelEventHandler AdvisoryNavigate;
		public event CancelEventHandler ProofNavigate;
		public event CancelEventHandler NavigateNextPOS;
		public event CancelEventHandler NavigatePreviousPOS;

		/// <summary>
		/// Writes the candidate with the given text over the typed fragment (and the word before it when the
		/// candidate begins with both).
		/// </summary>
		public void doAutoComplete(String resultIndex) {
			AutoCompleteResult result = autoComplete.getResult(resultIndex);
			if (result == null)
				return;
			int back = fragment.Length;
			if (result.ToText.StartsWith(lastWord + fragment))
				back += lastWord.Length;
			replaceTyped(back, result.ToText);
			sentence = sentence.Remove(sentence.Length - back) + result.ToText;
			fragment = result.ToText.Substring(result.ToText.LastIndexOf(' ') + 1);
			autoComplete.clear();
		}

		/// <summary>
		/// Writes the suggestion over the proofed word, keeping the character that ended it.
		/// </summary>
		public void doTermProof(Int32 resultIndex) {
			TermProofResult result = termProof.getResult(resultIndex);
			replaceTyped(proofTerm.Length, result.ToText + proofTerm.Substring(proofTerm.Length - 1));
			termProof.clear();
		}

		/// <summary>
		/// Holds the manager's lock, which its reply handler also takes, while its results are read.
		/// </summary>
		public void waitForAutoComplete() {
			Monitor.Enter(autoComplete);
		}

		public void waitForTermProof() {
			Monitor.Enter(termProof);
		}

		public void releaseAutoComplete() {
			Monitor.Exit(autoComplete);
		}

		public void releaseTermProof() {
			Monitor.Exit(termProof);
		}

		/// <summary>
		/// Sentence proofing has no manager, so there is nothing to hold.
		/// </summary>
		public void waitForSentenceProof() {
		}

		public void releaseSentenceProof() {
		}

		/// <summary>
		/// Forgets what was typed and empties both managers, which hides the advisories.
		/// </summary>
		public void Initialize() {
			fragment = lastWord = lastLastWord = sentence = "";
			autoComplete.clear();
			termProof.clear();
		}

		public AutoCompleteResultSet AutoCompleteResults {
			get { return autoComplete.Results; }
		}

		public TermProofResultSet TermProofResults {
			get { return termProof.Results; }
		}

		public bool PseudoFlag {
			get { return autoComplete.ReturnPseudo; }
		}

		/// <summary>
		/// Keys typed while this window is in front are not followed.
		/// </summary>
		public void SetOwnWindow(IntPtr hwnd) {
			ownWindow = hwnd;
		}

		/// <summary>
		/// The term-proof advisory filters its own lists; the manager keeps nothing of the filter.
		/// </summary>
		public void SetPhraseFilterText(String value) {
		}

		public void updateDB() {
			autoComplete.updateDataBase();
		}

		public void commitDB() {
			autoComplete.commitDataBase();
		}

		public void CloseWindows() {
			autoCompleteForm.Hide();
			termProofForm.Hide();
		}

		/// <summary>
		/// Nothing raises the navigation events, so no navigation is pending.
		/// </summary>
		public Int32 PendingNavigationIndex {
			get { return -1; }
		}

		public String[] AllowedApplications {
			get { return map.ApplicationList; }
			set { map.ApplicationList = value; }
		}

		public IndexedCommandSettings[] SelectorKeys {
			get { return map.SelectorList; }
			set { map.SelectorList = value; }
		}

		public CommandSettings[] AllKeys {
			get { return map.AllList; }
			set { map.AllList = value; }
		}

		/// <summary>
		/// The last character of each selector's key name, first selector first.
		/// </summary>
		public Char[] SelectorSymbols {
			get { return Array.ConvertAll(SelectorText, text => text[text.Length - 1]); }
		}

		public String LicenseKey {
			get { return map.LicenseKey; }
		}

		public String Mode {
			get { return mode; }
			set { mode = autoComplete.Mode = value; }
		}

		public String EquationHtml { get; set; }
		public String EquationFilter { get; set; }

		/// <summary>
		/// The key names of the selectors ("Ctrl+D1"), first selector first.
		/// </summary>
		public String[] SelectorText {
			get {
				ArrayList text = new ArrayList();
				IndexedCommandSettings key;
				while ((key = Array.Find(SelectorKeys, k => k.Index == text.Count)) != null)
					text.Add(new KeysConverter().ConvertToString(key.Key | (key.Ctrl ? Keys.Control : Keys.None)
						| (key.Alt ? Keys.Alt : Keys.None) | (key.Shift ? Keys.Shift : Keys.None)));
				return (String[])text.ToArray(typeof(String));
			}
		}

		public void TestwithExternalFileInput() {
		}

		public void Dispose() {
			stop();
			autoComplete.AutoCompleteShow -= autoComplete_AutoCompleteShow;
			termProof.TermProofShow -= termProof_TermProofShow;
			autoCompleteForm.Dispose();
			termProofForm.Dispose();
		}

		/// <summary>
		/// Follows the keys typed in the window in front: letters, digits, apostrophes and hyphens grow the
		/// word, other typed characters end it, Back takes a character off and moving the caret starts over.
		/// A selector key picks from the advisory on show and is swallowed.
		/// </summary>
		private void hook_KeyDown(object sender, KeyboardHookEventArgs e) {
			if (!enabled || sending)
				return;
			foreach (IndexedCommandSettings selector in SelectorKeys) {
				if (selector.Key == e.Key && selector.Ctrl == e.Ctrl && selector.Alt == e.Alt && selector.Shift == e.Shift
					&& (autoCompleteForm.Visible || termProofForm.Visible)) {
					e.Cancel = true;
					int row = selector.Index;
					autoCompleteForm.BeginInvoke((MethodInvoker)delegate { select(row); });
					return;
				}
			}
			IntPtr window = User32.GetForegroundWindow();
			if (e.Ctrl || e.Alt || window == ownWindow || Control.FromHandle(window) is AutoCompleteAdvisoryForm
				|| Control.FromHandle(window) is TermProofAdvisoryForm)
				return;
			target = window;
			char c = keyChar(e);
			if (e.Key == Keys.Back && fragment.Length > 0) {
				fragment = fragment.Remove(fragment.Length - 1);
				sentence = sentence.Remove(sentence.Length - 1);
				complete();
			} else if (Char.IsLetterOrDigit(c) || c == '\'' || c == '-') {
				fragment += c;
				sentence += c;
				if (termProofForm.Visible)
					termProofForm.Hide();
				complete();
			} else if (c != '\0') {
				endWord(c);
			} else if (e.Key == Keys.Back || e.Key == Keys.Escape || e.Key == Keys.Delete || (e.Key >= Keys.PageUp && e.Key <= Keys.Down)) {
				Initialize();
			}
		}

		/// <summary>
		/// The character a key types on a US keyboard, or '\0' for a key that types none.
		/// </summary>
		private static char keyChar(KeyboardHookEventArgs e) {
			if (e.Key >= Keys.A && e.Key <= Keys.Z)
				return e.Shift ? (char)e.Key : Char.ToLower((char)e.Key);
			if (e.Key >= Keys.D0 && e.Key <= Keys.D9)
				return (e.Shift ? ")!@#$%^&*(" : "0123456789")[e.Key - Keys.D0];
			if (e.Key >= Keys.OemSemicolon && e.Key <= Keys.Oemtilde)
				return (e.Shift ? ":+<_>?~" : ";=,-./`")[e.Key - Keys.OemSemicolon];
			if (e.Key >= Keys.OemOpenBrackets && e.Key <= Keys.OemQuotes)
				return (e.Shift ? "{|}\"" : "[\\]'")[e.Key - Keys.OemOpenBrackets];
			switch (e.Key) {
				case Keys.Space: return ' ';
				case Keys.Enter: return '\n';
				case Keys.Tab: return '\t';
			}
			return '\0';
		}

		/// <summary>
		/// Asks for completions of the fragment when the session has autocomplete on.
		/// </summary>
		private void complete() {
			IEltarioServiceManager manager = CoreClassFactory.CreateServiceManager();
			if (fragment.Length == 0)
				autoComplete.clear();
			else if (manager.HasSession && manager.ServiceProvider.SessionInfo.SessionData.autocomplete == 'Y')
				autoComplete.straightprocess(fragment, lastWord, lastLastWord, sentence);
		}

		/// <summary>
		/// A word ended with c: the completions go and the word, with c, is term-proofed.
		/// </summary>
		private void endWord(char c) {
			string word = fragment;
			sentence += c;
			fragment = "";
			autoComplete.clear();
			termProof.clear();
			if (word.Length > 0 && termProof.process(word + c, sentence))
				proofTerm = word + c;
			lastLastWord = lastWord;
			lastWord = c == ' ' ? word + c : "";
			if (".!?\n".IndexOf(c) >= 0)
				sentence = "";
		}

		/// <summary>
		/// Selects the count characters before the caret of the target window, as Shift+Left would, and
		/// writes the text over them.
		/// </summary>
		private void replaceTyped(int count, string text) {
			WindowManager window = new WindowManager(target);
			if (!window.Focus())
				return;
			// Keys sent while the user still holds the selector key's modifiers would take them on (Ctrl+Shift+Left
			// selects by words), so the release comes first.
			while (Control.ModifierKeys != Keys.None)
				Application.DoEvents();
			sending = true;
			for (int i = 0; i < count; i++)
				SendKeys.SendWait("+{LEFT}");
			sending = false;
			window.ReplaceSelectedText(text);
		}

		/// <summary>
		/// The selector for row was pressed: the term-proof advisory, when on show, takes it before the
		/// autocomplete one.
		/// </summary>
		private void select(int row) {
			if (termProofForm.Visible) {
				int index = termProofForm.ConvertUniversalIndex(row);
				if (index >= 0)
					doTermProof(index);
			} else {
				doAutoComplete(autoCompleteForm.ConvertUniversalIndex(row));
			}
		}

		private void autoComplete_AutoCompleteShow(object sender, EventArgs e) {
			autoCompleteForm.BeginInvoke((MethodInvoker)showAutoComplete);
		}

		private void termProof_TermProofShow(object sender, EventArgs e) {
			autoCompleteForm.BeginInvoke((MethodInvoker)showTermProof);
		}

		private void showAutoComplete() {
			waitForAutoComplete();
			try {
				autoCompleteForm.Results = autoComplete.Results;
				showAdvisory(autoCompleteForm, autoComplete.Results.Count > 0);
			} finally {
				releaseAutoComplete();
			}
		}

		private void showTermProof() {
			// The user may have closed the advisory, which then fades out and is gone.
			if (termProofForm.IsDisposed)
				termProofForm = newTermProofForm();
			termProofForm.Results = termProof.Results;
			showAdvisory(termProofForm, termProof.Results.Count > 0);
		}

		/// <summary>
		/// Shows the advisory below the target window, which keeps the keyboard, or hides it.
		/// </summary>
		private void showAdvisory(Form advisory, bool show) {
			if (!show) {
				advisory.Hide();
				return;
			}
			Win32.Rect rect = new Win32.Rect();
			Win32.GetWindowRect(target, ref rect);
			advisory.Location = new Point(rect.Left, Math.Min(rect.Bottom, Screen.PrimaryScreen.WorkingArea.Bottom - advisory.Height));
			if (!advisory.Visible) {
				advisory.Show();
				new WindowManager(target).Focus();
			}
		}

		private void autoCompleteForm_AutoCompleteSelected(object sender, EventArgs e) {
			foreach (AutoCompleteResult result in autoComplete.Results) {
				if (result.Index == autoCompleteForm.SelectedIntellisenseIndex) {
					string text = result.ToText;
					autoCompleteForm.BeginInvoke((MethodInvoker)delegate { doAutoComplete(text); });
					break;
				}
			}
		}

		private void termProofForm_TermProofSelected(object sender, EventArgs e) {
			int index = termProofForm.SelectedIntellisenseIndex;
			autoCompleteForm.BeginInvoke((MethodInvoker)delegate { doTermProof(index); });
		}

		private TermProofAdvisoryForm newTermProofForm() {
			TermProofAdvisoryForm form = new TermProofAdvisoryForm(this);
			form.TermProofSelected += termProofForm_TermProofSelected;
			return form;
		}
	}
}
