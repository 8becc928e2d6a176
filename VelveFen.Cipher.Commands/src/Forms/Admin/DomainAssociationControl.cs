namespace VelveFen.Cipher.Commands.Forms {
    using System;
    using System.Collections;
    using VelveFen.Structures;

    /// <summary>
    /// Lists the organization's domains, to pick one to associate with a product.
    /// </summary>
    public class DomainAssociationControl : AssociationControl {
        public DomainAssociationControl(int productId) : base(productId) {
        }

        /// <summary>
        /// The id of the picked domain.
        /// </summary>
        public int selectedId {
            get {
                return ((nameId)allItemsControl.SelectedItem).id;
            }
        }

        protected override object[] populate() {
            DomainList domains = m_termService.get_org_domains(ServiceManager.ServiceProvider.SessionInfo.SessionID);
            ArrayList items = new ArrayList();
            for(int i = 0; i < domains.ids.Count; ++i)
                items.Add(new nameId(domains.names[i].ToString(), Convert.ToInt32(domains.ids[i])));
            return (nameId[])items.ToArray(typeof(nameId));
        }
    }
}
