namespace Calranex.Unity.Connection.PythonScriptingHost
{
    // PLACEHOLDER: replaced by the script engine work.
    public enum ProcDataType { BigInt, Boolean, Byte, Char, Date, DateTime, Integer, LVarChar, NVarChar, SmallInt, Text, VarChar }
}
