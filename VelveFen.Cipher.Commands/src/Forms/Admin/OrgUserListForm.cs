using System;
using System.Drawing;
using System.Windows.Forms;

namespace VelveFen.Cipher.Commands.Forms
{
	/// <summary>
	/// The users of one organization, where new users are invited.
	/// </summary>
	public class OrgUserListForm : System.Windows.Forms.Form
	{
		public OrgUserListForm()
		{
			this.ClientSize = new Size(368, 421);
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Organization Users";
		}

		/// <summary>
		/// Write-only. Every assignment adds another UserAssociationControl docked to fill the
		/// form; controls from earlier assignments stay in Controls.
		/// </summary>
		public int OrgId
		{
			set
			{
				UserAssociationControl users = new UserAssociationControl(value);
				users.Dock = DockStyle.Fill;
				this.Controls.Add(users);
			}
		}
	}
}
