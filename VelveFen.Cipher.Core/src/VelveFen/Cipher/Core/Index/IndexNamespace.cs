namespace VelveFen.Cipher.Core.Index
{
	/// <summary>
	/// Placeholder: the provider and the keyboard navigation import this namespace but use no
	/// type from it.
	/// </summary>
	internal static class IndexNamespace
	{
	}
}
