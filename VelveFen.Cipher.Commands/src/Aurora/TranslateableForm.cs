using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using VelveFen.Cipher.Core.AbstractForms;
using VelveFen.Cipher.Core;
using VelveFen.Cipher.Core.Diagnostics;
using VelveFen.Cipher.Core.Resources;
using VelveFen.Cipher.Core.Win32;

namespace VelveFen.Cipher.Core.Forms
{
	/// <summary>
	/// Provides a base class for WinForm classes where all of its controls can be
	/// automatically rendered in the user's culture.
	/// </summary>
	/// <remarks>
	/// <para>
	/// <see cref="TranslateableForm"/> implements <see cref="IServicableForm"/>.
	/// This allows a <see cref="EltarioServiceProvider"/> instance to be passed onto
	/// this form to access the services provided by this object.  This form, and its
	/// children controls, can determine the <see cref="EltarioServiceProvider"/> object
	/// through the <see cref="ServiceProvider"/> property.
	/// </para>
	/// </remarks>
	internal class TranslateableForm : Form, IServicableForm
	{
		private EltarioTextManager m_TextManager;
		private EltarioServiceProvider m_EltarioServiceProvider;
		private IMessageService m_MessageService;

		private System.ComponentModel.Container components;

		protected Button btnOk;
		protected Button btnCancel;

		protected TranslateableForm()
		{
			InitializeComponent();

			// The setter rejects null, so HandleException always has a service to show warnings
			// through.
			this.MessageService = new ControlMessageService( this );
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public virtual EltarioServiceProvider ServiceProvider
		{
			get { return m_EltarioServiceProvider; }
			// Null is rejected. Unlike the control, nothing reacts here, so derived forms override
			// this to pass the provider on.
			set
			{
				if( value == null )
				{
					throw new ArgumentNullException( "EltarioServiceProvider" );
				}

				m_EltarioServiceProvider = value;
			}
		}

		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public IMessageService MessageService
		{
			get { return m_MessageService; }
			set
			{
				if( value == null )
				{
					throw new ArgumentNullException( "MessageService" );
				}

				m_MessageService = value;
			}
		}

		/// <summary>
		/// Gets the <see cref="EltarioTextManager"/> instance used by this form.
		/// </summary>
		protected EltarioTextManager TextManager
		{
			get { return m_TextManager; }
		}

		protected virtual void OnOk( System.ComponentModel.CancelEventArgs args )
		{
		}

		protected virtual void OnCancel()
		{
		}
		
		/// <summary>
		/// Handles any exception that may have occurred.
		/// </summary>
		/// <param name="ex"></param>
		protected void HandleException( Exception ex )
		{
			// ex must be non-null. A EltarioException shows its own message and anything else
			// shows the innermost message.
			string msg = ex.GetBaseException().Message;
			if ( ex is EltarioException )
			{
				msg = ex.Message;
			}

			this.MessageService.ShowWarning( msg );
		}

		/// <summary>
		/// Updates the user interface text present on this form.
		/// </summary>
		/// <param name="resourcePath">The path to the embedded XML resource(s) containing the culture-sensitive text for
		/// all controls of this form.</param>
		protected void SetUITextUsingForegroundThread( string resourcePath )
		{
			// The text manager is created once, and later paths are ignored. No translation
			// service is attached, and there is no design-mode check.
			if( m_TextManager == null )
			{
				m_TextManager = new EltarioTextManager( ResourceMap.Map.Assembly, resourcePath );
			}

			m_TextManager.UpdateUIText( this );
		}

		/// <summary>
		/// Updates the user interface text present on this form.
		/// </summary>
		/// <param name="resourcePath">The path to the embedded XML resource(s) containing the culture-sensitive text for
		/// all controls of this form.</param>
		protected void SetUITextUsingBackgroundThread( string resourcePath )
		{
			if( DesignMode )
			{
				return;
			}

			Cursor oldCursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;

			try
			{
				if( m_TextManager == null )
				{
					m_TextManager = new EltarioTextManager( ResourceMap.Map.Assembly, resourcePath );
				}

				// ServiceProvider must be set before this runs.
				ITranslationService translator = ServiceProvider.GetService( typeof( ITranslationService ) ) as ITranslationService;
				m_TextManager.TranslationService = translator;
				m_TextManager.TranslateText();
				m_TextManager.UpdateUIText( this );
			}
			catch( Exception ex )
			{
				// Failures are shown as a warning and the form stays open with its designer text.
				HandleException( ex );
			}
			finally
			{
				Cursor.Current = oldCursor;
			}
		}

		protected override void OnLoad( EventArgs e )
		{
			// The window handle is focused only after the base Load processing and handlers have
			// run.
			base.OnLoad( e );

			WindowManager windowManager = new WindowManager( this.Handle );
			windowManager.Focus();
		}

		private void btnOk_Click( object sender, System.EventArgs e )
		{
			System.ComponentModel.CancelEventArgs args = new System.ComponentModel.CancelEventArgs();
			// An override can set Cancel to keep the dialog open, for example when validation
			// fails.
			OnOk( args );
			if( !args.Cancel )
			{
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
		}

		private void btnCancel_Click( object sender, System.EventArgs e )
		{
			// OnCancel cannot veto. The dialog always closes with Cancel.
			OnCancel();

			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(TranslateableForm));
			this.btnOk = new Button();
			this.btnCancel = new Button();
			this.SuspendLayout();
			// 
			// btnOk
			// 
			this.btnOk.Anchor = ( (AnchorStyles) ( AnchorStyles.Bottom | AnchorStyles.Right ) );
			this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnOk.Location = new System.Drawing.Point( 248, 236 );
			this.btnOk.Name = "btnOk";
			this.btnOk.TabIndex = 0;
			this.btnOk.Text = "OK";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ( (AnchorStyles) ( AnchorStyles.Bottom | AnchorStyles.Right ) );
			this.btnCancel.CausesValidation = false;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnCancel.Location = new System.Drawing.Point( 328, 236 );
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 1;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// TranslateableForm
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size( 5, 13 );
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size( 412, 266 );
			this.Controls.Add( this.btnCancel );
			this.Controls.Add( this.btnOk );
			this.Icon = ( (Icon)( resources.GetObject( "$this.Icon" ) ) );
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TranslateableForm";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.TopMost = true;
			this.ResumeLayout( false );
		}
		#endregion

		#region IServicableForm Members

		/// <summary>
		/// This forwards to Form.ShowDialog, so callers holding the interface get a modal dialog.
		/// </summary>
		DialogResult IServicableForm.ShowDialog()
		{
			return this.ShowDialog();
		}

		#endregion

	}
}
