/*
 * Collects an old password, a new one and its confirmation, and keeps OK disabled until all three
 * boxes hold text. On OK it checks that the new entries match, then hashes both passwords and
 * sends them with the session's user name to the web service. Every failure path shows a warning
 * and resets DialogResult to None so the modal dialog stays open for another try; only a
 * successful call lets the OK button's DialogResult close it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using VelveFen.Cipher.Core;
using VelveFen.Cipher.Core.Services;
using VelveFen.Cipher.Core.Forms;
using VelveFen.Security;

namespace VelveFen.Cipher.Commands.Forms {
	public class ResetPassword : System.Windows.Forms.Form {
		private System.Windows.Forms.Label lblOldPassword;
		private System.Windows.Forms.Label lblNewPassword;
		private System.Windows.Forms.Label lblConfirm;
		private System.Windows.Forms.TextBox textBoxOldPassword;
		private System.Windows.Forms.TextBox textBoxNewPassword;
		private System.Windows.Forms.TextBox textBoxConfirm;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;

		string loginName;
		string oldPassword;

		public ResetPassword(string _login, string _password) {
			oldPassword = _password;
			loginName = _login;

			// Runs after InitializeComponent so the text boxes exist; with all three boxes empty,
			// OK starts out disabled.
			InitializeComponent();
			// Control the settings of the OK button
			this.OnPasswordChange( );
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Enables OK button when password length is greater than zero
		/// </summary>
		private void OnPasswordChange( ) {
			// Control the settings of the OK
            this.buttonOK.Enabled =
				this.textBoxOldPassword.Text.Length > 0 &&
				this.textBoxNewPassword.Text.Length > 0 &&
				this.textBoxConfirm.Text.Length > 0;
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ResetPassword));
			this.lblOldPassword = new System.Windows.Forms.Label();
			this.lblNewPassword = new System.Windows.Forms.Label();
			this.lblConfirm = new System.Windows.Forms.Label();
			this.textBoxOldPassword = new System.Windows.Forms.TextBox();
			this.textBoxNewPassword = new System.Windows.Forms.TextBox();
			this.textBoxConfirm = new System.Windows.Forms.TextBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.lblOldPassword.Location = new System.Drawing.Point(21, 40);
			this.lblOldPassword.Name = "lblOldPassword";
			this.lblOldPassword.TabIndex = 0;
			this.lblOldPassword.Text = "Old Password:";
			this.lblNewPassword.Location = new System.Drawing.Point(21, 72);
			this.lblNewPassword.Name = "lblNewPassword";
			this.lblNewPassword.TabIndex = 1;
			this.lblNewPassword.Text = "New Password:";
			this.lblConfirm.Location = new System.Drawing.Point(21, 104);
			this.lblConfirm.Name = "lblConfirm";
			this.lblConfirm.TabIndex = 2;
			this.lblConfirm.Text = "Confirm:";
			this.textBoxOldPassword.Location = new System.Drawing.Point(133, 40);
			this.textBoxOldPassword.Name = "textBoxOldPassword";
			this.textBoxOldPassword.PasswordChar = '*';
			this.textBoxOldPassword.Size = new System.Drawing.Size(136, 20);
			this.textBoxOldPassword.TabIndex = 5;
			this.textBoxOldPassword.Text = "";
			this.textBoxOldPassword.TextChanged += new System.EventHandler(this.OnChangeTextPass1);
			this.textBoxNewPassword.Location = new System.Drawing.Point(133, 72);
			this.textBoxNewPassword.Name = "textBoxNewPassword";
			this.textBoxNewPassword.PasswordChar = '*';
			this.textBoxNewPassword.Size = new System.Drawing.Size(136, 20);
			this.textBoxNewPassword.TabIndex = 6;
			this.textBoxNewPassword.Text = "";
			this.textBoxNewPassword.TextChanged += new System.EventHandler(this.OnChangeTextPass2);
			this.textBoxConfirm.Location = new System.Drawing.Point(133, 104);
			this.textBoxConfirm.Name = "textBoxConfirm";
			this.textBoxConfirm.PasswordChar = '*';
			this.textBoxConfirm.Size = new System.Drawing.Size(136, 20);
			this.textBoxConfirm.TabIndex = 7;
			this.textBoxConfirm.Text = "";
			this.textBoxConfirm.TextChanged += new System.EventHandler(this.OnChangeTextPass);
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonOK.Location = new System.Drawing.Point(107, 152);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.TabIndex = 8;
			this.buttonOK.Text = "OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonCancel.Location = new System.Drawing.Point(195, 152);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.TabIndex = 9;
			this.buttonCancel.Text = "Cancel";
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(292, 199);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.textBoxConfirm);
			this.Controls.Add(this.textBoxNewPassword);
			this.Controls.Add(this.textBoxOldPassword);
			this.Controls.Add(this.lblConfirm);
			this.Controls.Add(this.lblNewPassword);
			this.Controls.Add(this.lblOldPassword);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ResetPassword";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Password Reset";
			this.TopMost = true;
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// All three TextChanged handlers run the same check, so OK is enabled only once every box
		/// is non-empty and is disabled again if any box is cleared.
		/// </summary>
		private void OnChangeTextPass1(object sender, System.EventArgs e) {
			this.OnPasswordChange( );
		}

		private void OnChangeTextPass2(object sender, System.EventArgs e) {
			this.OnPasswordChange( );
		}

		private void OnChangeTextPass(object sender, System.EventArgs e) {
			this.OnPasswordChange( );
		}

		private bool isStrong(string password) {
			return true;
		}

        /// <summary>
        /// Clicking OK has already set the form's DialogResult to OK from the button's own setting,
        /// so each early exit below must overwrite it with None, or the dialog would close.
        /// </summary>
        private void buttonOK_Click(object sender, System.EventArgs e) {
            // Check if passwords are the same
            if (this.textBoxNewPassword.Text != this.textBoxConfirm.Text) {
                System.Windows.Forms.MessageBox.Show(this, "Password did not match, please re-enter", "Password Mismatch",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.DialogResult = DialogResult.None;
                return;
            }

            // Service Manager
            IEltarioServiceManager service = CoreClassFactory.CreateServiceManager();

            // Confirm with the web service
            if (isStrong(this.textBoxNewPassword.Text)) {
                // Separate SaltedHash instances hash the old and the new text, and only these hex
                // strings, not the box contents, are passed to the web service.
                SaltedHash sha = new SaltedHash();
                string oldp = sha.compute_hex(this.textBoxOldPassword.Text);
                SaltedHash sha2 = new SaltedHash();
                string newp = sha2.compute_hex(this.textBoxNewPassword.Text);
                // The login comes from the service manager's current user name, not from the login
                // passed to the constructor.
                string login = service.UserName;
                bool ret = service.ServiceProvider.SessionInfo.WebService.isNullValue(login, oldp, newp, false);
                if (!ret) {
                    System.Windows.Forms.MessageBox.Show(this, "Password was not reset, please re-try", "Password Not Reset",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    this.DialogResult = DialogResult.None;
                }
            } else {
                System.Windows.Forms.MessageBox.Show(this, "New Password not sufficiently strong, please re-enter", "Password Not Reset",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.DialogResult = DialogResult.None;
            }
        }
    }
}
