using System;
using System.Security.Cryptography;
using System.Text;
using Calranex.Utility;
using Npgsql;

namespace Calranex.Unity.Connection.PythonScriptingHost
{
    /// <summary>
    /// The Connection server the editor is logged in to, and the database scripts work on.
    /// </summary>
    public class ConnectionServer
    {
        #region Class variables...

        private string _UserName;
        private string _Password;

        #endregion


        #region Public properties and methods...

        public string DatabaseServerName { get; private set; } = "";

        public string UnityVersionString { get; private set; } = "";

        /// <summary>
        /// The database that scripts' queries run on; Helpers.SetActiveDatabase changes it.
        /// </summary>
        public string ActiveDatabaseName { get; set; } = "UnityDirDb";

        /// <summary>
        /// Decrypts the login, connects to the server's UnityDirDb database and reads its version.
        /// Returns false, with an "(error)" line in the log, when the login fails.
        /// </summary>
        public bool LoginDatabaseBlocking(string pEncryptedUserName, string pEncryptedPassword, string pServerName)
        {
            try
            {
                _UserName = DecryptString(pEncryptedUserName);
                _Password = DecryptString(pEncryptedPassword);
                DatabaseServerName = pServerName;
                ActiveDatabaseName = "UnityDirDb";

                using (var oConnection = OpenActiveDatabase())
                using (var oCommand = new NpgsqlCommand("SELECT versionstring FROM vw_version LIMIT 1", oConnection))
                {
                    UnityVersionString = Convert.ToString(oCommand.ExecuteScalar());
                }

                Logger.Log("Logged in to Connection server " + pServerName + " version " + UnityVersionString, true, true, false, false, false, true, false);
                return true;
            }
            catch (Exception ex)
            {
                Logger.Log("(error) logging in to Connection server " + pServerName + ":" + ex.Message, true, true, false, false, false, true, false);
                UnityVersionString = "";
                return false;
            }
        }

        /// <summary>
        /// An open connection to the active database; the caller disposes it.
        /// </summary>
        public NpgsqlConnection OpenActiveDatabase()
        {
            var oBuilder = new NpgsqlConnectionStringBuilder
            {
                Host = DatabaseServerName,
                Database = ActiveDatabaseName,
                Username = _UserName,
                Password = _Password
            };

            var oConnection = new NpgsqlConnection(oBuilder.ConnectionString);
            oConnection.Open();
            return oConnection;
        }

        /// <summary>
        /// Logins are kept encrypted for the current Windows user only.
        /// </summary>
        public static string EncryptString(string pText)
        {
            return Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(pText), null, DataProtectionScope.CurrentUser));
        }

        public static string DecryptString(string pEncryptedText)
        {
            return Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(pEncryptedText), null, DataProtectionScope.CurrentUser));
        }

        #endregion
    }
}
