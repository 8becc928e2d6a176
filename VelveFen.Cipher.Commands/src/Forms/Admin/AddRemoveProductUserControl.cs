using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using VelveFen.Structures;

namespace VelveFen.Cipher.Commands.Forms
{
	/// <summary>
	/// Lists the users of the organization held by the ProductUserListForm parent. Rows hold name,
	/// user id and state as sub-items 0 to 2. The list offers no actions.
	/// </summary>
	public class AddRemoveProductUserControl : AddRemoveInactivateControl
	{
		protected override ListViewItem[] populate()
		{
			int orgId = ((ProductUserListForm)ParentForm).OrgId;
			OrgUserList users = m_webservice.get_org_users(m_service_manager.ServiceProvider.SessionInfo.SessionID, orgId);
			ArrayList rows = new ArrayList();
			for (int i = 0; i < users.ids.Count; i++)
			{
				string[] sa = new string[] { (string)users.names[i], Convert.ToInt32(users.user_ids[i]).ToString(), (string)users.states[i] };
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
			foreach (MenuItem m in new MenuItem[] { mnuAddItem, mnuModifyItem, mnuDivider, mnuActivate, mnuDeactivate, mnuDivider2, mnuKM, mnuAM })
				m.Visible = false;
		}
	}
}
