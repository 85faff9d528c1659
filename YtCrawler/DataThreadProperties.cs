/*
 * Holds one OracleCommand, set in the constructor and read back through Query; the instance never
 * replaces it.
 */
using System;
using Oracle.DataAccess.Client;

namespace YtCrawler
{
	public class DataThreadProperties : IDisposable
	{
		private OracleCommand query;
		
		public DataThreadProperties (OracleCommand query)
		{
			this.query = query;
		}
		
		private void Destruct ()
		{
		}
		
		public OracleCommand Query
		{
			get { return query; }
		}
		
		protected virtual void Dispose (Boolean disposing)
		{
			if (disposing)
			{
				Destruct();
			}
		}
		
		public void Dispose ()
		{
			Dispose(true);
			// Runs after Dispose(true), so cleanup comes before finalization is suppressed.
			GC.SuppressFinalize(this);
		}
	}
}
