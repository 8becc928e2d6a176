using System;

namespace VelveFen.Cipher.Commands.Forms
{
	/// <summary>
	/// The members of one security group of an organization.
	/// </summary>
	public class OrgGroupUserListForm : ListHostForm
	{
		private int orgId, groupId;

		public OrgGroupUserListForm() : base(new AddRemoveOrgGroupUserControl(), "Group Users")
		{
		}

		public int OrgId { get { return orgId; } set { orgId = value; } }
		public int GroupId { get { return groupId; } set { groupId = value; } }
	}
}
