namespace Localization
{
	/// <summary>Raised by the session service after a session update changed the UI language.</summary>
	internal delegate void ServiceChangedHandler(object sender, LanguageChangeInfo e);
}
