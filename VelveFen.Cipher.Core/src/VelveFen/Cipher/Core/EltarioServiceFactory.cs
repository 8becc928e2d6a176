/*
 * Runs a login dialog to obtain an EltarioServiceProvider, and reads the MAC address of the first
 * IP-enabled network adapter through WMI.
 */
using System;
using VelveFen.Cipher.Core.AbstractForms;
using VelveFen.Cipher.Core.Services;
using System.ComponentModel.Design;
using VelveFen.Cipher.Core.Resources;
using System.Management;

namespace VelveFen.Cipher.Core
{
	public class EltarioServiceFactory
	{
		public EltarioServiceFactory ()
		{
		}
		public EltarioServiceProvider ConnectWithModalWizard (ILoginForm wizardForm)
		{
			return ShowLoginWizard (wizardForm);
		}
		EltarioServiceProvider ShowLoginWizard (ILoginForm loginForm)
		{
			EltarioServiceProvider provider = null;
			// The form receives this factory before it is shown. The provider is returned only on
			// DialogResult.OK, otherwise null. Its CommandAssembly becomes the form's assembly,
			// which the provider's AssemblyResolve handler returns for names that contain
			// cipher.commands.
			loginForm.ServiceFactory = this;
			if (System.Windows.Forms.DialogResult.OK == loginForm.ShowDialog ()) {
				provider = loginForm.ServiceProvider;
				if (provider != null)
					provider.CommandAssembly = loginForm.GetType ().Assembly;
			}
			return provider;
		}

		/// <summary>
		/// Keeps the first adapter whose IPEnabled is true, strips the colons and returns an empty
		/// string if no adapter matches. Every enumerated object is disposed.
		/// </summary>
		public string GetMACAddress ()
		{			
			ManagementClass mc = new ManagementClass ("Win32_NetworkAdapterConfiguration");
			ManagementObjectCollection moc = mc.GetInstances ();
			string MACAddress = String.Empty;
			foreach (ManagementObject mo in moc) {
				if (MACAddress == String.Empty) {
					if ((bool)mo ["IPEnabled"] == true)
						MACAddress = mo ["MacAddress"].ToString ();
				}
				mo.Dispose ();
			}

			MACAddress = MACAddress.Replace (":", "");
			return MACAddress;
		}
	}
}
