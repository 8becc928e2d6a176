using System.Windows.Forms;

namespace VelveFen.Cipher.Core.AbstractForms
{
	/// <summary>The login form; on OK it holds the provider of the new session.</summary>
	public interface ILoginForm
	{
		EltarioServiceFactory ServiceFactory { set; }
		DialogResult ShowDialog();
		EltarioServiceProvider ServiceProvider { get; }
	}
}
