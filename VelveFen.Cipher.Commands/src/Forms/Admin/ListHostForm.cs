using System;
using System.Drawing;
using System.Windows.Forms;

namespace VelveFen.Cipher.Commands.Forms
{
	/// <summary>
	/// Base of the forms that host one list control, with Close below it. The hosted control reads
	/// the ids it needs from this form when it loads.
	/// </summary>
	public class ListHostForm : System.Windows.Forms.Form
	{
		private Button btnClose = new Button();

		public ListHostForm(Control list, string title)
		{
			list.Location = new Point(24, 16);
			list.Size = new Size(320, 328);
			btnClose.Text = "Close";
			btnClose.DialogResult = DialogResult.OK;
			btnClose.Location = new Point(264, 360);
			this.Controls.Add(list);
			this.Controls.Add(btnClose);
			this.AcceptButton = btnClose;
			this.CancelButton = btnClose;
			this.ClientSize = new Size(368, 400);
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = title;
		}
	}
}
