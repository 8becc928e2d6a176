namespace VelveFen.Cipher.Commands.Forms {
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using VelveFen.Cipher.Core;
    using VelveFen.Cipher.Core.Services;
    using VelveFen.Cipher.Core.WebService;

    /// <summary>
    /// Master/detail base: a drop-down of master items above a list of the selected master's
    /// detail rows, with a context menu whose actions the subclass overrides. Choosing a master
    /// item refills the list.
    /// </summary>
    public class MasterAddRemoveControl : System.Windows.Forms.UserControl {
        protected VelveFenWebService m_termService;
        protected IEltarioServiceManager ServiceManager;
        protected object masterItem;
        private Label masterLabel = new Label();
        private ComboBox masterList = new ComboBox();
        private ListView detailList = new ListView();
        private ColumnHeader detailColumn = new ColumnHeader();
        private CheckBox chkShowInactives = new CheckBox();
        private ContextMenu contextMenu1 = new ContextMenu();
        protected MenuItem addMenuItem = new MenuItem("Add New Item");
        protected MenuItem modifyMenuItem = new MenuItem("Modify Item");
        protected MenuItem dividerMenuItem = new MenuItem("-");
        protected MenuItem activateMenuItem = new MenuItem("Activate Item");
        protected MenuItem deactivateMenuItem = new MenuItem("Deactivate Item");
        protected MenuItem divider2MenuItem = new MenuItem("-");
        protected MenuItem userMenuItem = new MenuItem("Access Manager");
        protected MenuItem keyMenuItem = new MenuItem("Key Manager");

        public MasterAddRemoveControl() {
            ServiceManager = CoreClassFactory.CreateServiceManager();
            // Without a session m_termService stays null, so subclass calls through it need a
            // session.
            if(ServiceManager.HasSession)
                m_termService = ServiceManager.ServiceProvider.SessionInfo.WebService;

            masterLabel.Location = new Point(7, 0);
            masterLabel.Size = new Size(305, 16);
            masterList.DropDownStyle = ComboBoxStyle.DropDownList;
            masterList.Location = new Point(7, 20);
            masterList.Width = 305;
            // Choosing a master item records it and refills the detail list.
            masterList.SelectedIndexChanged += delegate { handle_selected_master(masterList.SelectedItem); };
            detailColumn.Width = 300;
            detailList.Columns.Add(detailColumn);
            detailList.View = View.Details;
            detailList.FullRowSelect = true;
            detailList.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            detailList.Location = new Point(7, 48);
            detailList.Size = new Size(305, 240);
            detailList.ContextMenu = contextMenu1;
            chkShowInactives.Text = "Show Inactivated Items";
            chkShowInactives.Size = new Size(160, 24);
            // Toggling the box refills the list so populate can read show_inactive again.
            chkShowInactives.CheckedChanged += delegate { populate_contents(); };
            contextMenu1.MenuItems.AddRange(new MenuItem[] { addMenuItem, modifyMenuItem, dividerMenuItem,
                activateMenuItem, deactivateMenuItem, divider2MenuItem, userMenuItem, keyMenuItem });
            contextMenu1.Popup += new EventHandler(contextMenu1_Popup);
            addMenuItem.Click += delegate { handle_add_item(); };
            // Item actions run only with a row selected; Add always runs.
            modifyMenuItem.Click += delegate { if(aSelectedItem != null) handle_modify_item(aSelectedItem); };
            activateMenuItem.Click += delegate { if(aSelectedItem != null) handle_activate_item(aSelectedItem); };
            deactivateMenuItem.Click += delegate { if(aSelectedItem != null) handle_deactivate_item(aSelectedItem); };
            userMenuItem.Click += delegate { if(aSelectedItem != null) handle_user_item(aSelectedItem); };
            keyMenuItem.Click += delegate { if(aSelectedItem != null) handle_key_item(aSelectedItem); };
            this.Controls.AddRange(new Control[] { masterLabel, masterList, detailList, chkShowInactives });
            this.Size = new Size(320, 328);
            // The checkbox sits 5 pixels under the list: a list at top 48 with height 240 puts it
            // at 293.
            lineup_checkbox();
            this.Load += new EventHandler(MasterAddRemoveControl_Load);
        }

        /// <summary>
        /// Fills the master list; selecting its first item fills the detail list.
        /// </summary>
        private void MasterAddRemoveControl_Load(object sender, EventArgs e) {
            // Skipped in the designer so populateMaster is never called there.
            if(DesignMode)
                return;
            masterList.Items.AddRange(populateMaster());
            // Setting SelectedIndex to 0 raises SelectedIndexChanged, which fills the details.
            // With no master items the list is filled directly while masterItem is still null.
            if(masterList.Items.Count > 0)
                masterList.SelectedIndex = 0;
            else
                populate_contents();
        }

        protected void populate_contents() {
            // Clearing first keeps repeated refills from duplicating rows.
            detailList.Items.Clear();
            detailList.Items.AddRange(populate());
        }

        protected virtual void handle_selected_master(object master) {
            // masterItem is set before populate runs so populate sees the new master.
            masterItem = master;
            populate_contents();
        }

        /// <summary>
        /// By default there are no master items, so Load fills the details once with masterItem
        /// null.
        /// </summary>
        protected virtual object[] populateMaster() {
            return new object[] { };
        }

        protected virtual ListViewItem[] populate() {
            return new ListViewItem[] { };
        }

        protected virtual bool isActive(ListViewItem item) {
            return false;
        }

        protected virtual void contextMenu1_Popup(object sender, EventArgs e) {
        }

        protected virtual void handle_add_item() {
        }

        protected virtual void handle_modify_item(ListViewItem item) {
        }

        protected virtual void handle_activate_item(ListViewItem item) {
        }

        protected virtual void handle_deactivate_item(ListViewItem item) {
        }

        protected virtual void handle_user_item(ListViewItem item) {
        }

        protected virtual void handle_key_item(ListViewItem item) {
        }

        protected ListViewItem aSelectedItem {
            get {
                // Only the first selected row is used; null when none is selected.
                return detailList.SelectedItems.Count == 0 ? null : detailList.SelectedItems[0];
            }
        }

        public bool show_inactive {
            get {
                return chkShowInactives.Checked;
            }
        }

        public string banner {
            get {
                return detailColumn.Text;
            }
            set {
                detailColumn.Text = value;
            }
        }

        public string master_title {
            get {
                return masterLabel.Text;
            }
            set {
                masterLabel.Text = value;
            }
        }

        public int ListHeight {
            get {
                return detailList.Height;
            }
            set {
                detailList.Height = value;
                // Resizing or moving the list moves the checkbox with it.
                lineup_checkbox();
            }
        }

        public int ListTop {
            get {
                return detailList.Top;
            }
            set {
                detailList.Top = value;
                lineup_checkbox();
            }
        }

        private void lineup_checkbox() {
            chkShowInactives.Location = new Point(84, detailList.Bottom + 5);
        }
    }
}
