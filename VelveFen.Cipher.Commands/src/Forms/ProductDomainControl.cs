namespace VelveFen.Cipher.Commands.Forms {
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using VelveFen.Structures;
    using VelveFen.Cipher.Core.Forms;
    using VelveFen.Structures;


    /// <summary>
    /// Master/detail editor: the master list holds active products and the detail list holds the
    /// domains linked to the selected product. ParentForm must be a ProductDomainForm, which
    /// supplies OrgId and CurrentProdId.
    /// </summary>
    public class ProductDomainControl : MasterAddRemoveControl {
        private System.ComponentModel.IContainer components;

        public ProductDomainControl() {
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

        #region Component Designer generated code
        
        void InitializeComponent() {
            this.banner = "Associated Domains";
            this.master_title = "Products";
            this.Name = "ProductDomainControl";
        }
        #endregion

        /// <summary>
        /// The domain is linked to the selected product only when the dialog returns OK. The list
        /// is then reloaded so the new row appears.
        /// </summary>
        protected override void handle_add_item() {
            nameId n = (nameId)masterItem;

            DomainAssociationControl dac = new DomainAssociationControl(n.id);
            using (AssociationForm af = new AssociationForm(dac, "Domain Association")) {
                if (af.ShowDialog() != DialogResult.OK)
                    return;
                m_termService.assoc_prod_domain(ServiceManager.ServiceProvider.SessionInfo.SessionID, n.id, dac.selectedId);
                populate_contents();
            }
        }

        /// <summary>
        /// Detail rows keep the domain id as text in sub-item 1. It is parsed back here, so the
        /// column order built in populate must not change.
        /// </summary>
        protected override void handle_activate_item(ListViewItem item) {
            int orgId = ((ProductDomainForm)ParentForm).OrgId;
            nameId n = (nameId)masterItem;
            int prodId = n.id;
            int domainId = Convert.ToInt32(item.SubItems[1].Text);
            m_termService.set_active_state_org_product_domain(ServiceManager.ServiceProvider.SessionInfo.SessionID, orgId, prodId, domainId, true);
            populate_contents();
        }

        protected override void handle_deactivate_item(ListViewItem item) {
            int orgId = ((ProductDomainForm)ParentForm).OrgId;
            nameId n = (nameId) masterItem;
            int prodId = n.id;
            int domainId = Convert.ToInt32(item.SubItems[1].Text);
            m_termService.set_active_state_org_product_domain(ServiceManager.ServiceProvider.SessionInfo.SessionID, orgId, prodId, domainId, false);
            populate_contents();
        }

        /// <summary>
        /// Opens the domain editor prefilled with the row's name and id. Nothing is sent to the
        /// service unless the editor returns OK.
        /// </summary>
        protected override void handle_modify_item(ListViewItem item) {
            int domainId = Convert.ToInt32(item.SubItems[1].Text);
            using(EditDomainForm edf = new EditDomainForm()) {
                edf.DomainName = item.SubItems[0].Text;
                edf.DomainId = domainId;
                edf.DomainLang = ServiceManager.ServiceProvider.SessionInfo.SessionData.docLangID;

                if(edf.ShowDialog() != DialogResult.OK)
                    return;

                m_termService.update_domain(ServiceManager.ServiceProvider.SessionInfo.SessionID, domainId, edf.DomainName, "");
                populate_contents();
            }
        }

        protected override void handle_user_item(ListViewItem item) {
            using(DomainUserListForm dulf = new DomainUserListForm()) {
                dulf.DomainId = Convert.ToInt32(item.SubItems[1].Text);
                if(dulf.ShowDialog(this) != DialogResult.OK)
                    return;
            }
        }

        protected override void handle_key_item(ListViewItem item) {
            using(ManageDomainKeyForm mdkf = new ManageDomainKeyForm(m_termService)) {
                mdkf.DomainName = item.SubItems[0].Text;
                mdkf.DomainId = Convert.ToInt32(item.SubItems[1].Text);
                mdkf.SessionId = ServiceManager.ServiceProvider.SessionInfo.SessionID;
                if(mdkf.ShowDialog(this) != DialogResult.OK)
                    return;
            }
        }

        protected override void handle_selected_master(Object master) {
             base.handle_selected_master(master);
        }

        /// <summary>
        /// A row is active only when its third column is exactly "Y". Any other flag, including "y"
        /// or empty, counts as inactive.
        /// </summary>
        protected override bool isActive(ListViewItem item) {
            string state = item.SubItems[2].Text;
            return (state == "Y");
        }

        /// <summary>
        /// Builds detail rows for the selected product from the session hierarchy, whose parallel
        /// lists share one index. Returns an empty array when no product is selected.
        /// </summary>
        protected override ListViewItem[] populate() {
            if(masterItem == null)
                return new ListViewItem[] { };

            nameId prod = (nameId) masterItem;
            int orgId = ((ProductDomainForm)ParentForm).OrgId;

            ArrayList items = new ArrayList();
            ArrayList added = new ArrayList();
            DomainHierarchy hierarchy = m_termService.get_session_hierarchy(ServiceManager.ServiceProvider.SessionInfo.SessionID);
            // A null ids list is treated as empty, so the loop runs zero times.
            if(hierarchy.ids == null)
                hierarchy.ids = new ArrayList();

            // A domain listed several times for this product gives one row. The first entry's name
            // and flag win.
            for(int i = 0; i < hierarchy.ids.Count; ++i) {
                if(((int)hierarchy.productids[i]) == prod.id &&
                    (added.IndexOf(hierarchy.domainids[i]) < 0)) {
                    string[] sa = new string[] { hierarchy.domainnames[i].ToString(), hierarchy.domainids[i].ToString(), hierarchy.activeflags[i].ToString() };
                    ListViewItem lvi = new ListViewItem(sa, -1);
                    // Inactive domains are set in italics. They only appear when show_inactive is
                    // set.
                    if(sa[2] != "Y")
                        lvi.SubItems[0].Font = new Font(Font, FontStyle.Italic);
                    if(show_inactive || (sa[2] == "Y"))
                        items.Add(lvi);
                    // A domain is recorded as added even when it is hidden, so a later duplicate
                    // entry cannot bring it back.
                    added.Add(hierarchy.domainids[i]);
                }
            }
            return (ListViewItem[]) items.ToArray(typeof(ListViewItem));
        }

        /// <summary>
        /// Every menu item starts disabled, and at most modifyMenuItem is turned back on. With a
        /// session and a selected row, the rights to that domain replace the product rights.
        /// </summary>
        protected override void contextMenu1_Popup(object sender, System.EventArgs e) {
            int rights = 0;
            dividerMenuItem.Enabled = false;
            divider2MenuItem.Enabled = false;
            addMenuItem.Enabled = false;
            modifyMenuItem.Enabled = false;
            activateMenuItem.Enabled = false;
            deactivateMenuItem.Enabled = false;
            // The product rights apply only while a product is selected in the master list.
            if(masterItem != null) {
                nameId n = (nameId) masterItem;
                int prodId = n.id;
                rights = m_termService.rights_to_product(ServiceManager.ServiceProvider.SessionInfo.SessionID, prodId);
            }
            
            if(ServiceManager.HasSession && aSelectedItem != null){
                int domain = Convert.ToInt32(aSelectedItem.SubItems[1].Text);
                rights = m_termService.rights_to_domain(ServiceManager.ServiceProvider.SessionInfo.SessionID, domain);
            }
            // Only rights 1 and 2 enable Modify, and only with a selected row. Values 0, 3 and 4,
            // or any other value, leave every item disabled.
            switch(rights) {
                case 1 :
                    if(aSelectedItem != null)
                        modifyMenuItem.Enabled = true;
                    break;
                case 2 :
                    if(aSelectedItem != null)
                        modifyMenuItem.Enabled = true;
                    break;
                case 3 :
                case 0 :
                case 4 : 
                    break;
            }
        }

        /// <summary>
        /// Lists only products whose state is "Y". The form's current product is inserted at the
        /// front, so ids 3, 5, 7 with current 5 give 5, 3, 7.
        /// </summary>
        protected override object[] populateMaster() {
            ProductList pl = m_termService.get_products(ServiceManager.ServiceProvider.SessionInfo.SessionID);
            ArrayList products = new ArrayList();
            int ci = ((ProductDomainForm)ParentForm).CurrentProdId;
            for (int i = 0; i < pl.ids.Count; ++i) {
                if (((string)pl.states[i]) == "Y")
                    if (Convert.ToInt32(pl.ids[i]) == ci)
                        products.Insert(0, new nameId(pl.names[i].ToString(), Convert.ToInt32(pl.ids[i])));
                    else
                        products.Add(new nameId(pl.names[i].ToString(), Convert.ToInt32(pl.ids[i])));
            }
            return (nameId[])products.ToArray(typeof(nameId));
        }
    }
}
