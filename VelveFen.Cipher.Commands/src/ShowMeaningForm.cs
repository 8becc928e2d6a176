/*
 * Pops up a resizable tool window that shows a meaning string in a ShowMeaningControl, and closes
 * itself when Escape is pressed or when the window loses focus.
 */
namespace VelveFen.Cipher.Commands {
    using System;
    using System.Drawing;
    using System.ComponentModel;
    using System.Windows.Forms;
    using VelveFen.Cipher.Core.AbstractForms;
    using VelveFen.Cipher.Core;
	using VelveFen.Cipher.Commands.Forms;
	using VelveFen.Cipher.Core.Forms;

    internal class ShowMeaningForm : TranslateableForm {
        private VelveFen.Cipher.Commands.Forms.ShowMeaningControl showMeaningControl;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components;

        public ShowMeaningForm(string meaning) {
            InitializeComponent();
            // Must follow InitializeComponent, which creates the control and sets its Meaning to
            // an empty string that would otherwise overwrite this value.
            this.showMeaningControl.Meaning = meaning;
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ShowMeaningForm));
            this.showMeaningControl = new VelveFen.Cipher.Commands.Forms.ShowMeaningControl();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.Name = "btnOk";
            // 
            // btnCancel
            // 
            this.btnCancel.Name = "btnCancel";
            // 
            // showMeaningControl
            // 
            this.showMeaningControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.showMeaningControl.Location = new System.Drawing.Point(0, 0);
            this.showMeaningControl.Meaning = "";
            this.showMeaningControl.Name = "showMeaningControl";
            this.showMeaningControl.Size = new System.Drawing.Size(368, 148);
            this.showMeaningControl.TabIndex = 0;
            // 
            // ShowMeaningForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(368, 146);
            this.Controls.Add(this.showMeaningControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "ShowMeaningForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Precise Writer - [Show Meaning]";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ShowMeaningForm_KeyDown);
            this.Deactivate += new System.EventHandler(this.ShowMeaningForm_Deactivate);
            this.Controls.SetChildIndex(this.showMeaningControl, 0);
            this.Controls.SetChildIndex(this.btnOk, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.ResumeLayout(false);
        }
        #endregion
        private void ShowMeaningForm_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e) {
            // KeyPreview is set on the form, so Escape reaches this handler even while the text
            // box has focus; marking the key handled stops it from going any further.
            if(e.KeyCode == Keys.Escape) {
                Close();
                e.Handled = true;
            }
        }

        private void ShowMeaningForm_Deactivate(object sender, System.EventArgs e) {
            // Skipped in the designer so the window is not closed while it is being edited; at run
            // time, switching to any other window closes it and records OK.
            if(DesignMode)
                return;
            Close();
            DialogResult = DialogResult.OK;
        }
    }
}
