/*
 * Displays a block of text in a read-only, multi-line text box that scrolls vertically and is
 * anchored on all four sides, so it stretches with the control; Meaning reads and writes that
 * box's text directly.
 */
namespace VelveFen.Cipher.Commands.Forms {
    using System.Drawing;
    using System.ComponentModel;
    using System.Windows.Forms;
    using VelveFen.Cipher.Core.Forms;


    public class ShowMeaningControl : TranslateableControl {
        private System.Windows.Forms.TextBox textBoxMeaning;
        System.ComponentModel.IContainer components;

        public ShowMeaningControl() {
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing ) {
            if( disposing && components != null ) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        public string Meaning {
            get {
                return textBoxMeaning.Text;
            }
            set {
                textBoxMeaning.Text = value;
            }
        }

        #region Component Designer generated code
        /// <summary>
        /// Meaning must not be used before this runs, because textBoxMeaning is created here.
        /// </summary>
        void InitializeComponent() {
            this.textBoxMeaning = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // textBoxMeaning
            // 
            this.textBoxMeaning.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
            this.textBoxMeaning.Location = new System.Drawing.Point(4, 4);
            this.textBoxMeaning.Multiline = true;
            this.textBoxMeaning.Name = "textBoxMeaning";
            this.textBoxMeaning.ReadOnly = true;
            this.textBoxMeaning.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxMeaning.Size = new System.Drawing.Size(144, 144);
            this.textBoxMeaning.TabIndex = 0;
            this.textBoxMeaning.TabStop = false;
            this.textBoxMeaning.Text = "";
            // 
            // ShowMeaningControl
            // 
            this.Controls.Add(this.textBoxMeaning);
            this.Name = "ShowMeaningControl";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
