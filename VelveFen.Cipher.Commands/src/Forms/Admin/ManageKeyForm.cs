using System;
using System.Drawing;
using System.Windows.Forms;
using VelveFen.Structures;
using VelveFen.Cipher.Core.WebService;

namespace VelveFen.Cipher.Commands.Forms
{
	/// <summary>
	/// Base of the organization and domain key forms, after ManageProductKeyForm: shows the
	/// administration, read/write and read-only keys, "New" makes a fresh GUID key, and OK sends all
	/// three to the service. SessionId and the owner's id must be set before the form loads.
	/// </summary>
	public abstract class ManageKeyForm : AdminDialog
	{
		protected VelveFenWebService service;
		private TextBox tx_name, tx_adminKey, tx_RWKey, tx_ROKey;
		private int m_session_id;

		protected ManageKeyForm(VelveFenWebService _service, string owner)
		{
			service = _service;
			this.Text = "Key Management";
			tx_name = AddField(owner);
			tx_name.ReadOnly = true;
			tx_adminKey = add_key("Administration Key:");
			tx_RWKey = add_key("Read/Write Key:");
			tx_ROKey = add_key("Read Only Key:");
		}

		private TextBox add_key(string label)
		{
			TextBox key = AddField(label);
			key.ReadOnly = true;
			key.Width = 150;
			Button b = new Button();
			b.Text = "New";
			b.Location = new Point(key.Right + 6, key.Top - 1);
			b.Width = 68;
			b.Click += delegate { key.Text = Guid.NewGuid().ToString(); };
			this.Controls.Add(b);
			return key;
		}

		protected abstract RightsList get_keys();
		protected abstract void set_keys(string admin, string rw, string ro);

		/// <summary>
		/// Codes 1, 2 and 3 fill the admin, read/write and read-only boxes.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			RightsList rl = get_keys();
			for (int i = 0; i < rl.right.Count; i++)
			{
				switch ((int)rl.right[i])
				{
					case 1: tx_adminKey.Text = (string)rl.keycode[i];
						break;
					case 2: tx_RWKey.Text = (string)rl.keycode[i];
						break;
					case 3: tx_ROKey.Text = (string)rl.keycode[i];
						break;
				}
			}
		}

		protected override void OnClosed(EventArgs e)
		{
			if (DialogResult == DialogResult.OK)
				set_keys(tx_adminKey.Text, tx_RWKey.Text, tx_ROKey.Text);
			base.OnClosed(e);
		}

		protected string OwnerName { get { return tx_name.Text; } set { tx_name.Text = value; } }
		public int SessionId { get { return m_session_id; } set { m_session_id = value; } }
	}
}
