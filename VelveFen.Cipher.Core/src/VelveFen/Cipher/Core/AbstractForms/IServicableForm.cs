using System.Windows.Forms;

namespace VelveFen.Cipher.Core.AbstractForms
{
	/// <summary>A modal form that works with the session's services.</summary>
	public interface IServicableForm
	{
		EltarioServiceProvider ServiceProvider { set; }
		DialogResult ShowDialog();
	}
}
