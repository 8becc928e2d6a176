using VelveFen.Cipher.Core;
using VelveFen.Cipher.Core.WebService;
using VelveFen.Structures;

namespace VelveFen.Tests
{
    /// <summary>Logs in through the web-service stand-in as the login wizard would, and logs out.</summary>
    static class TestSession
    {
        public static EltarioServiceProvider LogIn()
        {
            VelveFenWebService ws = new VelveFenWebService();
            SessionData data = ws.login_service("tester", "secret");
            EltarioSessionInfo info = new EltarioSessionInfo(ws, data, "tester");
            EltarioServiceProvider provider = new EltarioServiceProvider(info);
            // Commands in the tests are built with no provider, so the session is set on the
            // service manager here.
            CoreClassFactory.CreateServiceManager().ServiceProvider = provider;
            return provider;
        }

        public static void LogOut()
        {
            // Destroying the manager drops the provider set at login.
            CoreClassFactory.DestroyServiceManager();
        }
    }
}
