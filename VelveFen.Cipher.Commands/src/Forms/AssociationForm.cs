namespace VelveFen.Cipher.Commands.Forms {
    using System.Drawing;
    using System.ComponentModel;
    using System.Windows.Forms;
    using VelveFen.Cipher.Core.Forms;
    using VelveFen.Structures;
	using VelveFen.Cipher.Core.Services;
	using VelveFen.Cipher.Core;
	
	/// <summary>
	/// Encapsulates an AssociationControl.
	/// </summary>
	public class AssociationForm : System.Windows.Forms.Form {
		/// <summary>
		/// Required designer variable.
		/// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// The form has no accept button, so Enter does not close it. The dialog result has to come
        /// from the hosted control.
        /// </summary>
        private AssociationControl assocControl;

        /// <summary>
        /// Constructs an AssociationForm
        /// </summary>
        /// <param name="aControl">The association control to host</param>
        /// <param name="title">The form title</param>
        public AssociationForm(AssociationControl aControl, string title) {
			// Required for Windows Form Designer support
			InitializeComponent();
            assocControl = aControl;
            this.Text = title;
            assocControl.Dock = DockStyle.Fill;
            // Setting Parent adds the control to the form's controls, so disposing the form
            // disposes it too. Callers must read its values before that.
            assocControl.Parent = this;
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AssociationForm));
            this.SuspendLayout();
            // 
            // UserAssociationForm
            // 
            this.AcceptButton = null;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(368, 421);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UserAssociationForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Users";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
