/*
 * Supplies manifest resource names inside the core assembly through one shared instance reached by
 * Map. Most paths join the EltarioText folder prefix with a file name, so EditSensesControlPath
 * gives VelveFen.Cipher.Core.Resources.EltarioText.EditSensesControlText.xml, which
 * EltarioTextManager can open. ExceptionsPath is a ResourceManager base name without an extension,
 * and the image list path sits outside the prefix.
 */
using System.Reflection;
using System.Resources;

namespace VelveFen.Cipher.Core.Resources
{
	/// <summary>
	/// An abstraction over the various and confusing embedded resource mechanisms.
	/// </summary>
	public class ResourceMap
	{
		private string m_eltarioTextDir = "VelveFen.Cipher.Core.Resources.EltarioText.";

		static readonly Assembly m_coreAssembly = typeof (ResourceMap).Assembly;
		/// <summary>
		/// The private constructor leaves this static instance as the only one.
		/// </summary>
		static ResourceMap _resourceMap = new ResourceMap ();

		ResourceMap ()
		{
		}

		/// <summary>
		/// Gets an instance of ResourceMap.
		/// </summary>
		public static ResourceMap Map {
			get {
				return _resourceMap;
			}
		}

		/// <summary>
		/// Used together with ExceptionsPath by EltarioExceptions to build its ResourceManager.
		/// </summary>
		public Assembly Assembly {
			get {
				return m_coreAssembly;
			}
		}

		public string EditSensesControlPath {
			get {
				return m_eltarioTextDir + "EditSensesControlText.xml";
			}
		}
		public string EditSensesFormPath {
			get {
				return m_eltarioTextDir + "EditSensesFormText.xml";
			}
		}
		/// <summary>
		/// Has no .resources extension, because ResourceManager adds it and looks up
		/// culture-specific satellites from this base name.
		/// </summary>
		public string ExceptionsPath {
			get {
				return @"VelveFen.Cipher.Core.Resources.ExceptionMessages";
			}
		}
		public string I18NRecordControlPath {
			get {
				return m_eltarioTextDir + "I18NRecordControlText.xml";
			}
		}
		public string I18NRecordFormPath {
			get {
				return m_eltarioTextDir + "I18NRecordFormText.xml";
			}
		}
		public string PhraseLeverageServicePath {
			get {
				return m_eltarioTextDir + "PhraseLeverageServiceText.xml";
			}
		}
		public string LanguageOverridesControlPath {
			get {
				return m_eltarioTextDir + "LanguageOverridesControlText.xml";
			}
		}
		public string LeveragedPhrasesControlPath {
			get {
				return m_eltarioTextDir + "LeveragedPhrasesControlText.xml";
			}
		}
		public string LeveragedPhrasesFormPath {
			get {
				return m_eltarioTextDir + "LeveragedPhrasesFormText.xml";
			}
		}
		public string MaskFormPath {
			get {
				return m_eltarioTextDir + "MaskFormText.xml";
			}
		}
		public string EltarioLoginWizardPath {
			get {
				return m_eltarioTextDir + "EltarioLoginWizardText.xml";
			}
		}
		/// <summary>
		/// A full resource name that does not use the EltarioText prefix.
		/// </summary>
		public string EltarioLoginWizardImagesPath {
			get {
				return @"VelveFen.Cipher.Core.Resources.ImageList.bmp";
			}
		}
		public string TranslationPairsFormPath {
			get {
				return m_eltarioTextDir + "TranslationPairsFormText.xml";
			}
		}
		public string TranslationPairsControlPath {
			get {
				return m_eltarioTextDir + "TranslationPairsControlText.xml";
			}
		}
		public string UIControllerServicePath {
			get {
				return m_eltarioTextDir + "UIControllerServiceText.xml";
			}
		}
	}
}
