/*
 * Turns the server's phrase-leverage structure into LeverageInfo for the caller to choose from,
 * and sends the caller's choices back to get the leveraged text. Parsing groups candidate phrases
 * under the source phrase they belong to, and puts a none entry first in each group, with ID
 * NullRecordID and text read in EndInit. Converting back drops those none entries and marks the
 * selected candidate; if no phrase has a selection, no server call is made. EndInit must run
 * before parsing, or the none entries carry null text.
 */
using System;
using VelveFen.Cipher.Core;
using VelveFen.Cipher.Core.Services;
using VelveFen.Cipher.Core.Resources;
using Structures = VelveFen.Structures;
using Utility = VelveFen.Cipher.Core.Utility;

namespace Localization
{
	internal sealed class PhraseLeverageService : EltarioServiceBase, IPhraseLeverageService
	{
		/// <summary>
		/// int.MinValue marks the none entry, so a real candidate carrying that ID would be dropped
		/// when choices are sent back.
		/// </summary>
		private const int NullRecordID = int.MinValue;
		/// <summary>
		/// Set only in EndInit, from the text manager's strings.
		/// </summary>
		private string nullLeveragablePhraseText;
		private EltarioTextManager textManager;
		#region ctor
		public PhraseLeverageService(EltarioServiceProvider serviceProvider) : base(serviceProvider)
		{}
		#endregion
		
		#region IPhraseLeverageService Members
		
		public LeverageInfo ParseLeveragablePhrases(string text)
		{
			Utility.ExceptionUtil.ThrowIfNullOrEmpty(text, "text");
			LeverageInfo levInfo = null;
			// A null reply from the server gives null.
			var leverage = this.WebService.identify_leverage(this.SessionId, text);
			if (leverage != null) {
				levInfo = ConvertStructureToLeverageInfo(leverage);
			}
			return levInfo;
		}
		
		public string LeveragePhrases(LeverageInfo leverageInfo)
		{
			if (leverageInfo == null) {
				throw new ArgumentNullException("leverageInfo");
			}
			var leverageStructure = ConvertLeverageInfoToStructure(leverageInfo);
			// The source text is the result when nothing is selected, because the converter then
			// returns null and the server is skipped.
			string leveragedText = leverageInfo.SourceText;
			if (leverageStructure != null) {
				leveragedText = this.WebService.incorporate_leverage(this.SessionId, leverageStructure);
			}
			return leveragedText;
		}
		
		public override void EndInit()
		{
			// The as cast yields null when the provider gives no ITranslationService, and that
			// null is passed on to the text manager.
			var transService = this.ServiceProvider.GetService(typeof(ITranslationService)) as ITranslationService;
			textManager = new EltarioTextManager(ResourceMap.Map.Assembly, ResourceMap.Map.PhraseLeverageServicePath, transService);
			textManager.TranslateText();
			// The text is read once here and kept, so parsing always uses this value.
			this.nullLeveragablePhraseText = this.textManager.GetText(PhraseLeverageStrings.NullLeveragablePhrase);
		}
		#endregion
		
		private LeverageInfo ConvertStructureToLeverageInfo(Structures.levStructure levstruct)
		{
			ParsedPhraseInfo[] parsedPhrases = new ParsedPhraseInfo[levstruct.sPhrase.Length];
			var leveragablePhrasesTable = new System.Collections.Hashtable();
			// Groups candidates by parentRecID: for parents 7, 7 and 9 in that order, the table
			// holds 7 with [none, a, b] and 9 with [none, c], in server order after the none
			// entry.
			for (int i=0; i<levstruct.sPLeverage.Length; ++i) {
				var leveragablePhrase = new LeveragablePhraseInfo(
					levstruct.sPLeverage[i].recID,
					levstruct.sPLeverage[i].leverageText,
					levstruct.sPLeverage[i].freq
					);
				var key = levstruct.sPLeverage[i].parentRecID;
				var list = (System.Collections.ArrayList)leveragablePhrasesTable[key];
				if (list == null) {
					list = new System.Collections.ArrayList();
					//first one must be the nullLeveragablePhrase
					var nullInfo = new LeveragablePhraseInfo(
						NullRecordID,
						this.nullLeveragablePhraseText,
						0
						);
					list.Add(nullInfo);
					list.Add(leveragablePhrase);
					leveragablePhrasesTable[key] = list;
				}
				else {
					list.Add(leveragablePhrase);
				}
			}
			for (int i=0; i<levstruct.sPhrase.Length; ++i) {
				var srcPhrase = levstruct.sPhrase[i];
				// Phrases with no candidates get the shared empty array rather than a none entry.
				var phrases = emptyLeveragablePhrases;
				var phrasesList = (System.Collections.ArrayList)leveragablePhrasesTable[srcPhrase.recID];
				if (phrasesList != null) {
					phrases = (LeveragablePhraseInfo[])phrasesList.ToArray(typeof(LeveragablePhraseInfo));
				}
				var parsedPhrase = new ParsedPhraseInfo(
					srcPhrase.recID,
					srcPhrase.startPOS,
					srcPhrase.endPOS,
					srcPhrase.sourceText,
					phrases
					);
				// parsedPhrases keeps the server's phrase order, so index i matches sPhrase[i].
				parsedPhrases[i] = parsedPhrase;
			}
			return new LeverageInfo(levstruct.sourceText, parsedPhrases);
		}
		
		private Structures.levStructure ConvertLeverageInfoToStructure(LeverageInfo levInfo)
		{
			// Records whether any phrase picked a real candidate, which decides below whether the
			// structure is sent at all.
			bool hasAtLeastOneLeveragablePhraseSelected = false;
			var levstruct = new Structures.levStructure();
			levstruct.session = this.SessionId;
			levstruct.sourceText = levInfo.SourceText;
			levstruct.sPhrase = new Structures.srcPhrase[levInfo.ParsedPhrases.Length];
			var levPhraseList = new System.Collections.ArrayList();
			for (int i=0; i<levInfo.ParsedPhrases.Length; ++i) {
				var sPhrase = new Structures.srcPhrase();
				var phrase = levInfo.ParsedPhrases[i];
				sPhrase.recID = phrase.ID;
				sPhrase.sourceText = phrase.SourceText;
				sPhrase.startPOS = phrase.StartPOS;
				sPhrase.endPOS = phrase.EndPOS;
				levstruct.sPhrase[i] = sPhrase;
				for (int j=0; j<phrase.LeveragablePhrases.Length; ++j) {
					// The none entry is skipped, so selecting index 0 sends every candidate of
					// that phrase with selectFlag false.
					if (phrase.LeveragablePhrases[j].ID != NullRecordID) {
						var levPhrase = new Structures.srcPhraseLeverage();
						levPhrase.recID = phrase.LeveragablePhrases[j].ID;
						levPhrase.parentRecID = phrase.ID;
						// With [none, a, b] and selected index 2, a is sent unselected and b
						// selected.
						levPhrase.selectFlag = (j == phrase.SelectedLeveragablePhraseIndex);
						levPhrase.leverageText = phrase.LeveragablePhrases[j].PhraseText;
						levPhrase.freq = phrase.LeveragablePhrases[j].Frequency;
						levPhraseList.Add(levPhrase);
						if (levPhrase.selectFlag) {
							hasAtLeastOneLeveragablePhraseSelected = true;
						}
					}
				}
			}
			levstruct.sPLeverage = (Structures.srcPhraseLeverage[])levPhraseList.ToArray(typeof(Structures.srcPhraseLeverage));
			// Null tells LeveragePhrases to return the source text without a server call.
			if (!hasAtLeastOneLeveragablePhraseSelected) {
				return null;
			}
			return levstruct;
		}
		/// <summary>
		/// Zero-length, so one instance serves every phrase without candidates.
		/// </summary>
		private static readonly LeveragablePhraseInfo[] emptyLeveragablePhrases = new LeveragablePhraseInfo[0];
		
		private class PhraseLeverageStrings
		{
			/// <summary>
			/// A key looked up through the text manager in EndInit, not the text shown.
			/// </summary>
			public static string NullLeveragablePhrase = "NullLeveragablePhrase";
		}
	}
}
