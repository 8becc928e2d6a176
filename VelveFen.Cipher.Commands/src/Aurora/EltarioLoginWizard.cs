using System;
using System.ComponentModel;
using System.Net;
using System.Windows.Forms;
using VelveFen.Cipher.Core.AbstractForms;
using VelveFen.Cipher.Core.Resources;
using VelveFen.Cipher.Core.WebService;
using VelveFen.Structures;

namespace VelveFen.Cipher.Core.Forms
{
	/// <summary>
	/// Signs the user in to the VelveFen web service. On OK the form holds the provider of the new
	/// session; a failed sign-in is shown and the form stays open.
	/// </summary>
	internal class EltarioLoginWizard : TranslateableForm, ILoginForm
	{
		private EltarioServiceFactory m_ServiceFactory;

		private Label lblLogin;
		private TextBox txtLogin;
		private Label lblPassword;
		private TextBox txtPassword;

		public EltarioLoginWizard()
		{
			InitializeComponent();
		}

		public EltarioServiceFactory ServiceFactory
		{
			get { return m_ServiceFactory; }
			set { m_ServiceFactory = value; }
		}

		protected override void OnLoad( EventArgs e )
		{
			// There is no session yet, so the text is not translated.
			this.SetUITextUsingForegroundThread( ResourceMap.Map.EltarioLoginWizardPath );
			base.OnLoad( e );
		}

		protected override void OnOk( CancelEventArgs args )
		{
			try
			{
				VelveFenWebService ws = new VelveFenWebService();
				// A normal reply carries a session number; a negative one is an error code,
				// checked next.
				SessionData sessionData = ws.login_service( txtLogin.Text, txtPassword.Text );

				// A negative session number is the server's error code.
				if( sessionData.session < 0 )
				{
					// Whatever is thrown here is caught below, so a failed login always cancels
					// OK.
					throw EltarioExceptions.LoginFailureErrorCode( sessionData.session );
				}

				// Only reached with a session number of zero or more; this provider is what the
				// caller reads after OK.
				this.ServiceProvider = new EltarioServiceProvider( new EltarioSessionInfo( ws, sessionData, txtLogin.Text ) );
			}
			catch( LoginException ex )
			{
				// Cancelling keeps the form open so the user can retry.
				args.Cancel = true;
				HandleException( ex );
			}
			catch( WebException ex )
			{
				args.Cancel = true;
				// ProtocolError means the server answered with an HTTP error status, taken as bad
				// credentials; any other status is treated as the server being unreachable.
				HandleException( ex.Status == WebExceptionStatus.ProtocolError ? EltarioExceptions.LoginFailureBadCredentials( ex ) : EltarioExceptions.LoginFailureServerNotAvailable( ex ) );
			}
			catch( Exception ex )
			{
				args.Cancel = true;
				// Anything else is wrapped so the user still sees a login failure.
				HandleException( EltarioExceptions.LoginFailureGeneric( ex ) );
			}
		}

		private void InitializeComponent()
		{
			this.lblLogin = new Label();
			this.txtLogin = new TextBox();
			this.lblPassword = new Label();
			this.txtPassword = new TextBox();
			this.SuspendLayout();
			// 
			// lblLogin
			// 
			this.lblLogin.Location = new System.Drawing.Point( 8, 11 );
			this.lblLogin.Name = "lblLogin";
			this.lblLogin.Size = new System.Drawing.Size( 72, 16 );
			this.lblLogin.Text = "Login";
			// 
			// txtLogin
			// 
			this.txtLogin.Location = new System.Drawing.Point( 88, 8 );
			this.txtLogin.Name = "txtLogin";
			this.txtLogin.Size = new System.Drawing.Size( 232, 20 );
			this.txtLogin.TabIndex = 2;
			// 
			// lblPassword
			// 
			this.lblPassword.Location = new System.Drawing.Point( 8, 43 );
			this.lblPassword.Name = "lblPassword";
			this.lblPassword.Size = new System.Drawing.Size( 72, 16 );
			this.lblPassword.Text = "Password";
			// 
			// txtPassword
			// 
			this.txtPassword.Location = new System.Drawing.Point( 88, 40 );
			this.txtPassword.Name = "txtPassword";
			this.txtPassword.PasswordChar = '*';
			this.txtPassword.Size = new System.Drawing.Size( 232, 20 );
			this.txtPassword.TabIndex = 3;
			// 
			// btnOk
			// 
			this.btnOk.Location = new System.Drawing.Point( 168, 72 );
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point( 248, 72 );
			// 
			// EltarioLoginWizard
			// 
			this.ClientSize = new System.Drawing.Size( 330, 104 );
			this.Controls.Add( this.lblLogin );
			this.Controls.Add( this.txtLogin );
			this.Controls.Add( this.lblPassword );
			this.Controls.Add( this.txtPassword );
			this.ActiveControl = this.txtLogin;
			this.Name = "EltarioLoginWizard";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "VelveFen Login";
			this.ResumeLayout( false );
			this.PerformLayout();
		}
	}
}
