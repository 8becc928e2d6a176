using System;
using System.Text;

namespace VelveFen.Cipher.Core.Utility
{
	/// <summary>
	/// Static helpers only; the private constructor blocks instantiation.
	/// </summary>
	public sealed class ExceptionUtil
	{

		private ExceptionUtil ( )
		{
		} 

		/// <summary>
		/// Dumps the details of an exception.
		/// </summary>
		/// <param name="ex"></param>
		/// <returns></returns>
		public static string DumpException ( Exception ex )
		{
			return DumpException ( ex, "An unexpected exception was encountered." );
		}

		/// <summary>
		/// Dumps an error message and exception details.
		/// </summary>
		/// <param name="ex"></param>
		/// <param name="message"></param>
		/// <returns></returns>
		public static string DumpException ( Exception ex, string message )
		{
			string ret = string.Empty;
			if ( ex != null )
			{
				string newLine = Environment.NewLine;
				StringBuilder sb = new StringBuilder ( );
				sb.Append ( StringUtil.NonNullString ( message ) ).Append ( newLine );
				sb.Append ( "Cause: " ).Append ( ex.GetType ( ).FullName ).Append ( " - " ).Append ( ex.Message ).Append ( newLine ).Append ( newLine );				

				// Check for base exception.
				Exception baseEx = ex.GetBaseException ( );
				// The innermost exception is listed only when it differs from ex, so a single
				// exception is not printed twice.
				if ( baseEx != null && !object.ReferenceEquals ( ex, baseEx ) )
				{
					sb.Append ( baseEx.GetType ( ).FullName ).Append ( " - " ).Append ( baseEx.Message ).Append ( newLine ).Append ( newLine );
				}

				sb.Append ( "Stack Trace:" ).Append ( newLine ).Append ( ex.StackTrace );
				ret = sb.ToString ( );
			}

			return ret;
		}

		/// <summary>
		/// Throws an exception if the value is null or empty.
		/// </summary>
		/// <param name="val"></param>
		/// <exception cref="System.ArgumentNullException"/>
		/// <exception cref="System.ArgumentException"/>
		public static void ThrowIfNullOrEmpty ( string val )
		{
			// Without a parameter name, the exceptions thrown report an empty parameter name.
			ThrowIfNullOrEmpty ( val, string.Empty );
		}

		/// <summary>
		/// Throws an exception if the value is null or empty using the 
		/// given parameter name.
		/// </summary>
		/// <param name="val"></param>
		/// <param name="paramName"></param>
		/// <exception cref="System.ArgumentNullException"/>
		/// <exception cref="System.ArgumentException"/>
		public static void ThrowIfNullOrEmpty ( string val, string paramName )
		{
			// A null parameter name becomes empty, so exception construction never receives null.
			paramName = StringUtil.NonNullString ( paramName );
			if ( val == null )
			{
				throw new ArgumentNullException ( paramName );
			}
			if ( val.Length == 0 )
			{
				throw new ArgumentException ( string.Format ( "Parameter '{0}' must not be empty.", paramName ), paramName );
			}
		}
	}
}
