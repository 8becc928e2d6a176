using System;
using System.Security.Cryptography;
using System.Text;

namespace VelveFen.Security
{
	/// <summary>
	/// Hashes a password with a fixed salt, so that only the hex digest goes to the service.
	/// </summary>
	public class SaltedHash
	{
		private const string salt = "VelveFen";

		public string compute_hex(string text)
		{
			using (SHA256 sha = SHA256.Create())
			{
				byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(salt + text));
				return BitConverter.ToString(hash).Replace("-", "").ToLower();
			}
		}
	}
}
