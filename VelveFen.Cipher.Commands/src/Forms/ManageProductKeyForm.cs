/*
 * Shows and edits the three access keys of one product through a web service. The caller passes
 * the service to the constructor and must set SessionId and ProductId before the form loads,
 * because Load fetches the keys with them. Each New button puts a fresh GUID in one read-only box,
 * and the Close button sends all three boxes back with set_product_keys. The key properties read
 * and write the text boxes directly, so the boxes are the only store of the keys.
 */
using System;
using System.Windows.Forms;
using System.Security.Cryptography;
using VelveFen.Structures;
using VelveFen.Cipher.Core.WebService;

namespace VelveFen.Cipher.Commands.Forms
{
    /// <summary>
    /// Summary description for ManageProductKeyForm.
    /// </summary>
    public class ManageProductKeyForm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label lb_adminKey;
        private System.Windows.Forms.Label lb_RWKey;
        private System.Windows.Forms.Label lb_ROKey;
        /// <summary>
        /// Close is both AcceptButton and CancelButton and has DialogResult OK, so Enter or Escape
        /// acts as a click, which saves the keys before the form closes.
        /// </summary>
        private System.Windows.Forms.Button bu_close;
        private System.Windows.Forms.TextBox tx_adminKey;
        private System.Windows.Forms.TextBox tx_RWKey;
        private System.Windows.Forms.TextBox tx_ROKey;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.TextBox tx_ProductName;
        /// <summary>
        /// Sent with both service calls; the form only stores them.
        /// </summary>
        private int m_product_id;
        private int m_session_id;
        /// <summary>
        /// Set once in the constructor and used by Load and by the Close click.
        /// </summary>
        private VelveFenWebService service;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;


		public ManageProductKeyForm( VelveFenWebService _service )
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            service = _service;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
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
			this.lb_adminKey = new System.Windows.Forms.Label();
			this.lb_RWKey = new System.Windows.Forms.Label();
			this.lb_ROKey = new System.Windows.Forms.Label();
			this.bu_close = new System.Windows.Forms.Button();
			this.tx_adminKey = new System.Windows.Forms.TextBox();
			this.tx_RWKey = new System.Windows.Forms.TextBox();
			this.tx_ROKey = new System.Windows.Forms.TextBox();
			this.button1 = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			this.button3 = new System.Windows.Forms.Button();
			this.tx_ProductName = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lb_adminKey
			// 
			this.lb_adminKey.Location = new System.Drawing.Point(15, 21);
			this.lb_adminKey.Name = "label1";
			this.lb_adminKey.Size = new System.Drawing.Size(199, 16);
			this.lb_adminKey.TabIndex = 0;
			this.lb_adminKey.Text = "Administration Key:";
			// 
			// lb_RWKey
			// 
			this.lb_RWKey.Location = new System.Drawing.Point(16, 69);
			this.lb_RWKey.Name = "label2";
			this.lb_RWKey.Size = new System.Drawing.Size(182, 16);
			this.lb_RWKey.TabIndex = 1;
			this.lb_RWKey.Text = "Read/Write Privledges Key:";
			// 
			// lb_ROKey
			// 
			this.lb_ROKey.Location = new System.Drawing.Point(15, 117);
			this.lb_ROKey.Name = "label3";
			this.lb_ROKey.Size = new System.Drawing.Size(215, 16);
			this.lb_ROKey.TabIndex = 2;
			this.lb_ROKey.Text = "Read Only Key:";
			// 
			// bu_close
			// 
			this.bu_close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.bu_close.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.bu_close.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.bu_close.Location = new System.Drawing.Point(294, 195);
			this.bu_close.Name = "btnClose";
			this.bu_close.Size = new System.Drawing.Size(75, 23);
			this.bu_close.TabIndex = 4;
			this.bu_close.Text = "Close";
			this.bu_close.Click += new System.EventHandler(this.bu_close_Click);
			// 
			// tx_adminKey
			// 
			this.tx_adminKey.Location = new System.Drawing.Point(15, 40);
			this.tx_adminKey.Name = "txAdminKey";
			this.tx_adminKey.ReadOnly = true;
			this.tx_adminKey.Size = new System.Drawing.Size(255, 20);
			this.tx_adminKey.TabIndex = 5;
			// 
			// tx_RWKey
			// 
			this.tx_RWKey.Location = new System.Drawing.Point(15, 88);
			this.tx_RWKey.Name = "txRWKey";
			this.tx_RWKey.ReadOnly = true;
			this.tx_RWKey.Size = new System.Drawing.Size(255, 20);
			this.tx_RWKey.TabIndex = 6;
			// 
			// tx_ROKey
			// 
			this.tx_ROKey.Location = new System.Drawing.Point(15, 136);
			this.tx_ROKey.Name = "txReadOnlyKey";
			this.tx_ROKey.ReadOnly = true;
			this.tx_ROKey.Size = new System.Drawing.Size(255, 20);
			this.tx_ROKey.TabIndex = 7;
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(294, 37);
			this.button1.Name = "buGenAdmin";
			this.button1.Size = new System.Drawing.Size(75, 23);
			this.button1.TabIndex = 8;
			this.button1.Text = "New";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// button2
			// 
			this.button2.Location = new System.Drawing.Point(294, 88);
			this.button2.Name = "buGenRW";
			this.button2.Size = new System.Drawing.Size(75, 23);
			this.button2.TabIndex = 9;
			this.button2.Text = "New";
			this.button2.UseVisualStyleBackColor = true;
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// 
			// button3
			// 
			this.button3.Location = new System.Drawing.Point(294, 133);
			this.button3.Name = "buGenRO";
			this.button3.Size = new System.Drawing.Size(75, 23);
			this.button3.TabIndex = 10;
			this.button3.Text = "New";
			this.button3.UseVisualStyleBackColor = true;
			this.button3.Click += new System.EventHandler(this.button3_Click);
			// 
			// tx_ProductName
			// 
			this.tx_ProductName.Location = new System.Drawing.Point(65, 197);
			this.tx_ProductName.Name = "txProductName";
			this.tx_ProductName.ReadOnly = true;
			this.tx_ProductName.Size = new System.Drawing.Size(205, 20);
			this.tx_ProductName.TabIndex = 11;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 200);
			this.label1.Name = "label4";
			this.label1.Size = new System.Drawing.Size(47, 13);
			this.label1.TabIndex = 12;
			this.label1.Text = "Product:";
			// 
			// ManageProductKeyForm
			// 
			this.AcceptButton = this.bu_close;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.bu_close;
			this.ClientSize = new System.Drawing.Size(397, 239);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.tx_ProductName);
			this.Controls.Add(this.button3);
			this.Controls.Add(this.button2);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.tx_ROKey);
			this.Controls.Add(this.tx_RWKey);
			this.Controls.Add(this.tx_adminKey);
			this.Controls.Add(this.bu_close);
			this.Controls.Add(this.lb_ROKey);
			this.Controls.Add(this.lb_RWKey);
			this.Controls.Add(this.lb_adminKey);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ManageProductKeyForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Key Management";
			this.Load += new System.EventHandler(this.ManageProductKeyForm_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

        }
        #endregion

        private void ManageProductKeyForm_Load( object sender, System.EventArgs e )
        {
            // scan through the rights to get the individual product keys
            RightsList rl = service.get_product_keys( SessionId, ProductId );
            // Rights and keycodes are parallel lists: code 1 is the admin key, 2 read/write and 3
            // read-only, and other codes are skipped. A repeated code overwrites, so rights [2, 1,
            // 2] with keycodes [a, b, c] leave RWKey c and AdminKey b. A key with no matching
            // right keeps whatever its box already held.
            for ( int i = 0; i < rl.right.Count; i++ )
            {
                switch ( (int)rl.right[i] )
                {
                    case 1: AdminKey = (string)rl.keycode[i];
                        break;
                    case 2: RWKey = (string)rl.keycode[i];
                        break;
                    case 3: ROKey = (string)rl.keycode[i];
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Backed by the read-only text box, not a field; a value set before Load can be
        /// overwritten by Load.
        /// </summary>
        public string AdminKey
        {
            get
            {
                return tx_adminKey.Text;
            }
            set
            {
                tx_adminKey.Text = value;
            }
        }
        public string RWKey
        {
            get
            {
                return tx_RWKey.Text;
            }
            set
            {
                tx_RWKey.Text = value;
            }
        }
        public string ROKey
        {
            get
            {
                return tx_ROKey.Text;
            }
            set
            {
                tx_ROKey.Text = value;
            }
        }
        public int ProductId
        {
            get
            {
                return m_product_id;
            }
            set
            {
                m_product_id = value;
            }
        }
        public int SessionId
        {
            get
            {
                return m_session_id;
            }
            set
            {
                m_session_id = value;
            }
        }
        /// <summary>
        /// Display only; it is not sent to the service.
        /// </summary>
        public string OurProductName
        {
            get
            {
                return tx_ProductName.Text;
            }
            set
            {
                tx_ProductName.Text = value;
            }
        }
        #region Events
        
        private void button1_Click( object sender, System.EventArgs e )
        {
            // Guid.ToString gives the 36-character hyphenated form, which becomes the new admin
            // key. It reaches the service only when Close is clicked.
            Guid key = Guid.NewGuid();
            AdminKey = key.ToString();
            tx_adminKey.Text = AdminKey;
        }
        private void button2_Click( object sender, System.EventArgs e )
        {
            Guid key = Guid.NewGuid();
            RWKey = key.ToString();
            tx_RWKey.Text = RWKey;
        }
        private void button3_Click( object sender, System.EventArgs e )
        {
            Guid key = Guid.NewGuid();
            ROKey = key.ToString();
            tx_ROKey.Text = ROKey;
        }
        /// <summary>
        /// Sends the current text of all three boxes, changed or not, as the product's keys.
        /// </summary>
        private void bu_close_Click( object sender, System.EventArgs e )
        {
            service.set_product_keys( SessionId, ProductId, AdminKey, RWKey, ROKey );
        }

        #endregion
    }
}
