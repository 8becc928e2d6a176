/*
 * Lists the users of one domain in the shared list control and lets the user remove a user's
 * access to that domain. populate reads the domain id from the hosting DomainUserListForm, fetches
 * that domain's users through the session's web service, and builds one row per user. The base
 * class calls populate on load and when the show-inactive checkbox changes. Deactivating a row
 * deletes the access for the id in sub-item 1 and then reloads the list.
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
	public class AddRemoveDomainUserControl : AddRemoveInactivateControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public AddRemoveDomainUserControl()
		{
			InitializeComponent();
		}

		protected override void handle_deactivate_item(ListViewItem item)
		{
			// Sub-item 1 holds the id as text, as written by populate. A non-numeric value makes
			// Convert.ToInt32 throw.
			int id = Convert.ToInt32(item.SubItems[1].Text);
			m_webservice.delete_org_domain_access(m_service_manager.ServiceProvider.SessionInfo.SessionID, id);
			populate_contents();
		}

		protected override ListViewItem[] populate()
		{
			OrgUserList users;
			// The cast assumes the control sits on a DomainUserListForm. Any other parent throws
			// InvalidCastException.
			int id = ((DomainUserListForm)ParentForm).DomainId;
			users = m_webservice.get_org_domain_users(m_service_manager.ServiceProvider.SessionInfo.SessionID, id);
			ArrayList rows = new ArrayList();
			for (int i = 0; i < users.ids.Count; i++)
			{
				// The row layout is name, id, state. Only the exact text "Y" counts as active, so
				// "N", "y" or an empty state strikes the name through and hides the row unless
				// show_inactive is checked.
				string[] sa = new string[] { (string)users.names[i], ((int)users.ids[i]).ToString(), ((string)users.states[i]) };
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
            mnuAddItem.Visible = false;
            mnuModifyItem.Visible = false;
            mnuActivate.Visible = false;
            mnuDivider2.Visible = false;
            mnuDivider.Visible = false;
            // Only Deactivate can appear, and only while a row is selected. The other items are
            // hidden rather than disabled.
            mnuDeactivate.Visible = selected_item != null;
			mnuKM.Visible = false;
			mnuAM.Visible = false;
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
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		}
		#endregion
	}
}
