/*
 * Lists the organizations the session acts on behalf of and lets the user add, edit, activate and
 * deactivate them, and open an organization's groups, users and keys. populate stores seven values
 * per row, and the handlers read them back by sub-item index: the id from 1, the state from 2, and
 * the edit fields from 3 to 6. Before the menu opens, contextMenu1_Popup asks the web service what
 * rights the session has to the selected organization and enables items from that answer. Every
 * change is followed by populate_contents, so the list reflects the server.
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
	public class AddRemoveOrgControl : AddRemoveInactivateControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public AddRemoveOrgControl()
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

		protected override void handle_activate_item(ListViewItem item)
		{
			int id = Convert.ToInt32(item.SubItems[1].Text);
			m_webservice.set_active_state_org(m_service_manager.ServiceProvider.SessionInfo.SessionID, id, true);
			populate_contents();
		}

		protected override void handle_add_item()
		{
			using (AddOrgForm f = new AddOrgForm())
			{
				if (f.ShowDialog(this) != DialogResult.OK) return;
                // Name, location, both prefixes and the MT URL come from the dialog. The third
                // argument is the fixed string "OnBehalf".
                m_webservice.add_org(m_service_manager.ServiceProvider.SessionInfo.SessionID,
					f.OrgName, f.OrgLocation, "OnBehalf", f.OrgProdPrefix, f.OrgContentPrefix, f.OrgMTURL);

				populate_contents();
			}
		}

		protected override void handle_deactivate_item(ListViewItem item)
		{
			int id = Convert.ToInt32(item.SubItems[1].Text);
			m_webservice.set_active_state_org(m_service_manager.ServiceProvider.SessionInfo.SessionID, id, false);
			populate_contents();
		}

		protected override void handle_group_item(ListViewItem item)
		{
			using (GroupListForm f = new GroupListForm())
			{
				// Opens the group list for this organization. AddRemoveGroupControl reads
				// OrganizationId back from this form.
				f.OrganizationId = Convert.ToInt32(item.SubItems[1].Text);
				if (f.ShowDialog(this) != DialogResult.OK) return;
			}
		}

		protected override void handle_user_item(ListViewItem item)
		{
			using (OrgUserListForm f = new OrgUserListForm())
			{
				f.OrgId = Convert.ToInt32(item.SubItems[1].Text);
				if (f.ShowDialog(this) != DialogResult.OK) return;
			}
		}

		protected override void handle_key_item(ListViewItem item)
		{
            // The key form receives the web service and session id directly, plus the row's name
            // and id.
            using (ManageOrgKeyForm f = new ManageOrgKeyForm(m_webservice))
			{
				f.OrgName = item.SubItems[0].Text;
				f.OrgId = Convert.ToInt32(item.SubItems[1].Text);
                f.SessionId = m_service_manager.ServiceProvider.SessionInfo.SessionID;
				if (f.ShowDialog(this) != DialogResult.OK) return;
			}
		}

		protected override void handle_modify_item(ListViewItem item)
		{
			using (AddOrgForm f = new AddOrgForm())
			{
				// The dialog is prefilled from sub-items 0 and 3 to 6, as written by populate. The
				// id is parsed only after OK, so a cancelled edit never touches it.
				f.OrgName = item.SubItems[0].Text;
				f.OrgLocation = item.SubItems[3].Text;
				f.OrgProdPrefix = item.SubItems[4].Text;
				f.OrgContentPrefix = item.SubItems[5].Text;
				f.OrgMTURL = item.SubItems[6].Text;

				if (f.ShowDialog(this) != DialogResult.OK) return;

				int id = Convert.ToInt32(item.SubItems[1].Text);
				m_webservice.update_org(m_service_manager.ServiceProvider.SessionInfo.SessionID,
					id, f.OrgName, f.OrgLocation, 
					f.OrgProdPrefix, f.OrgContentPrefix, f.OrgMTURL);
				populate_contents();
			}
		}

		protected override bool isActive(ListViewItem item)
		{
			string state = item.SubItems[2].Text;
			return (state == "Y");
		}

		protected override void contextMenu1_Popup(object sender, System.EventArgs e)
		{
			// Every item starts disabled, so with no session, no selection, or an unrecognised
			// rights value, nothing in the menu is enabled.
			int rightsToOrg = 0;

			mnuAddItem.Enabled = false;
			mnuModifyItem.Enabled = false;
			mnuActivate.Enabled = false;
			mnuDeactivate.Enabled = false;
			mnuAM.Enabled = false;
			mnuKM.Enabled = false;

			if (m_service_manager.HasSession && selected_item != null)
			{
                int id = Convert.ToInt32(selected_item.SubItems[1].Text);
                rightsToOrg = m_webservice.rights_to_org(m_service_manager.ServiceProvider.SessionInfo.SessionID, 
					id);
			}

			// Values 1 and 2 both end with only Modify enabled. For example, a rights answer of 2
			// for the selected organization enables Modify and leaves every other reset item
			// disabled.
			switch (rightsToOrg)
			{
				case 0:
					// do nothing
					break;
				case 1:
					mnuAddItem.Enabled = false;
					mnuModifyItem.Enabled = true;
					mnuKM.Enabled = false;
					mnuAM.Enabled = false;
					break;
				case 2:
					mnuModifyItem.Enabled = true;
					break;
				default:
					// do nothing else
					break;
			}
		}

		protected override ListViewItem[] populate()
		{
			// The other lists are read at the same position as ids, so each must have at least as
			// many entries as ids.
			OrganizationList orgs = m_webservice.get_on_behalf_organizations(m_service_manager.ServiceProvider.SessionInfo.SessionID);
			ArrayList rows = new ArrayList();
			for (int i = 0; i < orgs.ids.Count; i++)
			{
				// The order here must match the sub-item indexes that handle_modify_item and the
				// id parsing read.
				string[] sa = new string[]{
												 (string)orgs.names[i], 
												 ((int)orgs.ids[i]).ToString(), 
												 ((string)orgs.states[i]),
												 ((string)orgs.locations[i]),
												 ((string)orgs.productprefixes[i]),
												 ((string)orgs.contentprefixes[i]),
												 ((string)orgs.mturls[i])
											 };
				ListViewItem item = new ListViewItem(sa, -1);
				// Only sub-item 0 is displayed because the control has one column. The other six
				// values are kept for the handlers.
				if (sa[2] != "Y")
					item.SubItems[0].Font = new Font(base.Font, FontStyle.Strikeout);
				if (show_inactive || sa[2] == "Y")
					rows.Add(item);
			}
			return (ListViewItem[])rows.ToArray(typeof(ListViewItem));
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// banner
			// 
			this.banner = "Organizations";
			// 
			// AddRemoveOrgControl
			// 
			this.Name = "AddRemoveOrgControl";
			this.ResumeLayout(false);
		}
	}
}
