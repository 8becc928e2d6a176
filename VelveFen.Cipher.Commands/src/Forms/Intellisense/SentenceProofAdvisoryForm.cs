/*
 * Topmost form with no taskbar entry, no controls and no handlers. Its designer setup sets only
 * its size, name and title, and an icon loaded from the form's resources.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Timers;
using System.Resources;


namespace VelveFen.Cipher.Commands.Forms.Intellisense
{
    public class SentenceProofAdvisoryForm : System.Windows.Forms.Form
    {
        private System.ComponentModel.Container components;

        public SentenceProofAdvisoryForm()
        {
            this.InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SentenceProofAdvisoryForm));

            AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            ClientSize = new System.Drawing.Size(292, 271);
            Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            Name = "SentenceProofAdvisoryForm";
            ShowInTaskbar = false;
            Text = "SentenceProofAdvisoryForm";
            TopMost = true;
        }
    }

}
