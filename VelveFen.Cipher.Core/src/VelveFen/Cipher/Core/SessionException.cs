using System;
using System.Web ;
using System.Security ;
using System.Web.Caching ;
using Microsoft.Win32 ;
using System.Runtime.Serialization ;
using VelveFen.Cipher.Core ;

namespace VelveFen.Cipher.Core
{
	/// <summary>
	/// SessionException class.
	/// </summary>
	[Serializable]
	public class SessionException : EltarioException
	{
		/// <summary>
		/// Initializes a new instance of the SessionException class.
		/// </summary>
		public SessionException ( ) 
		{
		}

		/// <summary>
		/// Initializes a new instance of the SessionException class with a specified
		/// error message.
		/// </summary>
		/// <param name="message">The message that describes the error.</param>
		public SessionException ( string message ) : base ( message )
		{
		}

		/// <summary>
		/// Initializes a new instance of the SessionException class with a specified
		/// error message and a reference to the inner exception that is the cause of 
		/// this exception.
		/// </summary>
		/// <param name="message">The message that describes the error.</param>
		/// <param name="innerException">The exception that is the cause of the current exception.</param>
		public SessionException ( string message, Exception innerException ) : base ( message, innerException )
		{
		}

        /// <summary>
        /// Deserialization constructor, required for a [Serializable] exception to be rebuilt
        /// across serialization boundaries.
        /// </summary>
        protected SessionException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        } 

		/// <summary>
		/// This implementation just passes everything to the base.
		/// </summary>
		/// <param name="info">The SerializationInfo that holds the serialized object data
		/// about the exception being thrown.
		/// </param>
		/// <param name="context">The StreamingContext that contains contextual information
		/// about the source or destination.
		/// </param>	
		public override void GetObjectData ( SerializationInfo info, StreamingContext context )
		{
			base.GetObjectData ( info, context );
		}
	}
}
