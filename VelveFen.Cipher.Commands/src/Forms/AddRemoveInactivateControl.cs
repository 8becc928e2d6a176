/*
 * Base list control that shows rows in a single-column ListView with a right-click menu and a
 * show-inactive checkbox, and routes menu actions to virtual handlers. Subclasses override
 * populate to build rows and the handle_* methods to act on the selected row; the base handlers
 * have empty bodies. populate_contents clears the list and adds populate's rows. It runs on Load
 * outside the designer and whenever the checkbox changes, and subclass handlers call it after each
 * change. The menu's Popup event calls the virtual contextMenu1_Popup, so each subclass decides
 * which items are enabled or visible.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using VelveFen.Cipher.Core;
using VelveFen.Cipher.Core.WebService;
using VelveFen.Cipher.Core.Services;
using VelveFen.Structures;

namespace VelveFen.Cipher.Commands.Forms
{
	public class AddRemoveInactivateControl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.ListView listViewItems;
		private System.Windows.Forms.ColumnHeader itemName;
		private System.Windows.Forms.ImageList imageList;
		private System.Windows.Forms.ContextMenu contextMenu1;
		protected System.Windows.Forms.MenuItem mnuAddItem;
		protected System.Windows.Forms.MenuItem mnuModifyItem;
		protected System.Windows.Forms.MenuItem mnuDivider;
		protected System.Windows.Forms.MenuItem mnuActivate;
		protected System.Windows.Forms.MenuItem mnuDeactivate;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
        protected VelveFen.Cipher.Core.WebService.VelveFenWebService m_webservice;
        protected System.Windows.Forms.CheckBox m_fChkShowInactives;
        protected System.Windows.Forms.MenuItem mnuKM;
        protected System.Windows.Forms.MenuItem mnuAM;
        protected System.Windows.Forms.MenuItem mnuDivider2;
        protected VelveFen.Cipher.Core.Services.IEltarioServiceManager m_service_manager;
		public AddRemoveInactivateControl()
		{
			InitializeComponent();
            // m_webservice is assigned only here. It is taken from the session if one exists at
            // construction, and is null otherwise.
            m_service_manager = CoreClassFactory.CreateServiceManager();
            if (m_service_manager.HasSession)
            {
                m_webservice = m_service_manager.ServiceProvider.SessionInfo.WebService;
            }
            else
                m_webservice = null;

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

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddRemoveInactivateControl));
			this.listViewItems = new System.Windows.Forms.ListView();
			this.itemName = new System.Windows.Forms.ColumnHeader();
			this.contextMenu1 = new System.Windows.Forms.ContextMenu();
			this.mnuAddItem = new System.Windows.Forms.MenuItem();
			this.mnuModifyItem = new System.Windows.Forms.MenuItem();
			this.mnuDivider = new System.Windows.Forms.MenuItem();
			this.mnuActivate = new System.Windows.Forms.MenuItem();
			this.mnuDeactivate = new System.Windows.Forms.MenuItem();
            this.mnuDivider2 = new System.Windows.Forms.MenuItem();
            this.mnuKM = new System.Windows.Forms.MenuItem();
            this.mnuAM = new System.Windows.Forms.MenuItem();
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.m_fChkShowInactives = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// listViewItems
			// 
			this.listViewItems.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.listViewItems.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							 this.itemName});
			this.listViewItems.ContextMenu = this.contextMenu1;
			this.listViewItems.FullRowSelect = true;
			this.listViewItems.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.listViewItems.Location = new System.Drawing.Point(7, 16);
			this.listViewItems.Name = "listViewItems";
			this.listViewItems.Size = new System.Drawing.Size(305, 272);
			this.listViewItems.SmallImageList = this.imageList;
			this.listViewItems.TabIndex = 0;
			this.listViewItems.UseCompatibleStateImageBehavior = false;
			this.listViewItems.View = System.Windows.Forms.View.Details;
			// 
			// itemName
			// 
			this.itemName.Text = "Item Name";
			this.itemName.Width = 320;
			// 
			// contextMenu1
			// 
			this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.mnuAddItem,
																						 this.mnuModifyItem,
																						 this.mnuDivider,
																						 this.mnuActivate,
																						 this.mnuDeactivate,
																						 this.mnuDivider2,
																						 this.mnuKM,
																						 this.mnuAM});
			this.contextMenu1.Popup += new System.EventHandler(this.contextMenu1_Popup);
			// 
			// mnuAddItem
			// 
			this.mnuAddItem.Index = 0;
			this.mnuAddItem.Text = "Add New Item";
			this.mnuAddItem.Click += new System.EventHandler(this.mnuAddItem_Click);
			// 
			// mnuModifyItem
			// 
			this.mnuModifyItem.Index = 1;
			this.mnuModifyItem.Text = "Modify Item";
			this.mnuModifyItem.Click += new System.EventHandler(this.mnuModifyItem_Click);
			// 
			// mnuDivider
			// 
			this.mnuDivider.Index = 2;
			this.mnuDivider.Text = "-";
			// 
			// mnuActivate
			// 
			this.mnuActivate.Index = 3;
			this.mnuActivate.Text = "Activate Item";
			this.mnuActivate.Click += new System.EventHandler(this.mnuActivate_Click);
			// 
			// mnuDeactivate
			// 
			this.mnuDeactivate.Index = 4;
			this.mnuDeactivate.Text = "Deactivate Item";
			this.mnuDeactivate.Click += new System.EventHandler(this.mnuDeactivate_Click);
			// 
			// mnuDivider2
			// 
			this.mnuDivider2.Index = 5;
			this.mnuDivider2.Text = "-";
			this.mnuDivider2.Visible = false;
			// 
			// mnuKM
			// 
			this.mnuKM.Index = 6;
			this.mnuKM.Text = "Key Manager";
			this.mnuKM.Click += new System.EventHandler(this.mnuKM_Click);
			this.mnuKM.Visible = false;
			// 
			// mnuAM
			// 
			this.mnuAM.Index = 7;
			this.mnuAM.Text = "Access Manager";
			this.mnuAM.Click += new System.EventHandler(this.mnuAM_Click);
			this.mnuAM.Visible = false;
			// 
			// imageList
			// 
			this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
			this.imageList.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList.Images.SetKeyName(0, "");
			// 
			// m_fChkShowInactives
			// 
			this.m_fChkShowInactives.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.m_fChkShowInactives.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.m_fChkShowInactives.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_fChkShowInactives.Location = new System.Drawing.Point(84, 296);
			this.m_fChkShowInactives.Name = "chkShowInactives";
			this.m_fChkShowInactives.Size = new System.Drawing.Size(152, 24);
			this.m_fChkShowInactives.TabIndex = 1;
			this.m_fChkShowInactives.Text = "Show Inactivated Items";
			this.m_fChkShowInactives.Visible = false;
			this.m_fChkShowInactives.CheckedChanged += new System.EventHandler(this.m_fChkShowInactives_CheckedChanged);
			// 
			// AddRemoveInactivateControl
			// 
			this.Controls.Add(this.m_fChkShowInactives);
			this.Controls.Add(this.listViewItems);
			this.Name = "AddRemoveInactivateControl";
			this.Size = new System.Drawing.Size(320, 328);
			this.Load += new System.EventHandler(this.AddRemoveInactivateControl_Load);
			this.ResumeLayout(false);

		}
		#endregion

		protected virtual void handle_add_item()
		{
		}

		protected virtual void handle_modify_item(ListViewItem item)
		{
		}

		protected virtual void handle_activate_item(ListViewItem item)
		{
		}

		protected virtual void handle_deactivate_item(ListViewItem item)
		{
		}

        protected virtual void handle_group_item(ListViewItem item)
		{
		}
        protected virtual void handle_user_item(ListViewItem item)
		{
		}
        protected virtual void handle_key_item(ListViewItem item)
		{
		}
        protected virtual void handle_rights_item(ListViewItem item)
        {
        }

		protected virtual void contextMenu1_Popup(object sender, System.EventArgs e)
		{
		}

		protected virtual bool isActive(ListViewItem item)
		{
			return false;
		}

		private void mnuAddItem_Click(object sender, System.EventArgs e)
		{
			handle_add_item();
		}

		private void mnuActivate_Click(object sender, System.EventArgs e)
		{
			// Each menu click is ignored when no row is selected, so the handlers always receive a
			// non-null item.
			if (selected_item == null) return;
			handle_activate_item(selected_item);
		}

		private void mnuDeactivate_Click(object sender, System.EventArgs e)
		{
			if (selected_item == null) return;
			handle_deactivate_item(selected_item);
		}

		private void mnuModifyItem_Click(object sender, System.EventArgs e)
		{
			if (selected_item == null) return;
			handle_modify_item(selected_item);
		}

		protected virtual ListViewItem[] populate()
		{
			return null;
		}

		private void AddRemoveInactivateControl_Load(object sender, System.EventArgs e)
		{
            // In the designer, no rows are loaded and populate is never called.
            if (DesignMode)
                return;
            populate_contents();
		}

		private void lineup_checkbox()
		{
			// Keeps the checkbox 5 pixels below the list. With the designer's top of 16 and height
			// of 272, the list ends at 288, so the checkbox moves to 293.
			m_fChkShowInactives.Top = listViewItems.Bottom + 5;
		}

		public int ListHeight
		{
			get
			{
				return listViewItems.Height;
			}
			set
			{
				listViewItems.Height = value;
				lineup_checkbox();
			}
		}

		public int ListTop
		{
			get
			{
				return listViewItems.Top;
			}
			set
			{
				listViewItems.Top = value;
				lineup_checkbox();
			}
		}

		protected ListViewItem selected_item
		{
			get
			{
				// Only the first selected row is used. The property returns null when nothing is
				// selected.
				if (listViewItems.SelectedItems.Count == 0)
					return null;
				else
					return listViewItems.SelectedItems[0];
			}
		}

		public string banner
		{
			get
			{
				return itemName.Text;
			}
			set
			{
				// Renames the single column header. Subclasses set it from their own
				// InitializeComponent.
				itemName.Text = value;
			}
		}

		protected string[] get_collection()
		{
			ArrayList texts = new ArrayList();
			// Collects the column-0 text of each row, in list order.
			for (int i = 0; i < listViewItems.Items.Count; i++)
				texts.Add(listViewItems.Items[i].Text);
			return (string[])texts.ToArray(typeof(string));
		}

		protected void populate_contents()
		{
            // Rows are rebuilt from scratch on every call, so any selection is lost after a
            // refresh.
            listViewItems.Items.Clear();
            listViewItems.Items.AddRange(populate());
		}

		private void m_fChkShowInactives_CheckedChanged(object sender, System.EventArgs e)
		{
			populate_contents();
		}

        private void mnuGroups_Click(object sender, System.EventArgs e)
        {
            if (selected_item == null)
                return;
            handle_group_item(selected_item);
        }
        private void mnuAM_Click(object sender, System.EventArgs e)
        {
            if (selected_item == null)
                return;
            handle_user_item(selected_item);
        }
        private void mnuKM_Click(object sender, System.EventArgs e)
        {
            if (selected_item == null)
                return;
            handle_key_item(selected_item);
        }
        private void mnuRights_Click(object sender, System.EventArgs e)
        {
            if (selected_item == null)
                return;
            handle_rights_item(selected_item);
        }

		public bool show_inactive
		{
			get
			{
				// populate implementations read this value to decide whether inactive rows are
				// included.
				return m_fChkShowInactives.Checked;
			}
		}
	}
}
