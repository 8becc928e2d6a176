using System;
using VelveFen.Structures;
using VelveFen.Cipher.Core.WebService;

namespace VelveFen.Cipher.Commands.Forms
{
	/// <summary>
	/// The keys of one organization.
	/// </summary>
	public class ManageOrgKeyForm : ManageKeyForm
	{
		private int m_org_id;

		public ManageOrgKeyForm(VelveFenWebService _service) : base(_service, "Organization:")
		{
		}

		public string OrgName { get { return OwnerName; } set { OwnerName = value; } }
		/// <summary>
		/// This must be set before keys are read or written; otherwise it is 0.
		/// </summary>
		public int OrgId { get { return m_org_id; } set { m_org_id = value; } }

		protected override RightsList get_keys()
		{
			return service.get_org_keys(SessionId, OrgId);
		}

		protected override void set_keys(string admin, string rw, string ro)
		{
			// The keys are passed in the order admin, read-write, read-only.
			service.set_org_keys(SessionId, OrgId, admin, rw, ro);
		}
	}
}
