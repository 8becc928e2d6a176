/*
 * Fills an association list with the users of one organization and adds new users by sending an
 * invite. populate turns the organization's user list into name and id pairs. handle_new shows
 * AddUserForm, sends the invite, reloads the list and then selects the new login.
 */
namespace VelveFen.Cipher.Commands.Forms {
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Windows.Forms;
    using VelveFen.Structures;

    public class UserAssociationControl : AssociationControl {
        private System.ComponentModel.IContainer components;

        public UserAssociationControl(int _parent) : base(_parent) {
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
            this.components = new System.ComponentModel.Container();
        }
        #endregion

        protected override void handle_new() {
            using(AddUserForm euf = new AddUserForm(m_termService, ServiceManager, orgid)) {
                if(euf.ShowDialog(this) != DialogResult.OK)
                    return;

                int[] grps = euf.Groups;
                // Only an OK result from the dialog reaches this call; the invite uses the current
                // session id, the organization id and the group ids picked in the form.
                m_termService.invite_user(ServiceManager.ServiceProvider.SessionInfo.SessionID, euf.Login, euf.Email, orgid, grps);
                // Reloading must come before the lookup below, otherwise the new login would not
                // yet be in the list to select.
                populate_contents();
                int ndx = allItemsControl.FindStringExact(euf.Login);
                allItemsControl.SelectedIndex = ndx;
            }
        }

        /// <summary>
        /// Entries pair names with user_ids. The loop count comes from users.ids, so names and
        /// user_ids must be at least as long as ids.
        /// </summary>
        protected override object[] populate() {
            OrgUserList users = m_termService.get_org_users(ServiceManager.ServiceProvider.SessionInfo.SessionID,orgid);
            ArrayList object_names = new ArrayList();
            // With three ids, the entries are built from names[0..2] and user_ids[0..2], and each
            // user id is converted with Convert.ToInt32.
            for(int i = 0; i < users.ids.Count; ++i) {
                object_names.Add(new nameId(users.names[i].ToString(), Convert.ToInt32(users.user_ids[i])));
            }
            return (nameId[])object_names.ToArray(typeof(nameId));
        }
    }
}
