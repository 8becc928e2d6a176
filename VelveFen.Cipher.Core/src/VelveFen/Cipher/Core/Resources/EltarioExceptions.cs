/*
 * Builds the exceptions thrown by Cipher.Core, with messages taken from the ExceptionMessages
 * resource in the core assembly and filled in by ResourceFormatter. Each static method picks a
 * resource key, passes its arguments, often the inner exception's message and blank lines, and
 * returns a LoginException, EltarioException or InvalidOperationException without throwing it.
 */
using System;
using System.Globalization;
using System.Net;
using System.Reflection;
using VelveFen.Cipher.Core.Utility;
using VelveFen.Cipher.Core.Services;

namespace VelveFen.Cipher.Core.Resources
{
	public sealed class EltarioExceptions
	{
		static readonly VelveFen.Cipher.Core.Utility.ResourceFormatter formatter = new VelveFen.Cipher.Core.Utility.ResourceFormatter (new System.Resources.ResourceManager (ResourceMap.Map.ExceptionsPath, ResourceMap.Map.Assembly));
		static readonly string newLine = System.Environment.NewLine;

		EltarioExceptions ()
		{
		}

		public static LoginException LoginFailureGeneric (Exception inner)
		{
			// GetBaseException reaches the innermost exception, so its message is shown rather
			// than that of a wrapper.
			string message = formatter.GetString ("LoginFailureGeneric", newLine + newLine, inner.GetBaseException ().Message);
			return new LoginException (message, inner);
		}
		public static LoginException LoginFailureErrorCode (int errorCode)
		{
			var message = "";
			// An error code of -1 selects the license message and any other code selects the
			// general login message. Both messages keep the code on the exception.
			if (errorCode == -1) { //License error
				message = formatter.GetString ("LicenseFailureErrorCode", errorCode);
				return new LoginException (message, errorCode);
			}
			message = formatter.GetString ("LoginFailureErrorCode", errorCode);
			return new LoginException (message, errorCode);
		}
		public static LoginException LoginFailureServerNotAvailable (WebException inner)
		{
			string message = formatter.GetString ("LoginFailureServerNotAvailable", newLine, inner.Status.ToString ());
			return new LoginException (message, inner);
		}
		public static LoginException LoginFailureBadCredentials (WebException inner)
		{
			string message = formatter.GetString ("LoginFailureBadCredentials");
			return new LoginException (message);
		}
		public static System.InvalidOperationException WizardErrorNoFactory (string factoryPropName)
		{
			string message = formatter.GetString ("WizardErrorNoFactory", factoryPropName);
			return new System.InvalidOperationException (message);
		}
		public static EltarioException ServiceCallError (MethodBase method, System.Exception inner)
		{
			// Yields Type.Method, for example SessionService.Logoff for a Logoff method declared
			// on SessionService.
			string methodname = string.Format (CultureInfo.CurrentCulture, "{0}.{1}", method.DeclaringType.Name, method.Name);
			string message = formatter.GetString ("ServiceCallError", methodname, newLine + newLine, inner.Message);
			return new EltarioException (message, inner);
		}
	}
}
