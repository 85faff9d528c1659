// Stand-in for ODP.NET's Oracle.DataAccess.Types: the one type the Client stand-in uses.
using System;

namespace Oracle.DataAccess.Types
{
    /// <summary>
    /// Thrown by a typed getter of OracleDataReader when the column holds a null value.
    /// </summary>
    public class OracleNullValueException : Exception
    {
        public OracleNullValueException()
            : base("Column contains NULL data")
        {
        }
    }
}
