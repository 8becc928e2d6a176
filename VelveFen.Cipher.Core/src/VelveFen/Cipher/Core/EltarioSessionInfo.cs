using System;
using VelveFen.Cipher.Core.Utility;
using VelveFen.Cipher.Core.WebService;
using VelveFen.Structures;

namespace VelveFen.Cipher.Core
{
	/// <summary>
	/// Specifies information about an existing VelveFen Eltario session.
	/// </summary>
	public sealed class EltarioSessionInfo
	{
		/// <summary>
		/// Initializes a new instance of the EltarioSessionInfo class.
		/// </summary>
		/// <param name="webService">The currently active VelveFen Web Service proxy.</param>
		/// <param name="sessionData">The data for the current session.</param>
		/// <param name="userName">The currently active VelveFen username.</param>
		public EltarioSessionInfo (VelveFenWebService webService, SessionData sessionData, string userName)
		{
			// All three inputs are required, and the username must also be non-empty.
			if (webService == null)
				throw new ArgumentNullException ("webService");
			if (sessionData == null)
				throw new ArgumentNullException ("sessionData");
			ExceptionUtil.ThrowIfNullOrEmpty (userName, "userName");

			m_username = userName;
			m_webService = webService;
			m_sessionData = sessionData;
		}

		/// <summary>
		/// Gets the currently active VelveFen Web Service proxy.
		/// </summary>
		public VelveFenWebService WebService {
			get {
				return m_webService;
			}
		}

		/// <summary>
		/// Gets the currently active VelveFen username.
		/// </summary>
		public string UserName {
			get {
				return m_username;
			}
		}

		/// <summary>
		/// Gets the VelveFen session ID for the current session.
		/// </summary>
		public int SessionID {
			// Read from SessionData on every call, so it reflects changes made to that object.
			get {
				return m_sessionData.session;
			}
		}

		/// <summary>
		/// Returns the same SessionData instance that was passed in.
		/// </summary>
		public SessionData SessionData {
			get {
				return m_sessionData;
			}
		}

		VelveFenWebService m_webService;
		string m_username;
		SessionData m_sessionData;
	}
}
