namespace Calranex.Unity.Connection.PythonScriptingHost
{
    /// <summary>
    /// The type of a stored procedure parameter passed to Helpers.AddCommandParam; Helpers maps each
    /// to its PostgreSQL type.
    /// </summary>
    public enum ProcDataType
    {
        BigInt,
        Boolean,
        Byte,
        Char,
        Date,
        DateTime,
        Integer,
        LVarChar,
        NVarChar,
        SmallInt,
        Text,
        VarChar
    }
}
