/*
 * Empty user control whose designer setup only creates a component container. Dispose releases
 * that container when it is called with disposing set to true.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Timers;

namespace VelveFen.Cipher.Commands.Forms.Intellisense
{
    public class SentenceProofAdvisoryControl : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.Container components;
        public SentenceProofAdvisoryControl()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// A finalizer call with disposing false leaves the container alone.
        /// </summary>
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
            this.components = new System.ComponentModel.Container();
        }

    }
}
