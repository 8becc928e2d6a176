using System;
using System.Diagnostics;
using VelveFen.Cipher.Core.Diagnostics;

namespace FileLogging
{
	/// <summary>
	/// Logger that writes the trace output to a time-stamped log file.
	/// </summary>
	internal class TraceFileLogger : ILogger, IDisposable
	{
		private static string listenerName = "PreciseWriter Main Log Listener";

		/// <summary>
		/// Only one listener per logger; Install replaces any earlier one.
		/// </summary>
		private TimeStampedTextListener listener;

		public TraceFileLogger()
		{
		}


		public void Dispose()
		{
			RemoveListener();
		}


		/// <summary>
		/// Installs a trace listener that writes to the given file
		/// </summary>
		/// <param name="file">The log file</param>
		public void Install( string file )
		{
			// Removing first keeps a second Install from leaving the old file open and logging
			// twice.
			RemoveListener();
			listener = new TimeStampedTextListener( file, listenerName );
			Trace.Listeners.Add( listener );
			// AutoFlush is global to Trace, so every listener now flushes after each write.
			Trace.AutoFlush = true;
		}


		private void RemoveListener()
		{
			if( listener != null )
			{
				// Removal is by instance, so another logger's listener of the same name stays.
				Trace.Listeners.Remove( listener );
				listener.Flush();
				listener.Dispose();
			}
		}
	}
}
