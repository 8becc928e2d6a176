using System;

namespace VelveFen.Cipher.Commands.Forms
{
	/// <summary>
	/// Renames a security group; the caller fills GroupName with the current name.
	/// </summary>
	public class EditGroupForm : AddGroupForm
	{
		public EditGroupForm()
		{
			this.Text = "Edit Security Group";
		}
	}
}
