using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using VelveFen.Cipher.Core.Services;

namespace VelveFen.Cipher.Core.Forms
{
	/// <summary>
	/// Shows the options of the session; OK sends the changed ones to the server with UpdateSession.
	/// </summary>
	internal class SessionSettingsForm : TranslateableForm
	{
		/// <summary>
		/// Each row pairs one control with one session option, and the controls are set in OnLoad
		/// and read back in OnOk in the same order.
		/// </summary>
		private CheckBox chkAutoComplete;
		private CheckBox chkRetPseudo;
		private CheckBox chkTermProof;
		private TextBox txtTermProofChar;
		private CheckBox chkSentenceProof;
		private TextBox txtSentenceProofChar;
		private TextBox txtContinuation;
		private NumericUpDown numThreshold;
		private ComboBox cboUILanguage;
		private ComboBox cboDocumentLanguage;
		private ComboBox cboTargetLanguage;

		public SessionSettingsForm()
		{
			InitializeComponent();
		}

		private ISessionService Session
		{
			get { return ServiceProvider.GetService( typeof( ISessionService ) ) as ISessionService; }
		}

		protected override void OnLoad( EventArgs e )
		{
			ISessionService session = this.Session;
			IReferenceListService lists = ServiceProvider.GetService( typeof( IReferenceListService ) ) as IReferenceListService;
			chkAutoComplete.Checked = session.AutoComplete;
			chkRetPseudo.Checked = session.RetPseudo;
			chkTermProof.Checked = session.TermProof;
			txtTermProofChar.Text = session.TermProofChar;
			chkSentenceProof.Checked = session.SentenceProof;
			txtSentenceProofChar.Text = session.SentenceProofChar;
			txtContinuation.Text = session.Continuation;
			numThreshold.Value = session.Threshold;
			Fill( cboUILanguage, lists.GetUILanguages(), session.UILanguage );
			Fill( cboDocumentLanguage, lists.GetDocumentLanguages(), session.DocumentLanguage );
			Fill( cboTargetLanguage, lists.GetTargetLanguages(), session.TargetLanguage );
			// base.OnLoad runs only after every control is filled, so Load handlers see the
			// session's values.
			base.OnLoad( e );
		}

		private static void Fill( ComboBox box, LanguageInfo[] languages, LanguageInfo current )
		{
			// The items are the LanguageInfo objects themselves, so OnOk can cast SelectedItem
			// straight back.
			box.Items.AddRange( languages );
			foreach( LanguageInfo language in languages )
			{
				// Matched by ID, so current need not be the same object as a list entry. If no
				// entry matches, nothing is selected.
				if( language.ID == current.ID )
				{
					box.SelectedItem = language;
				}
			}
		}

		protected override void OnOk( CancelEventArgs args )
		{
			try
			{
				ISessionService session = this.Session;
				session.AutoComplete = chkAutoComplete.Checked;
				session.RetPseudo = chkRetPseudo.Checked;
				session.TermProof = chkTermProof.Checked;
				session.TermProofChar = txtTermProofChar.Text;
				session.SentenceProof = chkSentenceProof.Checked;
				session.SentenceProofChar = txtSentenceProofChar.Text;
				session.Continuation = txtContinuation.Text;
				// The cast always fits: Maximum is int.MaxValue and the default Minimum is 0.
				session.Threshold = (int) numThreshold.Value;
				session.UILanguage = (LanguageInfo) cboUILanguage.SelectedItem;
				session.DocumentLanguage = (LanguageInfo) cboDocumentLanguage.SelectedItem;
				session.TargetLanguage = (LanguageInfo) cboTargetLanguage.SelectedItem;
				// false leaves the domain hierarchy out of the update.
				session.UpdateSession( false );
			}
			catch( Exception ex )
			{
				// The dialog stays open so the user can correct or cancel.
				HandleException( ex );
				args.Cancel = true;
			}
		}

		/// <summary>
		/// Puts a control with its label on the given row.
		/// </summary>
		private void AddRow( int row, string label, Control control, string name )
		{
			Label lbl = new Label();
			// Rows are 26 pixels apart, and each label sits 3 pixels below its control. For row 3
			// the label is at y 89 and the control at y 86.
			lbl.Location = new Point( 8, 11 + row * 26 );
			lbl.Size = new Size( 144, 16 );
			lbl.Text = label;
			control.Location = new Point( 160, 8 + row * 26 );
			control.Size = new Size( 232, 20 );
			control.Name = name;
			// Row 0 gets tab index 2, so indices 0 and 1 are never used by rows.
			control.TabIndex = row + 2;
			this.Controls.Add( lbl );
			this.Controls.Add( control );
		}

		/// <summary>
		/// The last row, 10, ends at y 288, which clears the buttons at y 300 in the 330-high
		/// client area.
		/// </summary>
		private void InitializeComponent()
		{
			this.chkAutoComplete = new CheckBox();
			this.chkRetPseudo = new CheckBox();
			this.chkTermProof = new CheckBox();
			this.txtTermProofChar = new TextBox();
			this.chkSentenceProof = new CheckBox();
			this.txtSentenceProofChar = new TextBox();
			this.txtContinuation = new TextBox();
			this.numThreshold = new NumericUpDown();
			this.cboUILanguage = new ComboBox();
			this.cboDocumentLanguage = new ComboBox();
			this.cboTargetLanguage = new ComboBox();
			this.SuspendLayout();
			this.numThreshold.Maximum = int.MaxValue;
			this.cboUILanguage.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cboDocumentLanguage.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cboTargetLanguage.DropDownStyle = ComboBoxStyle.DropDownList;
			AddRow( 0, "Autocomplete", this.chkAutoComplete, "chkAutoComplete" );
			AddRow( 1, "Return pseudo-language", this.chkRetPseudo, "chkRetPseudo" );
			AddRow( 2, "Term proof", this.chkTermProof, "chkTermProof" );
			AddRow( 3, "Term proof character", this.txtTermProofChar, "txtTermProofChar" );
			AddRow( 4, "Sentence proof", this.chkSentenceProof, "chkSentenceProof" );
			AddRow( 5, "Sentence proof character", this.txtSentenceProofChar, "txtSentenceProofChar" );
			AddRow( 6, "Continuation character", this.txtContinuation, "txtContinuation" );
			AddRow( 7, "Threshold", this.numThreshold, "numThreshold" );
			AddRow( 8, "User interface language", this.cboUILanguage, "cboUILanguage" );
			AddRow( 9, "Document language", this.cboDocumentLanguage, "cboDocumentLanguage" );
			AddRow( 10, "Target language", this.cboTargetLanguage, "cboTargetLanguage" );
			// 
			// SessionSettingsForm
			// 
			this.ClientSize = new Size( 412, 330 );
			this.btnOk.Location = new Point( 248, 300 );
			this.btnCancel.Location = new Point( 328, 300 );
			this.Name = "SessionSettingsForm";
			this.Text = "Session Settings";
			this.ResumeLayout( false );
			this.PerformLayout();
		}
	}
}
