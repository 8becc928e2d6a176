using System.Windows.Forms;
using VelveFen.Cipher.Core.AbstractForms;

namespace VelveFen.Cipher.Core.Forms
{
	/// <summary>
	/// Lets the user pick one of the internationalization templates found for a text.
	/// </summary>
	internal class I18NTemplateForm : TranslateableForm, II18NTemplateForm
	{
		private Label lblWord;
		private TextBox txtWord;
		private ListBox lstTemplates;

		public I18NTemplateForm()
		{
			InitializeComponent();
		}

		public string WordForTemplates
		{
			set { txtWord.Text = value; }
		}

		public InternationalizationTemplateInfo[] Templates
		{
			set
			{
				lstTemplates.Items.Clear();
				// Templates show their Name property; a null array makes AddRange throw.
				lstTemplates.Items.AddRange( value );
			}
		}

		public InternationalizationTemplateInfo SelectedTemplate
		{
			// Null when nothing is selected, so callers must check.
			get { return lstTemplates.SelectedItem as InternationalizationTemplateInfo; }
		}

		private void InitializeComponent()
		{
			this.lblWord = new Label();
			this.txtWord = new TextBox();
			this.lstTemplates = new ListBox();
			this.SuspendLayout();
			// 
			// lblWord
			// 
			this.lblWord.Location = new System.Drawing.Point( 8, 11 );
			this.lblWord.Name = "lblWord";
			this.lblWord.Size = new System.Drawing.Size( 72, 16 );
			this.lblWord.Text = "Text";
			// 
			// txtWord
			// 
			this.txtWord.Location = new System.Drawing.Point( 88, 8 );
			this.txtWord.Name = "txtWord";
			this.txtWord.ReadOnly = true;
			this.txtWord.Size = new System.Drawing.Size( 316, 20 );
			this.txtWord.TabStop = false;
			// 
			// lstTemplates
			// 
			this.lstTemplates.DisplayMember = "Name";
			this.lstTemplates.Location = new System.Drawing.Point( 8, 36 );
			this.lstTemplates.Name = "lstTemplates";
			this.lstTemplates.Size = new System.Drawing.Size( 396, 186 );
			this.lstTemplates.TabIndex = 2;
			// 
			// I18NTemplateForm
			// 
			this.Controls.Add( this.lblWord );
			this.Controls.Add( this.txtWord );
			this.Controls.Add( this.lstTemplates );
			this.ActiveControl = this.lstTemplates;
			this.Name = "I18NTemplateForm";
			this.Text = "Internationalization Templates";
			this.ResumeLayout( false );
			this.PerformLayout();
		}
	}
}
