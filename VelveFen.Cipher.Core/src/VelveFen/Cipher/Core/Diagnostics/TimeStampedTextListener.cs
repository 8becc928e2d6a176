/*
 * Trace listener that writes to a file through TextWriterTraceListener and puts the local date and
 * time, to the millisecond, in front of every WriteLine.
 */
using System;
using System.Diagnostics;

namespace VelveFen.Cipher.Core.Diagnostics
{
	public class TimeStampedTextListener : TextWriterTraceListener
	{
		public TimeStampedTextListener( string file, string name ) 
			: base( file, name )
		{
		}


		/// <summary>
		/// Overridden version of WriteLine from base class
		/// </summary>
		public override void WriteLine( Object o )
		{
			// A null object writes nothing at all, not even a timestamp or an empty line.
			if( o == null )
				return;

			// Goes through the string overload, so object lines get the same prefix.
			this.WriteLine( o.ToString() );
		}

	
		/// <summary>
		/// Overridden version of WriteLine from base class
		/// </summary>
		public override void WriteLine( String message )
		{
			// Only WriteLine adds the prefix; Write is not overridden and passes text through the
			// base unchanged.
			string timestamped = DateTimeMessagePrefix + message;
			base.WriteLine( timestamped );
		}


		#region Time Stamp helpers


		private string DateTimeMessagePrefix
		{
			get
			{
				// Read again on each call, so every line carries its own write time.
				DateTime now = DateTime.Now;
				System.Text.StringBuilder timestamp = new System.Text.StringBuilder();
				timestamp.Append( now.ToShortDateString() );
				timestamp.Append( " " );
				// Fields are zero-padded: 9:05:03 and 42 ms gives "09:05:03.042: " after the
				// culture's short date.
				timestamp.Append( now.Hour.ToString().PadLeft( 2, '0' ) );
				timestamp.Append( ":" );
				timestamp.Append( now.Minute.ToString().PadLeft( 2, '0' ) );
				timestamp.Append( ":" );
				timestamp.Append( now.Second.ToString().PadLeft( 2, '0' ) );
				timestamp.Append( "." );
				timestamp.Append( now.Millisecond.ToString().PadLeft( 3, '0' ) );
				timestamp.Append( ": " );
				return( timestamp.ToString() );
			}
		}


		#endregion
	}
}
