using System;
using System.Drawing;
using System.Windows.Forms;

namespace VelveFen.Cipher.Commands.Forms
{
	/// <summary>
	/// Base of the small administration dialogs: labelled fields stacked one under the other, with
	/// OK and Cancel below them.
	/// </summary>
	public class AdminDialog : System.Windows.Forms.Form
	{
		private int fieldTop = 12;
		private Button btnOK = new Button();
		private Button btnCancel = new Button();

		public AdminDialog()
		{
			btnOK.Text = "OK";
			btnOK.DialogResult = DialogResult.OK;
			btnCancel.Text = "Cancel";
			btnCancel.DialogResult = DialogResult.Cancel;
			this.Controls.Add(btnOK);
			this.Controls.Add(btnCancel);
			this.AcceptButton = btnOK;
			this.CancelButton = btnCancel;
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			place_buttons();
		}

		/// <summary>
		/// Adds a label and its field under the fields added before.
		/// </summary>
		protected Control AddField(string label, Control field)
		{
			Label l = new Label();
			l.Text = label;
			l.Location = new Point(12, fieldTop + 3);
			l.Size = new Size(110, 16);
			field.Location = new Point(124, fieldTop);
			field.Width = 224;
			this.Controls.Add(l);
			this.Controls.Add(field);
			fieldTop += field.Height + 8;
			place_buttons();
			return field;
		}

		protected TextBox AddField(string label)
		{
			return (TextBox)AddField(label, new TextBox());
		}

		private void place_buttons()
		{
			btnOK.Location = new Point(192, fieldTop + 8);
			btnCancel.Location = new Point(273, fieldTop + 8);
			this.ClientSize = new Size(360, fieldTop + 42);
		}
	}
}
