using System;
using System.ComponentModel;
using System.Windows.Forms;
using VelveFen.Cipher.Core.AbstractForms;
using VelveFen.Cipher.Core.Resources;
using VelveFen.Cipher.Core.Services;

namespace VelveFen.Cipher.Core.Forms
{
	/// <summary>
	/// Edits the internationalization record of a text: the existing record, or a new one made
	/// from the selected template or from the text. On OK the record is saved and its
	/// internationalized text kept.
	/// </summary>
	internal class I18NRecordForm : TranslateableForm, II18NRecordForm
	{
		private string m_Text;
		private InternationalizationTemplateInfo m_Template;
		private InternationalizationRecordInfo m_Record;
		private string m_InternationalizedText;

		private Label lblText;
		private TextBox txtText;
		private Label lblNoTemplates;
		private Label lblTemplate;
		private TextBox txtTemplate;
		private Label lblPrefix;
		private TextBox txtPrefix;
		private Label lblPostfix;
		private TextBox txtPostfix;

		public I18NRecordForm()
		{
			InitializeComponent();
		}

		public string TextToInternationalize
		{
			set
			{
				// The raw text is used only when neither a record nor a template is set.
				m_Text = value;
				txtText.Text = value;
			}
		}

		public bool HasTemplates
		{
			set { lblNoTemplates.Visible = !value; }
		}

		public InternationalizationTemplateInfo SelectedTemplate
		{
			set
			{
				m_Template = value;
				// A null template throws here. The prefix and postfix shown come from whichever of
				// SelectedTemplate and Record was set last.
				txtTemplate.Text = value.Name;
				txtPrefix.Text = value.Prefix;
				txtPostfix.Text = value.Postfix;
			}
		}

		public InternationalizationRecordInfo Record
		{
			set
			{
				// A null record throws here. An existing record wins over the template when OK
				// builds the result.
				m_Record = value;
				txtPrefix.Text = value.Prefix;
				txtPostfix.Text = value.Postfix;
			}
		}

		public string InternationalizedText
		{
			get { return m_InternationalizedText; }
		}

		protected override void OnLoad( EventArgs e )
		{
			this.SetUITextUsingBackgroundThread( ResourceMap.Map.I18NRecordFormPath );
			base.OnLoad( e );
		}

		protected override void OnOk( CancelEventArgs args )
		{
			try
			{
				IInternationalizationService i18nSvc = ServiceProvider.GetService( typeof( IInternationalizationService ) ) as IInternationalizationService;
				InternationalizationRecordInfo record = m_Record;
				// The order is the existing record, then the selected template, then the text.
				if( record == null )
				{
					record = ( m_Template != null ) ? i18nSvc.CreateRecord( m_Template ) : i18nSvc.CreateRecord( m_Text );
				}

				// The edited boxes always overwrite the record's prefix and postfix, also on a
				// freshly created record.
				record.Prefix = txtPrefix.Text;
				record.Postfix = txtPostfix.Text;
				// InternationalizedText stays null unless UpdateRecord returns.
				m_InternationalizedText = i18nSvc.UpdateRecord( record );
			}
			catch( Exception ex )
			{
				// Any failure keeps the form open and the text unchanged.
				args.Cancel = true;
				HandleException( ex );
			}
		}

		private void InitializeComponent()
		{
			this.lblText = new Label();
			this.txtText = new TextBox();
			this.lblNoTemplates = new Label();
			this.lblTemplate = new Label();
			this.txtTemplate = new TextBox();
			this.lblPrefix = new Label();
			this.txtPrefix = new TextBox();
			this.lblPostfix = new Label();
			this.txtPostfix = new TextBox();
			this.SuspendLayout();
			// 
			// lblText
			// 
			this.lblText.Location = new System.Drawing.Point( 8, 11 );
			this.lblText.Name = "lblText";
			this.lblText.Size = new System.Drawing.Size( 72, 16 );
			this.lblText.Text = "Text";
			// 
			// txtText
			// 
			this.txtText.Location = new System.Drawing.Point( 88, 8 );
			this.txtText.Name = "txtText";
			this.txtText.ReadOnly = true;
			this.txtText.Size = new System.Drawing.Size( 316, 20 );
			this.txtText.TabStop = false;
			// 
			// lblNoTemplates
			// 
			this.lblNoTemplates.Location = new System.Drawing.Point( 88, 36 );
			this.lblNoTemplates.Name = "lblNoTemplates";
			this.lblNoTemplates.Size = new System.Drawing.Size( 316, 16 );
			this.lblNoTemplates.Text = "No templates are available for this text.";
			this.lblNoTemplates.Visible = false;
			// 
			// lblTemplate
			// 
			this.lblTemplate.Location = new System.Drawing.Point( 8, 63 );
			this.lblTemplate.Name = "lblTemplate";
			this.lblTemplate.Size = new System.Drawing.Size( 72, 16 );
			this.lblTemplate.Text = "Template";
			// 
			// txtTemplate
			// 
			this.txtTemplate.Location = new System.Drawing.Point( 88, 60 );
			this.txtTemplate.Name = "txtTemplate";
			this.txtTemplate.ReadOnly = true;
			this.txtTemplate.Size = new System.Drawing.Size( 316, 20 );
			this.txtTemplate.TabStop = false;
			// 
			// lblPrefix
			// 
			this.lblPrefix.Location = new System.Drawing.Point( 8, 95 );
			this.lblPrefix.Name = "lblPrefix";
			this.lblPrefix.Size = new System.Drawing.Size( 72, 16 );
			this.lblPrefix.Text = "Prefix";
			// 
			// txtPrefix
			// 
			this.txtPrefix.Location = new System.Drawing.Point( 88, 92 );
			this.txtPrefix.Name = "txtPrefix";
			this.txtPrefix.Size = new System.Drawing.Size( 316, 20 );
			this.txtPrefix.TabIndex = 2;
			// 
			// lblPostfix
			// 
			this.lblPostfix.Location = new System.Drawing.Point( 8, 127 );
			this.lblPostfix.Name = "lblPostfix";
			this.lblPostfix.Size = new System.Drawing.Size( 72, 16 );
			this.lblPostfix.Text = "Postfix";
			// 
			// txtPostfix
			// 
			this.txtPostfix.Location = new System.Drawing.Point( 88, 124 );
			this.txtPostfix.Name = "txtPostfix";
			this.txtPostfix.Size = new System.Drawing.Size( 316, 20 );
			this.txtPostfix.TabIndex = 3;
			// 
			// I18NRecordForm
			// 
			this.Controls.Add( this.lblText );
			this.Controls.Add( this.txtText );
			this.Controls.Add( this.lblNoTemplates );
			this.Controls.Add( this.lblTemplate );
			this.Controls.Add( this.txtTemplate );
			this.Controls.Add( this.lblPrefix );
			this.Controls.Add( this.txtPrefix );
			this.Controls.Add( this.lblPostfix );
			this.Controls.Add( this.txtPostfix );
			this.ActiveControl = this.txtPrefix;
			this.Name = "I18NRecordForm";
			this.Text = "Internationalize";
			this.ResumeLayout( false );
			this.PerformLayout();
		}
	}
}
