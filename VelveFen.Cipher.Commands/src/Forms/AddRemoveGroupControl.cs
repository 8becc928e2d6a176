/*
 * Lists the security groups of one organization and lets the user add, rename, activate,
 * deactivate and open the member list of a group. The organization id comes from the hosting
 * GroupListForm. Each action calls the web service with the session id and then calls
 * populate_contents, which clears the list and refills it from populate. Rows carry name, id and
 * state in sub-items 0 to 2, and every handler reads the id back from sub-item 1, so populate and
 * the handlers must keep the same layout.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using VelveFen.Cipher.Core;
using VelveFen.Cipher.Core.Services;
using VelveFen.Cipher.Core.WebService;
using VelveFen.Structures;

namespace VelveFen.Cipher.Commands.Forms
{
	public class AddRemoveGroupControl : AddRemoveInactivateControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public AddRemoveGroupControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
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
			this.SuspendLayout();
			// 
			// m_fChkShowInactives
			// 
			this.m_fChkShowInactives.Name = "chkShowInactives";
			// 
			// banner
			// 
			this.banner = "Security Group";
			// 
			// AddRemoveGroupControl
			// 
			this.Name = "AddRemoveGroupControl";
			this.ResumeLayout(false);

		}
		#endregion
        protected override bool isActive(ListViewItem item)
        {
            // Only the exact text "Y" counts as active.
            string state = item.SubItems[2].Text;
            return (state == "Y");
        }

        protected override ListViewItem[] populate()
        {
            int l_orgId = ((GroupListForm)base.ParentForm).OrganizationId;
            OrgGroupList groups = m_webservice.get_org_groups(m_service_manager.ServiceProvider.SessionInfo.SessionID, l_orgId);
			ArrayList rows = new ArrayList();
            for (int i = 0; i < groups.ids.Count; i++)
			{
				string[] sa = new string[] { (string)groups.names[i], ((int)groups.ids[i]).ToString(), ((string)groups.states[i]) };
				ListViewItem item = new ListViewItem(sa, -1);
				// Inactive groups are struck through even when shown. With show_inactive off, they
				// are dropped from the list entirely.
				if (sa[2] != "Y")
					item.SubItems[0].Font = new Font(base.Font, FontStyle.Strikeout);
				if (show_inactive || sa[2] == "Y")
					rows.Add(item);
			}
			return (ListViewItem[])rows.ToArray(typeof(ListViewItem));
        }

		protected override void contextMenu1_Popup(object sender, System.EventArgs e)
		{
			// Each item needs a live session. For a selected row, Activate and Deactivate exclude
			// each other because both test isActive. For example, a selected row with state "N"
			// enables Modify, Activate and Access Manager, but not Deactivate.
			mnuAddItem.Enabled = m_service_manager.HasSession;
			mnuModifyItem.Enabled =	selected_item != null && m_service_manager.HasSession;
			mnuActivate.Enabled = selected_item != null && !isActive(selected_item) && m_service_manager.HasSession;
			mnuDeactivate.Enabled = selected_item != null && isActive(selected_item) && m_service_manager.HasSession;
			mnuAM.Enabled = selected_item != null && m_service_manager.HasSession;
		}

		protected override void handle_activate_item(ListViewItem item)
		{
			int id = Convert.ToInt32(item.SubItems[1].Text);
            m_webservice.set_active_state_org_group_by_id(m_service_manager.ServiceProvider.SessionInfo.SessionID, id, true);
			populate_contents();
		}

		protected override void handle_deactivate_item(ListViewItem item)
		{
			int id = Convert.ToInt32(item.SubItems[1].Text);
            m_webservice.set_active_state_org_group_by_id(m_service_manager.ServiceProvider.SessionInfo.SessionID, id, false);
			populate_contents();
		}

		protected override void handle_add_item()
		{
			using (AddGroupForm f = new AddGroupForm())
			{
                f.OrganizationId = ((GroupListForm)base.ParentForm).OrganizationId;
				// Returning inside the using block still disposes the dialog. On cancel, nothing
				// is sent and the list is not reloaded.
				if (f.ShowDialog(this) != DialogResult.OK) return;
                m_webservice.add_org_group(m_service_manager.ServiceProvider.SessionInfo.SessionID, f.OrganizationId, f.GroupName);
				populate_contents();
			}
		}

		protected override void handle_modify_item(ListViewItem item)
		{
			using (EditGroupForm f = new EditGroupForm())
			{
                f.OrganizationId = ((GroupListForm)base.ParentForm).OrganizationId;
				// The id is parsed before the dialog opens, so a bad id fails before the user
				// edits anything. The current name prefills the dialog.
				int id = Convert.ToInt32(item.SubItems[1].Text);
                f.GroupName = item.SubItems[0].Text;
				if (f.ShowDialog(this) != DialogResult.OK) return;
                m_webservice.update_org_group(m_service_manager.ServiceProvider.SessionInfo.SessionID, id, f.GroupName);
				populate_contents();
			}
		}

        /// <summary>
        /// Reached through the Access Manager menu item. Opens the member list for this group and
        /// passes both the organization id and the group id, because that list resolves its
        /// org-group id from the pair. The dialog result changes nothing here.
        /// </summary>
        protected override void handle_user_item(ListViewItem item)
        {
            int id = Convert.ToInt32(item.SubItems[1].Text);
            int orgId = ((GroupListForm)ParentForm).OrganizationId;
            using (OrgGroupUserListForm f = new OrgGroupUserListForm())
            {
                f.OrgId = orgId;
                f.GroupId = id;
                if (f.ShowDialog(this) != DialogResult.OK) return;
            }
        }
	}
}
