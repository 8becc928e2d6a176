/*
 * Defines the exception types for Cipher.Core. EltarioException derives from ApplicationException
 * with the usual message, inner-exception and serialization constructors, and LoginException
 * derives from it for login failures, optionally carrying an integer error code.
 */
using System;
using System.Runtime.Serialization;

namespace VelveFen.Cipher.Core
{
	/// <summary>
	/// Base type of all Cipher.Core exceptions.
	/// </summary>
	[Serializable()]
	public class EltarioException : ApplicationException
	{
		public EltarioException () : base ()
		{
		}

		public EltarioException (string message) : base (message)
		{
		}

		public EltarioException (string message, Exception innerException) : base (message, innerException)
		{
		}

		/// <summary>
		/// Called during deserialization; the base class restores all state.
		/// </summary>
		protected EltarioException (SerializationInfo info, StreamingContext context) : base (info, context)
		{
		}

		public override void GetObjectData (SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData (info, context);
		}
	}

	/// <summary>
	/// Encapsulates exceptions that occur during the login process to VelveFen.
	/// </summary>
	[Serializable()]
	public class LoginException : EltarioException
	{
		/// <summary>
		/// Set only by the (message, errorCode) constructor and stays zero otherwise.
		/// </summary>
		int errorCode;
		public LoginException () : base ()
		{
		}
		public LoginException (string message) : base (message)
		{
		}
        /// <summary>
        /// Used by EltarioExceptions.LoginFailureErrorCode, where -1 marks a license failure.
        /// </summary>
        public LoginException(string message, int errorCode) : base(message)
        {
            this.errorCode = errorCode;
        }
		public LoginException (string message, Exception innerException) : base (message, innerException)
		{
		}

		protected LoginException (SerializationInfo info, StreamingContext context) : base (info, context)
		{
		}

		public override void GetObjectData (SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData (info, context);
		}
	}
}
