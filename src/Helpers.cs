using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Calranex.Utility;
using NAudio.Codecs;
using NAudio.Wave;
using Npgsql;
using NpgsqlTypes;

namespace Calranex.Unity.Connection.PythonScriptingHost
{
    /// <summary>
    /// The object named Helpers in a script's scope: calls on the active database of the Connection
    /// server, on files and on time. A failing call logs an "(error)" line and returns its failure value.
    /// </summary>
    public class Helpers
    {
        #region Class variables...

        // The PostgreSQL type of each ProcDataType, in the enum's order (BigInt, Boolean, Byte, Char, ...).
        private static readonly NpgsqlDbType[] ProcTypes =
        {
            NpgsqlDbType.Bigint, NpgsqlDbType.Boolean, NpgsqlDbType.Smallint, NpgsqlDbType.Char, NpgsqlDbType.Date, NpgsqlDbType.Timestamp,
            NpgsqlDbType.Integer, NpgsqlDbType.Text, NpgsqlDbType.Varchar, NpgsqlDbType.Smallint, NpgsqlDbType.Text, NpgsqlDbType.Varchar
        };

        private NpgsqlCommand _ProcCommand;
        private readonly Stopwatch _Timer = new Stopwatch();

        #endregion


        #region Public properties and methods...

        public void SetActiveDatabase(string pDatabaseName)
        {
            GlobalItems.CurrentConnectionServer.ActiveDatabaseName = pDatabaseName;
        }

        public int GetCount(string pCountQuery, string[] pParameters)
        {
            return Run("GetCount", -1, () => Query(NewCommand(pCountQuery, pParameters), oCommand => Convert.ToInt32(oCommand.ExecuteScalar())),
                pCountQuery, pParameters);
        }

        /// <summary>
        /// The first column of the first row as text; "" when there is none.
        /// </summary>
        public string GetSingleValue(string pQueryString, params object[] pParams)
        {
            return Run("GetSingleValue", "", () => Query(NewCommand(pQueryString, pParams), oCommand => Convert.ToString(oCommand.ExecuteScalar())),
                pQueryString, pParams);
        }

        public bool ExecuteQuery(string pQuery, string[] pParameters)
        {
            return Run("ExecuteQuery", false, () => Query(NewCommand(pQuery, pParameters), oCommand =>
            {
                oCommand.ExecuteNonQuery();
                return true;
            }), pQuery, pParameters);
        }

        public DataTable CreateDataTable(string pSql, string[] pParameters)
        {
            return Run("CreateDataTable", null, () => Query(NewCommand(pSql, pParameters), oCommand =>
            {
                // Fill, unlike DataTable.Load, leaves the columns writable for the script.
                var oTable = new DataTable();
                new NpgsqlDataAdapter(oCommand).Fill(oTable);
                return oTable;
            }), pSql, pParameters);
        }

        /// <summary>
        /// Inserts every row into pTargetTableName by column name, all or none.
        /// </summary>
        public bool InsertDataTableIntoDatabase(DataTable pTable, string pTargetTableName)
        {
            return Run("InsertDataTableIntoDatabase", false, () =>
            {
                var aColumns = pTable.Columns.Cast<DataColumn>().ToArray();
                var sSql = "INSERT INTO " + pTargetTableName + " (" +
                           string.Join(", ", aColumns.Select(c => c.ColumnName)) + ") VALUES (" +
                           string.Join(", ", aColumns.Select((c, i) => "$" + (i + 1))) + ")";

                using (var oConnection = GlobalItems.CurrentConnectionServer.OpenActiveDatabase())
                using (var oTransaction = oConnection.BeginTransaction())
                {
                    foreach (DataRow oRow in pTable.Rows)
                    {
                        var oCommand = NewCommand(sSql, oRow.ItemArray);
                        oCommand.Connection = oConnection;
                        oCommand.ExecuteNonQuery();
                    }
                    oTransaction.Commit();
                }
                return true;
            }, pTargetTableName);
        }

        /// <summary>
        /// Starts a stored procedure call; AddCommandParam adds its parameters and ExecuteProc runs it.
        /// </summary>
        public void StartNewCommand(string pStoredProcName)
        {
            _ProcCommand = new NpgsqlCommand(pStoredProcName) { CommandType = CommandType.StoredProcedure };
        }

        public void AddCommandParam(string pParamName, ProcDataType pDataType, string pValue) => AddProcParam(pParamName, pDataType, pValue);

        public void AddCommandParam(string pParamName, ProcDataType pDataType, bool pValue) => AddProcParam(pParamName, pDataType, pValue);

        public void AddCommandParam(string pParamName, ProcDataType pDataType, DateTime pValue) => AddProcParam(pParamName, pDataType, pValue);

        public void AddCommandParam(string pParamName, ProcDataType pDataType, int pValue) => AddProcParam(pParamName, pDataType, pValue);

        public void AddCommandParam(string pParamName, ProcDataType pDataType, long pValue) => AddProcParam(pParamName, pDataType, pValue);

        /// <summary>
        /// Runs the procedure and returns pColumnName (the first column when empty) of the row it
        /// returns, which holds its INOUT parameters; "" when there is none.
        /// </summary>
        public string ExecuteProc(string pColumnName = "")
        {
            return Run("ExecuteProc", "", () => Query(_ProcCommand, oCommand =>
            {
                using (var oReader = oCommand.ExecuteReader())
                {
                    if (!oReader.Read())
                        return "";

                    return Convert.ToString(pColumnName.Length == 0 ? oReader[0] : oReader[pColumnName]);
                }
            }), _ProcCommand);
        }

        public void ExecuteProc_NoRet()
        {
            Run("ExecuteProc_NoRet", 0, () => Query(_ProcCommand, oCommand => oCommand.ExecuteNonQuery()), _ProcCommand);
        }

        /// <summary>
        /// Compares the server's version ("12.5.1.21900-3": major.minor.rev.build-es) part by part.
        /// </summary>
        public bool IsConnectionVersionAtLeast(int pMajor, int pMinor, int pRev, int pBuild, int pEs)
        {
            return Run("IsConnectionVersionAtLeast", false, () =>
            {
                var aServer = GlobalItems.CurrentConnectionServer.UnityVersionString.Split('.', '-').Select(int.Parse).ToArray();
                var aWanted = new[] { pMajor, pMinor, pRev, pBuild, pEs };

                for (var iPart = 0; iPart < aWanted.Length; iPart++)
                {
                    if (aServer[iPart] != aWanted[iPart])
                        return aServer[iPart] > aWanted[iPart];
                }
                return true;
            }, pMajor, pMinor, pRev, pBuild, pEs);
        }

        /// <summary>
        /// The first row names the columns; every column is text.
        /// </summary>
        public DataTable ReadCsvFileIntoDataTable(string pPathToCsvFile)
        {
            return Run("ReadCsvFileIntoDataTable", null, () =>
            {
                var oRows = ParseCsv(File.ReadAllText(pPathToCsvFile));
                var oTable = new DataTable();

                foreach (var sName in oRows[0])
                    oTable.Columns.Add(sName);

                foreach (var oFields in oRows.Skip(1))
                    oTable.Rows.Add(oFields.ToArray());

                return oTable;
            }, pPathToCsvFile);
        }

        public void SaveDataTableAsCsvFile(DataTable pDataTable, string pTargetFileName)
        {
            Run("SaveDataTableAsCsvFile", false, () =>
            {
                var oCsv = new StringBuilder();
                oCsv.Append(string.Join(",", pDataTable.Columns.Cast<DataColumn>().Select(c => CsvField(c.ColumnName)))).Append("\r\n");

                foreach (DataRow oRow in pDataTable.Rows)
                    oCsv.Append(string.Join(",", oRow.ItemArray.Select(o => CsvField(Convert.ToString(o))))).Append("\r\n");

                File.WriteAllText(pTargetFileName, oCsv.ToString());
                return true;
            }, pTargetFileName);
        }

        /// <summary>
        /// Appends pString to the file as one line.
        /// </summary>
        public void AppendToFile(string pPathToFile, string pString)
        {
            Run("AppendToFile", false, () =>
            {
                File.AppendAllText(pPathToFile, pString + Environment.NewLine);
                return true;
            }, pPathToFile, pString);
        }

        public void WriteToLog(string pString)
        {
            Logger.Log(pString, true, true, false, false, false, true, false);
        }

        /// <summary>
        /// Adds a file for the silent run to zip into its email.
        /// </summary>
        public bool AddFileToEmailNotification(string pPathToFile)
        {
            return Run("AddFileToEmailNotification", false, () =>
            {
                if (!File.Exists(pPathToFile))
                    throw new FileNotFoundException("file not found:" + pPathToFile);

                GlobalItems.AdditionalFilesToEmail.Add(pPathToFile);
                return true;
            }, pPathToFile);
        }

        public void StartTimer()
        {
            _Timer.Restart();
        }

        public long StopTimer()
        {
            _Timer.Stop();
            return _Timer.ElapsedMilliseconds;
        }

        /// <summary>
        /// Waits for OK in a message box, shown on the editor's thread; with popups suppressed
        /// (silent run) only logs the message.
        /// </summary>
        public void Pause(string pMessage = "")
        {
            Action oShow = () => Logger.Log("Script paused: " + pMessage, true, true, false, false, true, true, false);
            var oForm = Application.OpenForms.Cast<Form>().FirstOrDefault();

            if (oForm != null && oForm.InvokeRequired)
                oForm.Invoke(oShow);
            else
                oShow();
        }

        /// <summary>
        /// Stores the file on the server under a new name and returns that name. With pConvertToPcmFirst
        /// a mu-law or A-law file is stored as 16-bit PCM.
        /// </summary>
        public string UploadWavFile(string pPathToWavFile, bool pConvertToPcmFirst)
        {
            return Run("UploadWavFile", "", () =>
            {
                var aData = pConvertToPcmFirst ? ConvertToPcm(pPathToWavFile) : File.ReadAllBytes(pPathToWavFile);
                var sName = Guid.NewGuid() + ".wav";

                Query(NewCommand("INSERT INTO tbl_voicefile (streamfilename, filedata) VALUES ($1, $2)", new object[] { sName, aData }),
                    oCommand => oCommand.ExecuteNonQuery());
                return sName;
            }, pPathToWavFile, pConvertToPcmFirst);
        }

        public bool DownloadWavFile(string pLocalWavFilePath, string pConnectionFileName)
        {
            return Run("DownloadWavFile", false, () =>
            {
                var aData = Query(NewCommand("SELECT filedata FROM tbl_voicefile WHERE streamfilename = $1", new object[] { pConnectionFileName }),
                    oCommand => oCommand.ExecuteScalar() as byte[]);
                if (aData == null)
                    throw new FileNotFoundException("no voice file named " + pConnectionFileName);

                File.WriteAllBytes(pLocalWavFilePath, aData);
                return true;
            }, pLocalWavFilePath, pConnectionFileName);
        }

        #endregion


        #region Private functions...

        /// <summary>
        /// Runs one call; on an exception logs it and returns pFailValue. In Debug Mode each call is
        /// logged first with pArguments, its SQL and parameter values.
        /// </summary>
        private static T Run<T>(string pCallName, T pFailValue, Func<T> pCall, params object[] pArguments)
        {
            Logger.Log("Helpers." + pCallName + ": " + string.Join(" | ", pArguments.Select(Describe)), true, true, false, true, false, true, false);

            try
            {
                return pCall();
            }
            catch (Exception ex)
            {
                Logger.Log("(error) " + pCallName + ":" + ex.Message, true, true, false, false, false, true, false);
                return pFailValue;
            }
        }

        /// <summary>
        /// Runs pCommand on a new connection to the active database.
        /// </summary>
        private static T Query<T>(NpgsqlCommand pCommand, Func<NpgsqlCommand, T> pRun)
        {
            using (var oConnection = GlobalItems.CurrentConnectionServer.OpenActiveDatabase())
            {
                pCommand.Connection = oConnection;
                return pRun(pCommand);
            }
        }

        /// <summary>
        /// pValues become $1..$n. Text goes as type unknown, so the server reads '5' as the integer a
        /// query compares it with.
        /// </summary>
        private static NpgsqlCommand NewCommand(string pSql, object[] pValues)
        {
            var oCommand = new NpgsqlCommand(pSql);

            foreach (var oValue in pValues ?? new object[0])
            {
                if (oValue is string)
                    oCommand.Parameters.Add(new NpgsqlParameter { NpgsqlDbType = NpgsqlDbType.Unknown, Value = oValue });
                else
                    oCommand.Parameters.Add(new NpgsqlParameter { Value = oValue ?? DBNull.Value });
            }
            return oCommand;
        }

        private void AddProcParam(string pParamName, ProcDataType pDataType, object pValue)
        {
            _ProcCommand.Parameters.Add(new NpgsqlParameter(pParamName, ProcTypes[(int)pDataType]) { Value = pValue ?? DBNull.Value });
        }

        /// <summary>
        /// An argument as the debug line shows it: a list as its items, a procedure call as its name and parameters.
        /// </summary>
        private static string Describe(object pArgument)
        {
            if (pArgument is NpgsqlCommand oCommand)
                return oCommand.CommandText + Describe(oCommand.Parameters.Select(p => p.ParameterName + "=" + Describe(p.Value)));

            if (pArgument is IEnumerable<object> oItems)
                return "(" + string.Join(", ", oItems.Select(Describe)) + ")";

            return Convert.ToString(pArgument);
        }

        private static string CsvField(string pValue)
        {
            if (pValue.IndexOfAny(new[] { ',', '"', '\r', '\n' }) < 0)
                return pValue;

            return "\"" + pValue.Replace("\"", "\"\"") + "\"";
        }

        /// <summary>
        /// Splits CSV text into rows of fields; a quoted field may hold commas, doubled quotes and line breaks.
        /// </summary>
        private static List<List<string>> ParseCsv(string pText)
        {
            var oRows = new List<List<string>>();
            var oFields = new List<string>();
            var oField = new StringBuilder();
            var bQuoted = false;

            // A last line without a line break ends like the others.
            if (!pText.EndsWith("\n"))
                pText += "\n";

            for (var iPos = 0; iPos < pText.Length; iPos++)
            {
                var cChar = pText[iPos];

                if (bQuoted)
                {
                    if (cChar != '"')
                        oField.Append(cChar);
                    else if (iPos + 1 < pText.Length && pText[iPos + 1] == '"')
                        oField.Append(pText[++iPos]);
                    else
                        bQuoted = false;
                }
                else if (cChar == '"')
                    bQuoted = true;
                else if (cChar == ',' || cChar == '\n')
                {
                    oFields.Add(oField.ToString());
                    oField.Clear();
                    if (cChar == '\n')
                    {
                        oRows.Add(oFields);
                        oFields = new List<string>();
                    }
                }
                else if (cChar != '\r')
                    oField.Append(cChar);
            }
            return oRows;
        }

        /// <summary>
        /// A mu-law or A-law file decoded to 16-bit PCM; any other file as it is.
        /// </summary>
        private static byte[] ConvertToPcm(string pPathToWavFile)
        {
            using (var oReader = new WaveFileReader(pPathToWavFile))
            {
                var eEncoding = oReader.WaveFormat.Encoding;
                if (eEncoding != WaveFormatEncoding.MuLaw && eEncoding != WaveFormatEncoding.ALaw)
                    return File.ReadAllBytes(pPathToWavFile);

                var aEncoded = new byte[oReader.Length];
                var iCount = oReader.Read(aEncoded, 0, aEncoded.Length);
                var aSamples = aEncoded.Take(iCount)
                    .Select(b => eEncoding == WaveFormatEncoding.MuLaw ? MuLawDecoder.MuLawToLinearSample(b) : ALawDecoder.ALawToLinearSample(b))
                    .ToArray();

                // MemoryStream.ToArray still works after the writer has closed the stream.
                var oPcm = new MemoryStream();
                using (var oWriter = new WaveFileWriter(oPcm, new WaveFormat(oReader.WaveFormat.SampleRate, 16, oReader.WaveFormat.Channels)))
                    oWriter.WriteSamples(aSamples, 0, aSamples.Length);

                return oPcm.ToArray();
            }
        }

        #endregion
    }
}
