/*
 * Holds a product id and an organization id given to its constructor and exposes them through
 * read-only properties, while hosting a ProductDomainControl above a Close button in a fixed-size
 * window. The ids are not passed to the control in this code, so anything that needs them must
 * read CurrentProdId or OrgId.
 */
namespace VelveFen.Cipher.Commands.Forms {
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using VelveFen.Cipher.Core.Services;
	using VelveFen.Cipher.Core;

	public class ProductDomainForm : System.Windows.Forms.Form {
		private VelveFen.Cipher.Commands.Forms.ProductDomainControl productDomainControl1;
		private System.Windows.Forms.Button btnClose;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;

		/// <summary>
		/// Set only by the constructor, so both values stay fixed for the life of the form.
		/// </summary>
		int prodId, orgId;

		public ProductDomainForm( int _prodId, int _orgId) {
			prodId = _prodId;
			orgId = _orgId;
			// Required for Windows Form Designer support
			InitializeComponent();
		}

		public int CurrentProdId {
			get {
				return prodId;
			}
		}

		public int OrgId {
			get {
				return orgId;
			}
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ProductDomainForm));
			this.productDomainControl1 = new VelveFen.Cipher.Commands.Forms.ProductDomainControl();
			this.btnClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// productDomainControl1
			// 
			this.productDomainControl1.banner = "Associated Domains";
			this.productDomainControl1.ListHeight = 210;
			this.productDomainControl1.ListTop = 75;
			this.productDomainControl1.Location = new System.Drawing.Point(24, 16);
			this.productDomainControl1.master_title = "Products";
			this.productDomainControl1.Name = "productDomainControl1";
			this.productDomainControl1.Size = new System.Drawing.Size(320, 320);
			this.productDomainControl1.TabIndex = 0;
			// 
			// btnClose
			// 
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnClose.Location = new System.Drawing.Point(264, 360);
			this.btnClose.Name = "btnClose";
			this.btnClose.TabIndex = 1;
			this.btnClose.Text = "Close";
			// 
			// ProductDomainForm
			// 
			this.AcceptButton = this.btnClose;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(368, 421);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.productDomainControl1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ProductDomainForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Associate Domains with Products";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
