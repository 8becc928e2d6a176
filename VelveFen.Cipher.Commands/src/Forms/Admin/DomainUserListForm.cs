using System;

namespace VelveFen.Cipher.Commands.Forms
{
	/// <summary>
	/// The users with access to one domain.
	/// </summary>
	public class DomainUserListForm : ListHostForm
	{
		private int domainId;

		public DomainUserListForm() : base(new AddRemoveDomainUserControl(), "Domain Users")
		{
		}

		public int DomainId { get { return domainId; } set { domainId = value; } }
	}
}
