using System.Collections.Generic;

namespace GenericCache
{
	/// <summary>An object that can be kept in a Cache; it tells how much room it takes.</summary>
	public interface ICacheable
	{
		int BytesUsed { get; }
	}

	/// <summary>A keyed store of cacheable objects.</summary>
	public class Cache<TKey, TValue> : Dictionary<TKey, TValue> where TValue : ICacheable
	{
	}
}
