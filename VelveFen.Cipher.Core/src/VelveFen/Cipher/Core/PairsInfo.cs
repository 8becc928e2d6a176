/*
 * Bundles a title, a code page id and an array of PairInfo records, all read-only.
 */
using VelveFen.Cipher.Core.Utility;

namespace VelveFen.Cipher.Core
{
	/// <summary>
	/// This class corresponds to a MTE file.
	/// </summary>
	public sealed class PairsInfo
	{
		private string title;
		private int codePageID;
		private PairInfo[] pairs;

		public PairsInfo( string title, int codePageID, PairInfo[] pairs ) 
		{
			this.title = title;
			this.codePageID = codePageID;
			// Stored by reference, not copied.
			this.pairs = pairs;
		}


		public PairInfo[] Pairs
		{
			get { return( this.pairs ); }
		}
		
		public string Title
		{
			get { return( this.title ); }
		}
		
		public int CodePageID
		{
			get { return( this.codePageID ); }
		}
	}
}
