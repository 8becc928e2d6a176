using System;
using System.Windows.Forms;

namespace VelveFen.Cipher.Commands.Forms
{
	/// <summary>
	/// Renames a domain; the caller fills DomainName with the current name.
	/// </summary>
	public class EditDomainForm : AdminDialog
	{
		private TextBox txDomainName;
		private int domainId;
		private int domainLang;

		public EditDomainForm()
		{
			this.Text = "Edit Domain";
			txDomainName = AddField("Domain Name:");
		}

		public string DomainName { get { return txDomainName.Text; } set { txDomainName.Text = value; } }
		public int DomainId { set { domainId = value; } }
		public int DomainLang { set { domainLang = value; } }
	}
}
