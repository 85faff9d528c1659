// Stand-in for ODP.NET's Oracle.DataAccess.Client, which no registry serves: the members YtCrawler
// calls, handed on to Npgsql and PostgreSQL. The data source "host[:port]/database" names the
// PostgreSQL server and database; bind variables are written :name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using Npgsql;
using NpgsqlTypes;
using Oracle.DataAccess.Types;

namespace Oracle.DataAccess.Client
{
    public enum OracleDbType { Char, Varchar2, Decimal, Date }

    /// <summary>
    /// One connection shared by the pages and the crawlers: each command runs alone on it, under a
    /// lock on this object.
    /// </summary>
    public class OracleConnection
    {
        private readonly NpgsqlConnection connection = new NpgsqlConnection();

        public string ConnectionString { get; set; }

        public ConnectionState State { get { return connection.State; } }

        internal NpgsqlConnection Connection { get { return connection; } }

        public void Open()
        {
            lock (this)
            {
                connection.ConnectionString = Translate(ConnectionString);
                connection.Open();
            }
        }

        public void Close()
        {
            lock (this)
                connection.Close();
        }

        /// <summary>
        /// "Data Source=host[:port]/database;User Id=u;Password=p;Pooling=True;" as Npgsql's form.
        /// </summary>
        private static string Translate(string oracle)
        {
            NpgsqlConnectionStringBuilder builder = new NpgsqlConnectionStringBuilder();
            foreach (string pair in oracle.Split(';'))
            {
                int equals = pair.IndexOf('=');
                if (equals < 0)
                    continue;
                string value = pair.Substring(equals + 1).Trim();
                switch (pair.Substring(0, equals).Trim().ToLowerInvariant())
                {
                    case "data source":
                        string[] source = value.Split(new char[] { '/' }, 2);
                        string[] host = source[0].Split(':');
                        builder.Host = host[0];
                        if (host.Length > 1)
                            builder.Port = int.Parse(host[1]);
                        if (source.Length > 1)
                            builder.Database = source[1];
                        break;
                    case "user id":
                        builder.Username = value;
                        break;
                    case "password":
                        builder.Password = value;
                        break;
                    case "pooling":
                        builder.Pooling = bool.Parse(value);
                        break;
                }
            }
            return builder.ConnectionString;
        }
    }

    public class OracleParameter
    {
        internal string Name;
        internal OracleDbType Type;
        internal object Value;
    }

    public class OracleParameterCollection : IEnumerable<OracleParameter>
    {
        private readonly List<OracleParameter> parameters = new List<OracleParameter>();

        /// <summary>
        /// The direction argument is ignored, so every parameter is bound as input, whereas ODP.NET
        /// honours output and return directions.
        /// </summary>
        public OracleParameter Add(string name, OracleDbType dbType, object val, ParameterDirection dir)
        {
            OracleParameter parameter = new OracleParameter { Name = name, Type = dbType, Value = val };
            parameters.Add(parameter);
            return parameter;
        }

        public IEnumerator<OracleParameter> GetEnumerator() { return parameters.GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class OracleCommand : IDisposable
    {
        private static readonly NpgsqlDbType[] types = { NpgsqlDbType.Text, NpgsqlDbType.Text, NpgsqlDbType.Numeric, NpgsqlDbType.Timestamp };

        private readonly OracleConnection connection;
        private readonly OracleParameterCollection parameters = new OracleParameterCollection();

        public OracleCommand(string commandText, OracleConnection connection)
        {
            CommandText = commandText;
            this.connection = connection;
        }

        public string CommandText { get; set; }

        /// <summary>
        /// PostgreSQL keeps no client statement cache for this stand-in, so the flag is only kept.
        /// </summary>
        public bool AddToStatementCache { get; set; }

        public OracleParameterCollection Parameters { get { return parameters; } }

        /// <summary>
        /// Reads every row before the connection is let go, so several readers can be open on it.
        /// </summary>
        public OracleDataReader ExecuteReader()
        {
            lock (connection)
                using (NpgsqlCommand command = Create())
                using (NpgsqlDataReader reader = command.ExecuteReader())
                    return new OracleDataReader(reader);
        }

        public int ExecuteNonQuery()
        {
            lock (connection)
                using (NpgsqlCommand command = Create())
                    return command.ExecuteNonQuery();
        }

        public object ExecuteScalar()
        {
            lock (connection)
                using (NpgsqlCommand command = Create())
                    return command.ExecuteScalar();
        }

        /// <summary>
        /// Does nothing here, whereas ODP.NET's command releases its resources on Dispose.
        /// </summary>
        public void Dispose()
        {
        }

        private NpgsqlCommand Create()
        {
            NpgsqlCommand command = new NpgsqlCommand(CommandText, connection.Connection);
            // Parameters are matched by name here, whereas ODP.NET's command binds them by
            // position unless BindByName is set.
            foreach (OracleParameter parameter in parameters)
                command.Parameters.Add(new NpgsqlParameter(parameter.Name, types[(int)parameter.Type]) { Value = parameter.Value });
            return command;
        }
    }

    public class OracleDataReader : IDisposable
    {
        private readonly List<object[]> rows = new List<object[]>();
        private readonly int fieldCount;
        private int row = -1;

        internal OracleDataReader(NpgsqlDataReader reader)
        {
            fieldCount = reader.FieldCount;
            while (reader.Read())
            {
                object[] values = new object[fieldCount];
                reader.GetValues(values);
                rows.Add(values);
            }
        }

        public int FieldCount { get { return fieldCount; } }

        public bool Read()
        {
            return ++row < rows.Count;
        }

        public string GetString(int i) { return (string)Get(i); }

        public decimal GetDecimal(int i) { return Convert.ToDecimal(Get(i)); }

        public DateTime GetDateTime(int i) { return (DateTime)Get(i); }

        /// <summary>
        /// The rows were read at once, so only they are let go.
        /// </summary>
        public void Dispose()
        {
            rows.Clear();
        }

        private object Get(int i)
        {
            object value = rows[row][i];
            if (value is DBNull)
                throw new OracleNullValueException();
            return value;
        }
    }
}
