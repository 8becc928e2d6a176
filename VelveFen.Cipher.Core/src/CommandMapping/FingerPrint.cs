using System;
using System.Security.Cryptography;
using System.Text;

namespace CommandMapping {
	/// <summary>
	/// Computes the machine key: a hash of this machine's identity together with the e-mail and
	/// the date of purchase. The same inputs on the same machine always give the same key.
	/// </summary>
	internal class FingerPrint {
		public string Value(string email, string buyDate)
		{
			string identity = Environment.MachineName + "|" + Environment.UserName + "|" + email + "|" + buyDate;
			using (SHA1 sha = SHA1.Create())
			{
				byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(identity));
				return BitConverter.ToString(hash).Replace("-", "");
			}
		}
	}
}
