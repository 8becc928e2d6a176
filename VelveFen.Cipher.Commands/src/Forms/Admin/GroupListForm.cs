using System;

namespace VelveFen.Cipher.Commands.Forms
{
	/// <summary>
	/// The security groups of one organization.
	/// </summary>
	public class GroupListForm : ListHostForm
	{
		private int orgId;

		public GroupListForm() : base(new AddRemoveGroupControl(), "Security Groups")
		{
		}

		public int OrganizationId { get { return orgId; } set { orgId = value; } }
	}
}
