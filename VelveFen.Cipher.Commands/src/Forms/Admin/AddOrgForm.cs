using System;
using System.Windows.Forms;

namespace VelveFen.Cipher.Commands.Forms
{
	/// <summary>
	/// Enters a new organization or edits one; the caller reads the fields after OK.
	/// </summary>
	public class AddOrgForm : AdminDialog
	{
		private TextBox txName, txLocation, txProdPrefix, txContentPrefix, txMTURL;

		public AddOrgForm()
		{
			this.Text = "Organization";
			txName = AddField("Name:");
			txLocation = AddField("Location:");
			txProdPrefix = AddField("Product Prefix:");
			txContentPrefix = AddField("Content Prefix:");
			txMTURL = AddField("MT URL:");
		}

		/// <summary>
		/// These properties read and write the text boxes directly; nothing is trimmed or checked
		/// here.
		/// </summary>
		public string OrgName { get { return txName.Text; } set { txName.Text = value; } }
		public string OrgLocation { get { return txLocation.Text; } set { txLocation.Text = value; } }
		public string OrgProdPrefix { get { return txProdPrefix.Text; } set { txProdPrefix.Text = value; } }
		public string OrgContentPrefix { get { return txContentPrefix.Text; } set { txContentPrefix.Text = value; } }
		public string OrgMTURL { get { return txMTURL.Text; } set { txMTURL.Text = value; } }
	}
}
