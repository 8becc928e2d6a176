using System.Windows.Forms;
using VelveFen.Cipher.Core.Diagnostics;

namespace VelveFen.Cipher.Core.Forms
{
	/// <summary>
	/// Shows warnings and messages in a message box over the owner control.
	/// </summary>
	public class ControlMessageService : IMessageService
	{
		private Control m_Owner;

		public ControlMessageService( Control owner )
		{
			m_Owner = owner;
		}

		public void ShowWarning( string message )
		{
			MessageBox.Show( m_Owner, message, m_Owner.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning );
		}

		public void ShowMessage( string message )
		{
			MessageBox.Show( m_Owner, message, m_Owner.Text, MessageBoxButtons.OK, MessageBoxIcon.Information );
		}
	}
}
