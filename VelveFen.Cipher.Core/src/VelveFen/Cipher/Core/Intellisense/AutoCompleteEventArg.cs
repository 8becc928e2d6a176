/*
 * Event data with two flags, TooMany and TooFew, fixed at construction and read-only afterwards.
 */
using System;

namespace VelveFen.Cipher.Core.Intellisense
{
	public class AutoCompleteEventArg : EventArgs
	{
		private bool tooMany;
		private bool tooFew;

		public AutoCompleteEventArg( bool _tooMany, bool _tooFew )
		{
			tooMany = _tooMany;
			tooFew = _tooFew;
		}

		public bool TooMany
		{
			get{ return tooMany; }
		}

		public bool TooFew
		{
			get{ return tooFew; }
		}
	}
}
