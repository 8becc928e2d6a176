/*
 * Loads a table of named UI texts from an embedded XML resource and serves them by name, either as
 * Eltario source text or as displayed text. TranslateText sends every non-empty Eltario text to
 * the translation service in one call and writes the results into each row's displayed Text. It
 * must run, with TranslationService set, before lookups or UpdateUIText can show translated text.
 * UpdateUIText then uses reflection to copy each row's Text onto a named property of the given
 * control or of one of its fields.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using VelveFen.Cipher.Core.Resources.Schemas;
using VelveFen.Cipher.Core.Services;
using VelveFen.Cipher.Core.Utility;

namespace VelveFen.Cipher.Core.Resources
{	
	public class EltarioTextManager
	{
		/// <summary>
		/// Filled once from embedded XML. Each row holds a Eltario source text and the Text that is
		/// displayed.
		/// </summary>
		private EltarioTextDS m_eltarioText = new EltarioTextDS ();
		Assembly m_coreAssembly = typeof (EltarioServiceProvider).Assembly;
		ITranslationService m_translationService;
		/// <summary>
		/// Set by TranslateText; nothing resets it.
		/// </summary>
		bool m_isTranslated = false;

		public EltarioTextManager (Assembly resourceAssembly, string resourcePath) : this (resourceAssembly, resourcePath, null)
		{
		}
		public EltarioTextManager (Assembly resourceAssembly, string resourcePath, ITranslationService translationService)
		{
			if (resourceAssembly == null)
				throw new ArgumentNullException ("resourceAssembly");
			ExceptionUtil.ThrowIfNullOrEmpty (resourcePath);
			// resourcePath is the full manifest name, such as one of the paths from ResourceMap. A
			// missing resource gives a null stream and an ArgumentException.
			Stream stream = resourceAssembly.GetManifestResourceStream (resourcePath);
			if (stream == null)
				throw new ArgumentException (String.Format ("Embedded resource at '{0}' cannot be found.", resourcePath));
			
			// IgnoreSchema skips any inline schema and reads the data into the typed dataset's own
			// tables; data that does not fit them is dropped.
			m_eltarioText.ReadXml (stream, XmlReadMode.IgnoreSchema);
			stream.Close ();
			m_translationService = translationService;
		}
		public ITranslationService TranslationService {
			get {
				return m_translationService;
			}
			set {
				m_translationService = value;
			}
		}
		public bool IsTranslated {
			get {
				return m_isTranslated;
			}
		}
		public void TranslateText ()
		{
			if (TranslationService == null)
				throw new InvalidOperationException ("TranslationService property must be set before calling TranslateText");

			ArrayList eltarioItems = new ArrayList ();

			// One flag per row records whether that row was sent, so the results can be mapped
			// back by position.
			bool[] isEltarioItem = new bool[m_eltarioText.EltarioText.Rows.Count];
			for (int i = 0; i < isEltarioItem.Length; i++) {
				EltarioTextDS.EltarioTextRow row = m_eltarioText.EltarioText [i];
				if (!StringUtil.IsNullOrEmpty (row.EltarioText)) {
					eltarioItems.Add (row.EltarioText);
					isEltarioItem [i] = true;
				} else
					isEltarioItem [i] = false;
			}
			string[] eltarioText = eltarioItems.ToArray (typeof (string)) as string[];
			// Rows with empty Eltario text are left out, and the service must return one string per
			// input in the same order. For example, rows [a, "", b] send [a, b], and the results
			// go to rows 0 and 2.
			string[] translatedText = TranslationService.TranslateEltarioText (eltarioText);

			// k counts only flagged rows. A result array shorter than the number of texts sent
			// throws IndexOutOfRangeException here.
			int k = 0;
			for (int j = 0; j < isEltarioItem.Length; j++) {
				if (isEltarioItem [j]) {
					EltarioTextDS.EltarioTextRow row = m_eltarioText.EltarioText [j];
					row.Text = translatedText [k];
					k++;
				}
			}
			m_isTranslated = true;
		}
		public string GetText (string textName)
		{
			string text = string.Empty;
			ExceptionUtil.ThrowIfNullOrEmpty (textName, "textName");
			// Find looks up the table's primary key. An unknown name returns an empty string
			// rather than throwing.
			EltarioTextDS.EltarioTextRow row = m_eltarioText.EltarioText.Rows.Find (textName) as EltarioTextDS.EltarioTextRow;
			if (row != null)
				text = row.Text;

			return text;
		}
		public string GetEltarioText (string textName)
		{
			string eltarioText = string.Empty;
			ExceptionUtil.ThrowIfNullOrEmpty (textName, "textName");
			EltarioTextDS.EltarioTextRow row = m_eltarioText.EltarioText.Rows.Find (textName) as EltarioTextDS.EltarioTextRow;
			if (row != null)
				eltarioText = row.EltarioText;

			return eltarioText;
		}
		public void UpdateUIText (Control control)
		{
			// For each row with a PropertyName, the displayed Text is set whether or not it has
			// been translated. Any missing field or property stops the loop with an
			// ArgumentException.
			foreach (EltarioTextDS.EltarioTextRow row in m_eltarioText.EltarioText) {
				if (StringUtil.IsNullOrEmpty (row.PropertyName))
					continue;	// no UI control associated with this, it's just a piece of text

				UpdateText (control, row.ControlName, row.PropertyName, row.Text);
			}
		}

		private void UpdateText (object parentObject, string objName, string propertyName, string text)
		{
			BindingFlags bindingFlags =
				BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy;

			Type parentObjectType = parentObject.GetType ();
			// An empty objName means the property belongs to the control itself. Otherwise the
			// named instance field, public or private, supplies the target, so a row with
			// ControlName okButton and PropertyName Text sets control.okButton.Text.
			object propertyObject = parentObject;
			if (objName.Length > 0) {
				FieldInfo field = parentObjectType.GetField (objName, bindingFlags);
				if (field == null)
					throw new ArgumentException (String.Format ("Unable to find field '{0}' on object of type '{1}'.", objName, parentObjectType.FullName));
				propertyObject = field.GetValue (parentObject);
			}

			Type propertyObjectType = propertyObject.GetType ();
			PropertyInfo property = propertyObjectType.GetProperty (propertyName, bindingFlags);
			if (property == null)
				throw new ArgumentException (String.Format ("Unable to find property '{0}' on object of type '{1}'.", propertyName, propertyObjectType.FullName));
			// TypeUtil.EmptyArgs serves as the index argument list for a non-indexed property.
			property.SetValue (propertyObject, text, TypeUtil.EmptyArgs);
		}
	}
}
