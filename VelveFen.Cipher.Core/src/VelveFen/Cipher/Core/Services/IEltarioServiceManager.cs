using System;
using System.Web.Services.Protocols;

namespace VelveFen.Cipher.Core.Services
{
    /// <summary> establishes individual window state for the eltario services
    /// i.e. the session identifier key, and possibly other 
    /// information.
    /// </summary>
    public interface IEltarioServiceManager : IDisposable 
    {
        /// <summary>
        /// The factory is read-only, while the provider can be replaced by callers.
        /// </summary>
        EltarioServiceFactory ServiceFactory { get; }
        EltarioServiceProvider ServiceProvider { get; set; }
        Boolean HasSession { get; }
        /// <summary>
        /// The credentials are plain settable strings, and HasSession is read-only.
        /// </summary>
        String UserName { get; set; }
        String Password { get; set; }
    }
}
