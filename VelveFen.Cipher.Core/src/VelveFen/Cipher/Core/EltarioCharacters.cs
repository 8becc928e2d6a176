namespace VelveFen.Cipher.Core
{
	/// <summary>
	/// This class encapsulates all characters or character
	/// strings used by the Cipher system.
	/// </summary>
	public sealed class EltarioCharacters
	{
		private EltarioCharacters()
		{

		}


		public const char MaskChar = '˘';
		public const char ConnectorChar = '༶';
		/// <summary>
		/// Static and not readonly, so it can be reassigned even though ConnectorChar is a
		/// constant.
		/// </summary>
		public static string ConnectorString = "༶";
	}
}
