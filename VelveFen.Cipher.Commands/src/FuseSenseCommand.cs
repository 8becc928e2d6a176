using System;
using System.Windows.Forms;
using VelveFen.Cipher.Core;
using VelveFen.Cipher.Core.Commands;
using VelveFen.Cipher.Core.Services;

namespace VelveFen.Cipher.Commands
{
	/// <summary>
	/// An <see cref="ICommand"/> that sends the selected text to the server as a fuse request.
	/// </summary>
	public class FuseSenseCommand : TextCommandBase
	{
        /// <summary>
        /// Static fields, so each new instance overwrites the values seen by all instances.
        /// </summary>
        private static string SERVER_ADDRESS;
        private static string LICENSE_KEY;
        private static string EMAIL;
        private ICommandMap _commandMap;

        /// <summary>
        /// Creates a new instance of <see cref="FuseSenseCommand"/>.
        /// </summary>
        public FuseSenseCommand()
        {
            // The command map supplies the license key, email, machine key and paid state.
            _commandMap = CoreClassFactory.CreateCommandMap(Keys.None, false, false, false, IntPtr.Zero);

            SERVER_ADDRESS = "";
            LICENSE_KEY = _commandMap.LicenseKey;


            if (_commandMap.Email == "")
                EMAIL = "DemoUser";
            else
                EMAIL = _commandMap.Email;

        }

        /// <summary>
        /// Replaces characters that would change the meaning of a URL path segment with tag tokens,
        /// so the text travels as one segment.
        /// </summary>
        private string encodeInput(string inputstring)
        {
            //No null checks
            inputstring = inputstring.Trim();
            // Trimmed first, so outer spaces are never encoded.
            inputstring = inputstring.Replace(" ", "<jfgspace>");
            inputstring = inputstring.Replace("+", "<jfgplus>");
            inputstring = inputstring.Replace("\\", "<jfgbackslash>");
            inputstring = inputstring.Replace("/", "<jfgforwardslash>");
            inputstring = inputstring.Replace(".", "<jfgperiod>");
            inputstring = inputstring.Replace("!", "<jfgexclaim>");
            inputstring = inputstring.Replace("#", "<jfghash>");
            inputstring = inputstring.Replace("?", "<jfgquestion>");
            inputstring = inputstring.Replace(";", "<jfgsemicolon>");
            return inputstring;
        }

        //pass the id and the shortcut to the server
        private void passshortcut(string shortname)
        {

            // Only paid copies or demo license keys send the request; any other copy returns
            // silently.
            if (!_commandMap.isSoftwarePaidFor() && !(_commandMap.LicenseKey.Contains("Demo")))
            {
                return;
            }

            // Installs the handler only when no callback is set, so an existing callback is kept.
            // The setting is process wide.
            if (System.Net.ServicePointManager.ServerCertificateValidationCallback == null)
            {
                System.Net.ServicePointManager.ServerCertificateValidationCallback = ValidateServerCertificate;
            }

            try
            {

                shortname = encodeInput(shortname);
                System.Net.HttpWebRequest wrequest = (System.Net.HttpWebRequest)System.Net.WebRequest.Create("https://" + SERVER_ADDRESS + "/complete/f/" + shortname);
                wrequest.Method = "GET";
                // The credentials come from the command map on each call.
                wrequest.Credentials = new System.Net.NetworkCredential(_commandMap.MachineKey, _commandMap.Common); 
                
                
                // Only the request matters; the response is closed unread.
                System.Net.HttpWebResponse wresponse = (System.Net.HttpWebResponse)wrequest.GetResponse();
                wresponse.Close();
            }
            catch (Exception e)
            {
                // Failures are shown to the user and not rethrown.
                MessageBox.Show("Your Fuse Text Request Failed. Reason : " + e.Message);
            }

        }

        /// <summary>
        /// Accepts a certificate only when the TLS policy reports no errors.
        /// </summary>
        private bool ValidateServerCertificate(object sender,
          System.Security.Cryptography.X509Certificates.X509Certificate certificate,
          System.Security.Cryptography.X509Certificates.X509Chain chain,
          System.Net.Security.SslPolicyErrors sslPolicyErrors)
        {
            return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
        }

        /// <summary>
        /// Sends the specified selected text to the server as a fuse request.
        /// </summary>
        /// <param name="selectedText">The selected text.</param>
        /// <returns>Always <c>null</c>, or an empty string when nothing is selected.</returns>
        public override string Execute(string selectedText)
        {
            // An empty string means nothing is selected; null means the request was sent.
            if (selectedText == null || selectedText.Length == 0)
            {
                return string.Empty;
            }
            try
            {
                passshortcut(selectedText);
                // The text is sent a second time with curly apostrophes changed to straight ones,
                // so both spellings reach the server.
                if (selectedText.Contains("’"))
                {
                passshortcut(selectedText.Replace("’", "'"));
                }
            }
            catch (Exception)
            {
            }
            return null;
		}

		/// <summary>
		/// Does not exit current process.
		/// </summary>
		public override bool IsExit
		{
			get
			{
				return false;
			}
		}
	}
}
