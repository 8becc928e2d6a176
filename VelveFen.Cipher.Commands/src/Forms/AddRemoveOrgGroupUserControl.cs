/*
 * Lists the members of one organization group. populate takes the organization and group ids from
 * the hosting OrgGroupUserListForm and resolves them to a single org-group id with one web service
 * call. It then fetches that group's users with a second call. Rows hold user id, group id and
 * state, so the visible text is the user id rather than a name.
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
	public class AddRemoveOrgGroupUserControl : AddRemoveInactivateControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public AddRemoveOrgGroupUserControl()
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
			this.banner = "Users";
			// 
			// AddRemoveOrgGroupUserControl
			// 
			this.Name = "AddRemoveOrgGroupUserControl";
			this.ResumeLayout(false);

		}
		#endregion
		protected override bool isActive(ListViewItem item)
        {
			string state = item.SubItems[2].Text;
			return (state == "Y");
		}

		protected override void handle_activate_item(ListViewItem item)
		{
			int id = Convert.ToInt32(item.SubItems[1].Text);
			populate_contents();
		}

		protected override void handle_add_item()
		{
			base.handle_add_item ();
		}

		protected override void handle_deactivate_item(ListViewItem item)
		{
			base.handle_deactivate_item (item);
		}

		protected override void handle_group_item(ListViewItem item)
		{
			base.handle_group_item (item);
		}

		protected override void handle_modify_item(ListViewItem item)
		{
			base.handle_modify_item (item);
		}
		protected override ListViewItem[] populate()
		{
			UserGroupList members;

			// Both casts assume the control is hosted on an OrgGroupUserListForm.
			// AddRemoveGroupControl sets that form's OrgId and GroupId before showing it.
			int l_orgId = ((OrgGroupUserListForm)base.ParentForm).OrgId;
			int l_groupId = ((OrgGroupUserListForm)base.ParentForm).GroupId;
			int l_orggroupId = m_webservice.get_org_group_id(m_service_manager.ServiceProvider.SessionInfo.SessionID, l_orgId, l_groupId);

			members = m_webservice.get_org_group_users(m_service_manager.ServiceProvider.SessionInfo.SessionID, l_orggroupId);
			ArrayList rows = new ArrayList();
			for (int i = 0; i < members.ids.Count; i++)
			{
				// Column 0 holds the user id and column 1 the group id. State stays at sub-item 2,
				// so isActive and the strike-through test work as in the other lists.
				string[] sa = new string[] { ((int)members.ids[i]).ToString(), members.group_ids[i].ToString(), ((string)members.states[i]) };
				ListViewItem item = new ListViewItem(sa, -1);
				if (sa[2] != "Y")
					item.SubItems[0].Font = new Font(base.Font, FontStyle.Strikeout);
				if (show_inactive || sa[2] == "Y")
					rows.Add(item);
			}
			return (ListViewItem[])rows.ToArray(typeof(ListViewItem));
		}

		protected override void contextMenu1_Popup(object sender, System.EventArgs e)
		{
			// Enabled states follow the same session, selection and isActive rules as the group
			// list. Access Manager is hidden here instead of disabled.
			mnuAddItem.Enabled = m_service_manager.HasSession;
			mnuModifyItem.Enabled = selected_item != null && m_service_manager.HasSession;
			mnuActivate.Enabled = selected_item != null && !isActive(selected_item) && m_service_manager.HasSession;
			mnuDeactivate.Enabled = selected_item != null && isActive(selected_item) && m_service_manager.HasSession;
            mnuAM.Visible = false;
		}
	}
}
