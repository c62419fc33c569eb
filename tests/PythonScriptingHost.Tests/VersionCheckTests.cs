/*
 * Checks the update-check result against a local HTTP listener: first with nothing listening,
 * which must give "(error)" text, then with version.txt serving a higher version and then the
 * running one. Each Check serves exactly one request on a background task while the blocking call
 * waits for it.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Calranex.Unity.Connection.PythonScriptingHost;
using Calranex.Utility;
using Xunit;

namespace PythonScriptingHost.Tests
{
    public class VersionCheckTests
    {
        [Fact]
        public void TellsWhichVersionIsNewerOrThatTheSiteIsDown()
        {
            // Set first because the first check below is expected to fail.
            Logger.SuppressPopups = true;
            var sRunningVersion = typeof(FrmPythonEditor).Assembly.GetName().Version.ToString();
            // Nothing listens on this port yet, so the check below cannot connect.
            var iPort = FreePort();
            var sSite = "http://127.0.0.1:" + iPort + "/";

            Assert.StartsWith("(error)", ApplicationVersionCheck.CheckForUpdatedVersionBlocking(sSite, "", false));

            using (var oListener = new HttpListener())
            {
                oListener.Prefixes.Add(sSite);
                oListener.Start();

                Assert.StartsWith("A newer version 99.0.0.0", Check(oListener, sSite, "99.0.0.0"));
                Assert.StartsWith("This version " + sRunningVersion + " is the latest", Check(oListener, sSite, sRunningVersion));
            }
        }

        private static string Check(HttpListener pListener, string pSite, string pSiteVersion)
        {
            // The version check blocks until it gets a response, so the one request is served on
            // another thread; Wait below rethrows any failed assertion from it.
            var oServe = Task.Run(() =>
            {
                var oContext = pListener.GetContext();
                Assert.Equal("/version.txt", oContext.Request.Url.AbsolutePath);
                var oBytes = Encoding.ASCII.GetBytes(pSiteVersion + "\n");
                oContext.Response.OutputStream.Write(oBytes, 0, oBytes.Length);
                oContext.Response.Close();
            });

            var sResult = ApplicationVersionCheck.CheckForUpdatedVersionBlocking(pSite, "", false);
            oServe.Wait();
            return sResult;
        }

        internal static int FreePort()
        {
            var oListener = new TcpListener(IPAddress.Loopback, 0);
            oListener.Start();
            var iPort = ((IPEndPoint)oListener.LocalEndpoint).Port;
            // The port is released at once, so it is only free until something else takes it.
            oListener.Stop();
            return iPort;
        }
    }
}
