using System;
using System.Reflection;
using Calranex.Unity.Connection.PythonScriptingHost;
using Xunit;

// The program keeps its state in statics (Logger, GlobalItems, the editor's Default instance), as the
// running program does, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PythonScriptingHost.Tests
{
    /// <summary>
    /// What the tests share: the stand-in Connection server's login and calls into the form's handlers.
    /// </summary>
    internal static class TestSupport
    {
        // The login that stubs/ConnectionServer/start-connection-server.sh creates.
        public const string ServerName = "localhost";
        public const string UserName = "unityadmin";
        public const string Password = "UnityAdmin1";

        /// <summary>
        /// Logs GlobalItems.CurrentConnectionServer in to the stand-in server as the login dialog does.
        /// </summary>
        public static void LogInToStandInServer()
        {
            GlobalItems.CurrentConnectionServer = new ConnectionServer();
            Assert.True(GlobalItems.CurrentConnectionServer.LoginDatabaseBlocking(ConnectionServer.EncryptString(UserName),
                ConnectionServer.EncryptString(Password), ServerName));
        }

        /// <summary>
        /// Calls a private method of an object (a form's event handler, for instance) by name.
        /// </summary>
        public static object CallPrivate(object pTarget, string pMethodName, params object[] pArguments)
        {
            var oMethod = pTarget.GetType().GetMethod(pMethodName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            try
            {
                return oMethod.Invoke(pTarget, pArguments);
            }
            catch (TargetInvocationException ex)
            {
                throw ex.InnerException;
            }
        }

        public static T GetPrivate<T>(object pTarget, string pFieldName)
        {
            return (T)pTarget.GetType().GetField(pFieldName, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(pTarget);
        }
    }
}
