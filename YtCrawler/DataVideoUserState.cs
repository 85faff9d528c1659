/*
 * Carries a byte code with either a row number and its DataVideoProperties or a text message,
 * depending on which constructor runs; nothing changes these values afterward.
 */
using System;
using Google.GData.Client;
using Google.GData.YouTube;

namespace YtCrawler
{
	public class DataVideoUserState : IDisposable
	{
		private Byte code;
		private UInt32 row;
		private String message;
		private DataVideoProperties properties;
		
		public DataVideoUserState (Byte code, UInt32 row, DataVideoProperties properties)
		{
			this.code = code;
			this.row = row;
			this.properties = properties;
		}
		
		/// <summary>
		/// Row stays 0 and Properties stays null here, while the other constructor leaves Message
		/// null instead.
		/// </summary>
		public DataVideoUserState (Byte code, String message)
		{
			this.code = code;
			this.message = message;
		}
		
		private void Destruct ()
		{
		}
		
		public Byte Code
		{
			get { return code; }
		}
		
		public UInt32 Row
		{
			get { return row; }
		}
		
		public String Message
		{
			get { return message; }
		}
		
		public DataVideoProperties Properties
		{
			get { return properties; }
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
			GC.SuppressFinalize(this);
		}
	}
}
