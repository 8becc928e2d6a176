/*
 * Collects three strings in a fixed-size dialog and hands them back through properties that read
 * and write the text boxes directly, with no copy kept elsewhere. Every path that can change
 * whether the input is complete calls one check that enables or disables OK: construction, each
 * box's TextChanged and Load. OK and Cancel are the form's accept and cancel buttons and close it
 * with the matching DialogResult. Callers test ShowDialog's result before reading the properties.
 */
namespace VelveFen.Cipher.Commands.Forms
{
    using System;
    using System.Drawing;
    using System.ComponentModel;
    using System.Windows.Forms;

    /// <summary>
    /// Dialog that collects a product's name, version and tag. Callers read them through ProdName,
    /// ProdVersion and ProdTag after OK, and can set them beforehand to pre-fill the boxes.
    /// </summary>
    public class AddProductForm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.TextBox txName;
        private System.Windows.Forms.TextBox txVersion;
        private System.Windows.Forms.TextBox txPlatform;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public AddProductForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // Runs once after the controls exist, so OK starts disabled while every box is empty.
            DoMaintenance();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Managed components are released only on an explicit Dispose. On the finalizer path,
            // where disposing is false, only the base cleanup runs.
            if( disposing )
            {
                if(components != null)
                {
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
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(AddProductForm));
            this.label1        = new System.Windows.Forms.Label();
            this.label2        = new System.Windows.Forms.Label();
            this.label3        = new System.Windows.Forms.Label();
            this.btnOK         = new System.Windows.Forms.Button();
            this.btnCancel     = new System.Windows.Forms.Button();
            this.txName        = new System.Windows.Forms.TextBox();
            this.txVersion     = new System.Windows.Forms.TextBox();
            this.txPlatform    = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location  = new System.Drawing.Point(32, 21);
            this.label1.Name      = "label1";
            this.label1.Size      = new System.Drawing.Size(168, 16);
            this.label1.TabIndex  = 0;
            this.label1.Text      = "Name:";
            // 
            // label2
            // 
            this.label2.Location  = new System.Drawing.Point(33, 69);
            this.label2.Name      = "label2";
            this.label2.Size      = new System.Drawing.Size(151, 16);
            this.label2.TabIndex  = 1;
            this.label2.Text      = "Version:";
            // 
            // label3
            // 
            this.label3.Location  = new System.Drawing.Point(32, 125);
            this.label3.Name      = "label3";
            this.label3.Size      = new System.Drawing.Size(184, 16);
            this.label3.TabIndex  = 2;
            this.label3.Text      = "Product Tag:";
            // 
            // btnOK
            // 
            this.btnOK.Anchor       = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.FlatStyle    = System.Windows.Forms.FlatStyle.System;
            this.btnOK.Location     = new System.Drawing.Point(47, 192);
            this.btnOK.Name         = "btnOK";
            this.btnOK.TabIndex     = 3;
            this.btnOK.Text         = "OK";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor       = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.FlatStyle    = System.Windows.Forms.FlatStyle.System;
            this.btnCancel.Location     = new System.Drawing.Point(167, 192);
            this.btnCancel.Name         = "btnCancel";
            this.btnCancel.TabIndex     = 4;
            this.btnCancel.Text         = "Cancel";
            // 
            // txName
            // 
            this.txName.Location  = new System.Drawing.Point(32, 40);
            this.txName.Name      = "txName";
            this.txName.Size      = new System.Drawing.Size(224, 20);
            this.txName.TabIndex  = 5;
            this.txName.Text       = "";
            this.txName.TextChanged += new System.EventHandler(this.txName_TextChanged);
            // 
            // txVersion
            // 
            this.txVersion.Location  = new System.Drawing.Point(32, 88);
            this.txVersion.Name      = "txVersion";
            this.txVersion.Size      = new System.Drawing.Size(224, 20);
            this.txVersion.TabIndex  = 6;
            this.txVersion.Text       = "";
            this.txVersion.TextChanged += new System.EventHandler(this.txVersion_TextChanged);
            // 
            // txPlatform
            // 
            this.txPlatform.Location  = new System.Drawing.Point(32, 144);
            this.txPlatform.Name      = "txPlatform";
            this.txPlatform.Size      = new System.Drawing.Size(224, 20);
            this.txPlatform.TabIndex  = 7;
            this.txPlatform.Text       = "";
            this.txPlatform.TextChanged += new System.EventHandler(this.txPlatform_TextChanged);
            // 
            // AddProductForm
            // 
            this.AcceptButton    = this.btnOK;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton    = this.btnCancel;
            this.ClientSize      = new System.Drawing.Size(292, 239);
            this.Controls.Add(txPlatform);
            this.Controls.Add(txVersion);
            this.Controls.Add(txName);
            this.Controls.Add(btnCancel);
            this.Controls.Add(btnOK);
            this.Controls.Add(label3);
            this.Controls.Add(label2);
            this.Controls.Add(label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon            = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox     = false;
            this.MinimizeBox     = false;
            this.Name            = "AddProductForm";
            this.ShowInTaskbar   = false;
            this.StartPosition   = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text            = "Product Management";
            this.Load += new System.EventHandler(this.AddProductForm_Load);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// For example, with name "Tool", an empty version and both boxes visible, the result is
        /// false and OK stays disabled. Hiding the version box would make the same input true.
        /// </summary>
        private void DoMaintenance()
        {
            // OK needs a non-empty name. Version and tag are required only while their boxes are
            // visible, so hiding a box drops its rule. Whitespace counts as text.
            btnOK.Enabled = (txName.Text.Length > 0) &&
                            (txPlatform.Visible == false || txPlatform.Text.Length > 0) && 
                            (txVersion.Visible == false || txVersion.Text.Length > 0);
        }

        /// <summary>
        /// Every edit re-checks OK, including text assigned through the Prod* properties.
        /// </summary>
        private void txName_TextChanged(object sender, System.EventArgs e)
        {
            DoMaintenance();
        }

        private void txVersion_TextChanged(object sender, System.EventArgs e)
        {
            DoMaintenance();
        }

        private void txPlatform_TextChanged(object sender, System.EventArgs e)
        {
            DoMaintenance();
        }

        /// <summary>
        /// The boxes report hidden until the form shows, so OK is checked again once they are
        /// visible, after any values set before showing.
        /// </summary>
        private void AddProductForm_Load(object sender, System.EventArgs e)
        {
            DoMaintenance();
        }
        /// <summary>
        /// Setting this before ShowDialog runs the OK check while the boxes still report hidden. So
        /// the name "Tool" alone enables OK until Load checks again and disables it for the empty
        /// version and tag.
        /// </summary>
        public string ProdName
        {
            get
            {
                return this.txName.Text;
            }

            set
            {
                this.txName.Text = value;
            }
        }

        /// <summary>
        /// Returned exactly as typed, with no trimming. A version made only of spaces passes the
        /// check and reaches the caller unchanged.
        /// </summary>
        public string ProdVersion
        {
            get
            {
                return this.txVersion.Text;
            }

            set
            {
                this.txVersion.Text = value;
            }
        }

        /// <summary>
        /// The tag is kept in the txPlatform box.
        /// </summary>
        public string ProdTag
        {
            get
            {
                return this.txPlatform.Text;
            }

            set
            {
                this.txPlatform.Text = value;
            }
        }


    }
}
