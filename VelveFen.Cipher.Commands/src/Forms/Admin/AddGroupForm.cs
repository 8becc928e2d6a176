using System;
using System.Windows.Forms;

namespace VelveFen.Cipher.Commands.Forms
{
	/// <summary>
	/// Names a new security group of an organization.
	/// </summary>
	public class AddGroupForm : AdminDialog
	{
		private TextBox txGroupName;
		private int orgId;

		public AddGroupForm()
		{
			this.Text = "Add Security Group";
			txGroupName = AddField("Group Name:");
		}

		public int OrganizationId { get { return orgId; } set { orgId = value; } }
		public string GroupName { get { return txGroupName.Text; } set { txGroupName.Text = value; } }
	}
}
