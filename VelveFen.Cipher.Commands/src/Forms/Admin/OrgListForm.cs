using System;

namespace VelveFen.Cipher.Commands.Forms
{
	/// <summary>
	/// The organizations the session acts on behalf of.
	/// </summary>
	public class OrgListForm : ListHostForm
	{
		public OrgListForm() : base(new AddRemoveOrgControl(), "Organizations")
		{
		}
	}
}
