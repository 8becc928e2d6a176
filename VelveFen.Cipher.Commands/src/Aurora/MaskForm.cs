using System;
using System.Windows.Forms;
using VelveFen.Cipher.Core.AbstractForms;
using VelveFen.Cipher.Core.Resources;

namespace VelveFen.Cipher.Core.Forms
{
	/// <summary>
	/// Asks for the mask the base word's Eltario text is predicted with. The mask starts as the
	/// base word.
	/// </summary>
	internal class MaskForm : TranslateableForm, IMaskForm
	{
		private Label lblBaseWord;
		private TextBox txtBaseWord;
		private Label lblMask;
		private TextBox txtMask;

		public MaskForm()
		{
			InitializeComponent();
		}

		public string BaseWord
		{
			get { return txtBaseWord.Text; }
			set
			{
				txtBaseWord.Text = value;
				// The mask equals the base word until the user edits it; setting the word again
				// discards that edit.
				txtMask.Text = value;
			}
		}

		public string MaskedWord
		{
			// Read after OK; it may still be the unchanged base word.
			get { return txtMask.Text; }
		}

		protected override void OnLoad( EventArgs e )
		{
			this.SetUITextUsingBackgroundThread( ResourceMap.Map.MaskFormPath );
			base.OnLoad( e );
		}

		private void InitializeComponent()
		{
			this.lblBaseWord = new Label();
			this.txtBaseWord = new TextBox();
			this.lblMask = new Label();
			this.txtMask = new TextBox();
			this.SuspendLayout();
			// 
			// lblBaseWord
			// 
			this.lblBaseWord.Location = new System.Drawing.Point( 8, 11 );
			this.lblBaseWord.Name = "lblBaseWord";
			this.lblBaseWord.Size = new System.Drawing.Size( 72, 16 );
			this.lblBaseWord.Text = "Word";
			// 
			// txtBaseWord
			// 
			this.txtBaseWord.Location = new System.Drawing.Point( 88, 8 );
			this.txtBaseWord.Name = "txtBaseWord";
			this.txtBaseWord.ReadOnly = true;
			this.txtBaseWord.Size = new System.Drawing.Size( 232, 20 );
			this.txtBaseWord.TabStop = false;
			// 
			// lblMask
			// 
			this.lblMask.Location = new System.Drawing.Point( 8, 43 );
			this.lblMask.Name = "lblMask";
			this.lblMask.Size = new System.Drawing.Size( 72, 16 );
			this.lblMask.Text = "Mask";
			// 
			// txtMask
			// 
			this.txtMask.Location = new System.Drawing.Point( 88, 40 );
			this.txtMask.Name = "txtMask";
			this.txtMask.Size = new System.Drawing.Size( 232, 20 );
			this.txtMask.TabIndex = 2;
			// 
			// btnOk
			// 
			this.btnOk.Location = new System.Drawing.Point( 168, 72 );
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point( 248, 72 );
			// 
			// MaskForm
			// 
			this.ClientSize = new System.Drawing.Size( 330, 104 );
			this.Controls.Add( this.lblBaseWord );
			this.Controls.Add( this.txtBaseWord );
			this.Controls.Add( this.lblMask );
			this.Controls.Add( this.txtMask );
			this.ActiveControl = this.txtMask;
			this.Name = "MaskForm";
			this.Text = "Predict with Mask";
			this.ResumeLayout( false );
			this.PerformLayout();
		}
	}
}
