using System;
using System.Windows.Forms;
using VelveFen.Cipher.Core.AbstractForms;
using VelveFen.Cipher.Core.Resources;

namespace VelveFen.Cipher.Core.Forms
{
	/// <summary>
	/// Lets the user pick the sense of a word: one of its meanings or one of its meaning
	/// overrides, with the mask its Eltario text is made with.
	/// </summary>
	internal class EditSensesForm : TranslateableForm, IEditSenseForm
	{
		/// <summary>
		/// The mask is edited in txtMask and read back through MaskedWord; the word box is
		/// read-only.
		/// </summary>
		private Label lblWord;
		private TextBox txtWord;
		private ListBox lstMeanings;
		private ListBox lstOverrides;
		private Label lblMask;
		private TextBox txtMask;
		private CheckBox chkOverridePseudoPrefs;

		public EditSensesForm()
		{
			InitializeComponent();
		}

		public string WordToEdit
		{
			set
			{
				txtWord.Text = value;
				// Setting the word also resets the mask to it, so a mask typed before this is
				// lost.
				txtMask.Text = value;
			}
		}

		public MeaningInfo[] WordMeanings
		{
			set
			{
				lstMeanings.Items.Clear();
				// Items show their Meaning property; a null array makes AddRange throw.
				lstMeanings.Items.AddRange( value );
			}
		}

		public MeaningOverrideInfo[] WordMeaningOverrides
		{
			set
			{
				lstOverrides.Items.Clear();
				lstOverrides.Items.AddRange( value );
			}
		}

		public MeaningInfo SelectedMeaning
		{
			// Null when nothing is selected, so callers must check before use.
			get { return lstMeanings.SelectedItem as MeaningInfo; }
			set { lstMeanings.SelectedItem = value; }
		}

		public MeaningOverrideInfo SelectedMeaningOverride
		{
			// Null when no override is selected.
			get { return lstOverrides.SelectedItem as MeaningOverrideInfo; }
			set { lstOverrides.SelectedItem = value; }
		}

		public string MaskedWord
		{
			get { return txtMask.Text; }
		}

		public bool OverridePseudoPrefs
		{
			get { return chkOverridePseudoPrefs.Checked; }
		}

		protected override void OnLoad( EventArgs e )
		{
			this.SetUITextUsingBackgroundThread( ResourceMap.Map.EditSensesFormPath );
			base.OnLoad( e );
		}

		private void InitializeComponent()
		{
			this.lblWord = new Label();
			this.txtWord = new TextBox();
			this.lstMeanings = new ListBox();
			this.lstOverrides = new ListBox();
			this.lblMask = new Label();
			this.txtMask = new TextBox();
			this.chkOverridePseudoPrefs = new CheckBox();
			this.SuspendLayout();
			// 
			// lblWord
			// 
			this.lblWord.Location = new System.Drawing.Point( 8, 11 );
			this.lblWord.Name = "lblWord";
			this.lblWord.Size = new System.Drawing.Size( 72, 16 );
			this.lblWord.Text = "Word";
			// 
			// txtWord
			// 
			this.txtWord.Location = new System.Drawing.Point( 88, 8 );
			this.txtWord.Name = "txtWord";
			this.txtWord.ReadOnly = true;
			this.txtWord.Size = new System.Drawing.Size( 316, 20 );
			this.txtWord.TabStop = false;
			// 
			// lstMeanings
			// 
			this.lstMeanings.DisplayMember = "Meaning";
			this.lstMeanings.Location = new System.Drawing.Point( 8, 36 );
			this.lstMeanings.Name = "lstMeanings";
			this.lstMeanings.Size = new System.Drawing.Size( 396, 95 );
			this.lstMeanings.TabIndex = 2;
			// 
			// lstOverrides
			// 
			this.lstOverrides.DisplayMember = "Meaning";
			this.lstOverrides.Location = new System.Drawing.Point( 8, 136 );
			this.lstOverrides.Name = "lstOverrides";
			this.lstOverrides.Size = new System.Drawing.Size( 396, 56 );
			this.lstOverrides.TabIndex = 3;
			// 
			// lblMask
			// 
			this.lblMask.Location = new System.Drawing.Point( 8, 203 );
			this.lblMask.Name = "lblMask";
			this.lblMask.Size = new System.Drawing.Size( 72, 16 );
			this.lblMask.Text = "Mask";
			// 
			// txtMask
			// 
			this.txtMask.Location = new System.Drawing.Point( 88, 200 );
			this.txtMask.Name = "txtMask";
			this.txtMask.Size = new System.Drawing.Size( 160, 20 );
			this.txtMask.TabIndex = 4;
			// 
			// chkOverridePseudoPrefs
			// 
			this.chkOverridePseudoPrefs.Location = new System.Drawing.Point( 256, 200 );
			this.chkOverridePseudoPrefs.Name = "chkOverridePseudoPrefs";
			this.chkOverridePseudoPrefs.Size = new System.Drawing.Size( 148, 20 );
			this.chkOverridePseudoPrefs.TabIndex = 5;
			this.chkOverridePseudoPrefs.Text = "Return Eltario text";
			// 
			// EditSensesForm
			// 
			this.Controls.Add( this.lblWord );
			this.Controls.Add( this.txtWord );
			this.Controls.Add( this.lstMeanings );
			this.Controls.Add( this.lstOverrides );
			this.Controls.Add( this.lblMask );
			this.Controls.Add( this.txtMask );
			this.Controls.Add( this.chkOverridePseudoPrefs );
			this.ActiveControl = this.lstMeanings;
			this.Name = "EditSensesForm";
			this.Text = "Edit Senses";
			this.ResumeLayout( false );
			this.PerformLayout();
		}
	}
}
