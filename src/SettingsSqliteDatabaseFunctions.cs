using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Calranex.Utility;
using Microsoft.Data.Sqlite;

namespace Calranex.Unity.Connection.PythonScriptingHost
{
    /// <summary>
    /// The settings database, a SQLite file in the application folder: saved server logins (per Windows
    /// user) and the email notification settings of the silent run.
    /// </summary>
    public static class SettingsSqliteDatabaseFunctions
    {
        #region Class variables...

        private static string _ConnectionString;

        private const string CreateTablesSql =
            "CREATE TABLE IF NOT EXISTS ServerLogins (ServerName TEXT NOT NULL, WindowsUser TEXT NOT NULL, EncryptedUserName TEXT, " +
            "DatabaseHash INTEGER, EncryptedPassword TEXT, PRIMARY KEY (ServerName, WindowsUser));" +
            "CREATE TABLE IF NOT EXISTS EmailSettings (Id INTEGER PRIMARY KEY CHECK (Id = 1), PathToSendMailExe TEXT, SmtpServer TEXT, " +
            "EmailFrom TEXT, SmtpServerPort INTEGER, EmailSubject TEXT, EmailTo TEXT, NotificationsEnabled INTEGER, QuietMode INTEGER);";

        #endregion


        #region Public properties and methods...

        public static string DatabaseFileName
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Settings.sqlite"); }
        }

        /// <summary>
        /// Opens the settings file, creating it and its tables on first use.
        /// </summary>
        public static bool OpenDatabase()
        {
            try
            {
                SQLitePCL.Batteries_V2.Init();
                _ConnectionString = new SqliteConnectionStringBuilder { DataSource = DatabaseFileName }.ToString();

                using (var oConnection = OpenConnection())
                using (var oCommand = new SqliteCommand(CreateTablesSql, oConnection))
                {
                    oCommand.ExecuteNonQuery();
                }
                return true;
            }
            catch (Exception ex)
            {
                _ConnectionString = null;
                Logger.Log("(error) opening settings database " + DatabaseFileName + ":" + ex.Message, true, true, false, false, false, true, false);
                return false;
            }
        }

        /// <summary>
        /// Finds the login saved for the server and the current Windows user; false when there is none.
        /// pShowErrorPopup is off in every call, so a missing login is only reported by the result.
        /// </summary>
        public static bool GetServerLoginInfo(string pServerName, bool pShowErrorPopup, out string pEncryptedUserName, out long pDatabaseHash,
            out string pEncryptedPassword)
        {
            pEncryptedUserName = pEncryptedPassword = "";
            pDatabaseHash = 0;

            using (var oConnection = OpenConnection())
            using (var oCommand = new SqliteCommand("SELECT EncryptedUserName, DatabaseHash, EncryptedPassword FROM ServerLogins " +
                "WHERE ServerName = $server AND WindowsUser = $user", oConnection))
            {
                oCommand.Parameters.AddWithValue("$server", pServerName.ToLowerInvariant());
                oCommand.Parameters.AddWithValue("$user", Environment.UserName);

                using (var oReader = oCommand.ExecuteReader())
                {
                    if (!oReader.Read())
                        return false;

                    pEncryptedUserName = oReader.GetString(0);
                    pDatabaseHash = oReader.GetInt64(1);
                    pEncryptedPassword = oReader.GetString(2);
                    return true;
                }
            }
        }

        /// <summary>
        /// Saves (or replaces) the current Windows user's login for the server. The hash identifies the
        /// server and login it was saved for.
        /// </summary>
        public static bool SaveServerLoginInfo(string pServerName, string pEncryptedUserName, string pEncryptedPassword)
        {
            try
            {
                long lDatabaseHash;
                using (var oSha = SHA256.Create())
                {
                    lDatabaseHash = BitConverter.ToInt64(oSha.ComputeHash(Encoding.UTF8.GetBytes(pServerName.ToLowerInvariant() + "|" + Environment.UserName)), 0);
                }

                using (var oConnection = OpenConnection())
                using (var oCommand = new SqliteCommand("INSERT OR REPLACE INTO ServerLogins VALUES ($server, $user, $name, $hash, $password)", oConnection))
                {
                    oCommand.Parameters.AddWithValue("$server", pServerName.ToLowerInvariant());
                    oCommand.Parameters.AddWithValue("$user", Environment.UserName);
                    oCommand.Parameters.AddWithValue("$name", pEncryptedUserName);
                    oCommand.Parameters.AddWithValue("$hash", lDatabaseHash);
                    oCommand.Parameters.AddWithValue("$password", pEncryptedPassword);
                    oCommand.ExecuteNonQuery();
                }
                return true;
            }
            catch (Exception ex)
            {
                Logger.Log("(error) saving login for " + pServerName + ":" + ex.Message, true, true, false, false, false, true, false);
                return false;
            }
        }

        /// <summary>
        /// The silent run's email settings; false when none were saved or the database can't be read.
        /// The port comes both as a number and as text.
        /// </summary>
        public static bool GetEmailNotificationSettings(out string pPathToSendMailExe, out string pSmtpServer, out string pEmailFrom,
            out int pSmtpServerPort, out string pEmailSubject, out string pEmailTo, out string pSmtpServerPortText,
            out bool pEmailNotificationsEnabled, out bool pUseQuietMode)
        {
            pPathToSendMailExe = pSmtpServer = pEmailFrom = pEmailSubject = pEmailTo = pSmtpServerPortText = "";
            pSmtpServerPort = 0;
            pEmailNotificationsEnabled = pUseQuietMode = false;

            try
            {
                using (var oConnection = OpenConnection())
                using (var oCommand = new SqliteCommand("SELECT PathToSendMailExe, SmtpServer, EmailFrom, SmtpServerPort, EmailSubject, EmailTo, " +
                    "NotificationsEnabled, QuietMode FROM EmailSettings WHERE Id = 1", oConnection))
                using (var oReader = oCommand.ExecuteReader())
                {
                    if (!oReader.Read())
                        return false;

                    pPathToSendMailExe = oReader.GetString(0);
                    pSmtpServer = oReader.GetString(1);
                    pEmailFrom = oReader.GetString(2);
                    pSmtpServerPort = oReader.GetInt32(3);
                    pSmtpServerPortText = pSmtpServerPort.ToString();
                    pEmailSubject = oReader.GetString(4);
                    pEmailTo = oReader.GetString(5);
                    pEmailNotificationsEnabled = oReader.GetBoolean(6);
                    pUseQuietMode = oReader.GetBoolean(7);
                    return true;
                }
            }
            catch (Exception ex)
            {
                Logger.Log("(error) reading email notification settings:" + ex.Message, true, true, false, false, false, true, false);
                return false;
            }
        }

        public static bool SaveEmailNotificationSettings(string pPathToSendMailExe, string pSmtpServer, string pEmailFrom, int pSmtpServerPort,
            string pEmailSubject, string pEmailTo, bool pEmailNotificationsEnabled, bool pUseQuietMode)
        {
            try
            {
                using (var oConnection = OpenConnection())
                using (var oCommand = new SqliteCommand("INSERT OR REPLACE INTO EmailSettings VALUES (1, $exe, $server, $from, $port, $subject, $to, $enabled, $quiet)", oConnection))
                {
                    oCommand.Parameters.AddWithValue("$exe", pPathToSendMailExe);
                    oCommand.Parameters.AddWithValue("$server", pSmtpServer);
                    oCommand.Parameters.AddWithValue("$from", pEmailFrom);
                    oCommand.Parameters.AddWithValue("$port", pSmtpServerPort);
                    oCommand.Parameters.AddWithValue("$subject", pEmailSubject);
                    oCommand.Parameters.AddWithValue("$to", pEmailTo);
                    oCommand.Parameters.AddWithValue("$enabled", pEmailNotificationsEnabled);
                    oCommand.Parameters.AddWithValue("$quiet", pUseQuietMode);
                    oCommand.ExecuteNonQuery();
                }
                return true;
            }
            catch (Exception ex)
            {
                Logger.Log("(error) saving email notification settings:" + ex.Message, true, true, false, false, true, true, false);
                return false;
            }
        }

        #endregion


        #region Private functions...

        /// <summary>
        /// Opens the database first if OpenDatabase has not run yet.
        /// </summary>
        private static SqliteConnection OpenConnection()
        {
            if (_ConnectionString == null && !OpenDatabase())
                throw new InvalidOperationException("The settings database could not be opened");

            var oConnection = new SqliteConnection(_ConnectionString);
            oConnection.Open();
            return oConnection;
        }

        #endregion
    }
}
