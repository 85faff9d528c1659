using System;
using Oracle.DataAccess.Client;

namespace YtCrawler
{
	/// <summary>
	/// One filter of the videos page: the column with its condition (for example "views > "), and
	/// the value bound to it as a parameter of its type.
	/// </summary>
	public class DataFilter
	{
		private String parameter;
		private OracleDbType type;
		private UInt16 flags;
		private Object value;
		
		public DataFilter (String parameter, OracleDbType type, UInt16 flags, Object value)
		{
			this.parameter = parameter;
			this.type = type;
			this.flags = flags;
			this.value = value;
		}
		
		public String Parameter
		{
			get { return parameter; }
		}
		
		public OracleDbType Type
		{
			get { return type; }
		}
		
		public Object Value
		{
			get { return value; }
		}
	}
}
