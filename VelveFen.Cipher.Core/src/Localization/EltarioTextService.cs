/*
 * Checks text for Eltario characters and calls the server for Eltario text. A character above code
 * 255 counts as Eltario, and the string checks build on that test to decide whether the web
 * service is called at all. Methods that transform text either return the input unchanged, or pass
 * it with the session id to the matching server call and return the server's string.
 */
using System;
using VelveFen.Cipher.Core;
using VelveFen.Cipher.Core.Services;
using VelveFen.Cipher.Core.Resources;

namespace Localization
{
	[NonSharedContext]
	[RetryContext]
	class EltarioTextService : EltarioServiceBase, IEltarioTextService
	{
		internal EltarioTextService(EltarioServiceProvider serviceProvider) : base(serviceProvider) {}
		
		#region IEltarioTextService Members
		/// <inheritdoc/>
		public bool IsEltarioBase(string text, EltarioTextMode mode)
		{
			// With MixedText the first non-Eltario character returns false, so a true result needs
			// every character to be Eltario; any other mode returns true if at least one is. Empty
			// text gives false in both, and 'a' followed by a character above 255 is false for
			// MixedText but true for EltarioText.
			bool isContainsEltarioBase = false;
			foreach (char c in text) {
				if (this.IsEltarioBase(c)) {
					isContainsEltarioBase = true;
				}else if (mode == EltarioTextMode.MixedText) {
					return false;
				}
			}
			return isContainsEltarioBase;
		}
		/// <inheritdoc/>
		public bool IsEltarioBase(char character)
		{
			// Only the char value decides: 233 is not Eltario, 256 and above are.
			return character > 255;
		}
		/// <inheritdoc/>
		[RetryOnNull]
		public string GetMeaningForEltarioText(string eltarioText)
		{
			if (eltarioText == null || eltarioText.Length == 0) {
				throw new System.ArgumentNullException("eltarioText", "eltarioText cannot be null or empty");
			}
			// Requires the whole text to be Eltario characters, so mixed or plain text is rejected
			// before any server call.
			if (!this.IsEltarioBase(eltarioText, EltarioTextMode.MixedText))
			{
				throw new ArgumentException("Eltario Text must be selected.");
			}
			return this.WebService.get_meaning_from_Eltario(this.SessionId, eltarioText);
		}
		/// <inheritdoc/>
		[RetryOnNull]
		public string PredictEltarioText(string plainText)
		{
			// Uses the text itself as the mask.
			return this.PredictEltarioText(plainText, plainText);
		}
		/// <inheritdoc/>
		[RetryOnNull]
		public string PredictEltarioText(string plainText, string mask)
		{
			if (plainText == null) {
				throw new System.ArgumentNullException("plainText");
			}
			// Empty text, or text that already holds a Eltario character, is returned as it is
			// without calling the server.
			if (plainText.Length == 0 || this.IsEltarioBase(plainText, EltarioTextMode.EltarioText)) {
				return plainText;
			}
			// The server call takes the mask before the plain text.
			return this.WebService.predict_eltario(this.SessionId, mask, plainText);
		}
		/// <inheritdoc/>
		[RetryOnNull]
		public string UndoEltarioText(string eltarioText)
		{
			if (eltarioText == null) {
				throw new System.ArgumentNullException("eltarioText");
			}
			// Only text made entirely of Eltario characters is sent to be undone; anything else is
			// returned unchanged.
			if (eltarioText.Length == 0 || !this.IsEltarioBase(eltarioText, EltarioTextMode.MixedText)) {
				return eltarioText;
			}
			return this.WebService.undo_Eltario(this.SessionId, eltarioText);
		}
		/// <inheritdoc/>
		[RetryOnNull]
		public string SetL10nStartFlag(string text)
		{
			if (text == null || text.Length == 0) {
				// With no text, only the server's start flag is returned.
				return this.WebService.set_l10n_start_flag(this.SessionId);
			}
			// Otherwise the flag is put before the text; the end-flag method below appends its
			// flag after the text instead.
			return this.WebService.set_l10n_start_flag(this.SessionId) + text;
		}
		/// <inheritdoc/>
		[RetryOnNull]
		public string SetL10nEndFlag(string text)
		{
			if (text == null || text.Length == 0) {
				return this.WebService.set_l10n_end_flag(this.SessionId);
			}
			return text + this.WebService.set_l10n_end_flag(this.SessionId);
		}
		/// <inheritdoc/>
		[RetryOnNull]
		public string AutoRecognize(string plainText)
		{
			if (plainText == null) {
				throw new System.ArgumentNullException("plainText");
			}
			// Null is rejected, but an empty string is still sent to the server.
			return this.WebService.auto_recognize(this.SessionId, plainText);
		}
		/// <inheritdoc/>
		[RetryOnNull]
		public string AutoTranslate(string plainText)
		{
			if (plainText == null) {
				throw new System.ArgumentNullException("plainText");
			}
			return this.WebService.auto_translate(this.SessionId, plainText);
		}
		
		/// <inheritdoc/>
		[RetryOnFalse]
		public bool AutoSynchronize()
		{
			return this.WebService.auto_synchronize(this.SessionId);
		}
		#endregion
	}
}
