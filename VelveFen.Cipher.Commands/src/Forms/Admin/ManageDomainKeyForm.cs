using System;
using VelveFen.Structures;
using VelveFen.Cipher.Core.WebService;

namespace VelveFen.Cipher.Commands.Forms
{
	/// <summary>
	/// The keys of one domain.
	/// </summary>
	public class ManageDomainKeyForm : ManageKeyForm
	{
		private int m_domain_id;

		public ManageDomainKeyForm(VelveFenWebService _service) : base(_service, "Domain:")
		{
		}

		public string DomainName { get { return OwnerName; } set { OwnerName = value; } }
		/// <summary>
		/// This must be set before keys are read or written; otherwise it is 0.
		/// </summary>
		public int DomainId { get { return m_domain_id; } set { m_domain_id = value; } }

		protected override RightsList get_keys()
		{
			return service.get_domain_keys(SessionId, DomainId);
		}

		protected override void set_keys(string admin, string rw, string ro)
		{
			// The keys are passed in the order admin, read-write, read-only.
			service.set_domain_keys(SessionId, DomainId, admin, rw, ro);
		}
	}
}
