using System;

namespace VelveFen.Cipher.Core.Utility
{
	/// <summary>
	/// Static helpers only; the private constructor blocks instantiation.
	/// </summary>
	public sealed class StringUtil
	{

		private StringUtil ( )
		{
		}

		/// <summary>
		/// Returns true if string.Length == 0 or string is null, otherwise false.
		/// </summary>
		/// <param name="str"></param>
		/// <returns></returns>
		public static bool IsNullOrEmpty ( string str )
		{
			return ( str == null || str.Length == 0 );
		}

		/// <summary>
		/// Returns string.Empty if the string is null, otherwise it returns the string.
		/// </summary>
		/// <param name="str"></param>
		/// <returns></returns>
		public static string NonNullString ( string str )
		{
			return NonNullString ( str, string.Empty );
		}

		/// <summary>
		/// Returns the default string if the string is null, otherwise it returns the string.
		/// </summary>
		/// <param name="str"></param>
		/// <param name="defaultVal"></param>
		/// <returns></returns>
		public static string NonNullString ( string str, string defaultVal )
		{
			// A null default is rejected even when str is non-null, so the method can never return
			// null.
			if ( defaultVal == null )
			{
				throw new ArgumentNullException ( "defaultVal" );
			}
			if ( str == null )
			{
				return defaultVal;
			}
			return str;
		}
	}
}
