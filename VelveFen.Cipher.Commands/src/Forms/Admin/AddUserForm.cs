using System;
using System.Collections;
using System.Windows.Forms;
using VelveFen.Cipher.Core.Services;
using VelveFen.Cipher.Core.WebService;
using VelveFen.Structures;

namespace VelveFen.Cipher.Commands.Forms
{
	/// <summary>
	/// Enters the login and e-mail of a user to invite, and the organization's groups to put the
	/// user in.
	/// </summary>
	public class AddUserForm : AdminDialog
	{
		private TextBox txLogin, txEmail;
		private CheckedListBox lbGroups = new CheckedListBox();

		public AddUserForm(VelveFenWebService service, IEltarioServiceManager manager, int orgId)
		{
			this.Text = "Invite User";
			txLogin = AddField("Login:");
			txEmail = AddField("E-mail:");
			lbGroups.Height = 80;
			AddField("Groups:", lbGroups);
			OrgGroupList groups = service.get_org_groups(manager.ServiceProvider.SessionInfo.SessionID, orgId);
			for (int i = 0; i < groups.ids.Count; i++)
				lbGroups.Items.Add(new nameId((string)groups.names[i], Convert.ToInt32(groups.ids[i])));
		}

		public string Login { get { return txLogin.Text; } set { txLogin.Text = value; } }
		public string Email { get { return txEmail.Text; } set { txEmail.Text = value; } }

		/// <summary>
		/// The ids of the checked groups.
		/// </summary>
		public int[] Groups
		{
			get
			{
				ArrayList ids = new ArrayList();
				foreach (nameId n in lbGroups.CheckedItems)
					ids.Add(n.id);
				return (int[])ids.ToArray(typeof(int));
			}
		}
	}
}
