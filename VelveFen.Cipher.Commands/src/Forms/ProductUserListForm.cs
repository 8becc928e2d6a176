/*
 * Shows an AddRemoveProductUserControl above a Close button. Sizes, positions and text for both
 * controls and for the form itself are loaded from the form's resources through ApplyResources
 * rather than set in code. The parameterless constructor leaves the product and organization ids
 * at zero, so callers set ProductId and OrgId afterwards; these properties only store the values
 * and do not pass them to the hosted control.
 */
namespace VelveFen.Cipher.Commands.Forms {
    using System.ComponentModel;
    using System.Windows.Forms;
    using VelveFen.Structures;

    public class ProductUserListForm : System.Windows.Forms.Form {
        private System.Windows.Forms.Button btnClose;
        int prodid;
        int orgid;
        private AddRemoveProductUserControl addRemoveProductUserControl1;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components;

        public ProductUserListForm() {
            // Required for Windows Form Designer support
            InitializeComponent();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProductUserListForm));
            this.btnClose = new System.Windows.Forms.Button();
            this.addRemoveProductUserControl1 = new VelveFen.Cipher.Commands.Forms.AddRemoveProductUserControl();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.Name = "btnClose";
            // 
            // addRemoveProductUserControl1
            // 
            this.addRemoveProductUserControl1.banner = "Users";
            this.addRemoveProductUserControl1.ListHeight = 272;
            this.addRemoveProductUserControl1.ListTop = 16;
            resources.ApplyResources(this.addRemoveProductUserControl1, "addRemoveProductUserControl1");
            this.addRemoveProductUserControl1.Name = "addRemoveProductUserControl1";
            // 
            // ProductUserListForm
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.addRemoveProductUserControl1);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProductUserListForm";
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Plain stored value with no validation; any int, including zero or a negative number, is
        /// accepted.
        /// </summary>
        public int OrgId {
            get {
                return orgid;
            }
            set {
                orgid = value;
            }
        }

        public int ProductId {
            get {
                return prodid;
            }
            set {
                prodid = value;
            }
        }
    }
}
