using GenericCache;

namespace VelveFen.Cipher.Core.Intellisense
{
	/// <summary>
	/// Cacheable data object of the inline intellisense results; it contains
	/// the number of uses of this entry.
	/// </summary>
	public class iEntry : ICacheable
	{
		/// <summary>
		/// Every entry counts as one unit of cache size no matter its content.
		/// </summary>
		private int bytesUsed = 1;
		public int BytesUsed
		{
			get
			{
				return bytesUsed;
			}
		}

		private int count;
		public int Count
		{
			get
			{
				return count;
			}
		}

		/// <summary>
		/// Count is fixed at construction.
		/// </summary>
		public iEntry( int _count )
		{
			count = _count;
		}


	}
}
