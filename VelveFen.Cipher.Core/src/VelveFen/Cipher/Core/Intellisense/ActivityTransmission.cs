namespace VelveFen.Cipher.Core.Intellisense
{
	/// <summary>
	/// This class is used to transmit events generated between
	/// components during the intellisense parse cycle.
	/// </summary>
	public class ActivityTransmission
	{
		private string source;
		private string text;

		/// <summary>
		/// Both values are stored as given, so either may be null.
		/// </summary>
		public ActivityTransmission( string _source, string _text )
		{
			source = _source;
			text = _text;
		}

		public string Source
		{
			get
			{
				return source;
			}
		}

		public string Text
		{
			get
			{
				return text;
			}
		}
	}
}
