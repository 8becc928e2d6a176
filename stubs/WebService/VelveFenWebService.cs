// Stands in for the VelveFen web service: VelveFen.Cipher.Core.WebService.VelveFenWebService, the SOAP client proxy of a
// server that can't be had. It answers in process as one server: its state lives in static fields shared by every
// instance, starts from the reference data in server.txt (embedded) and is changed by the calls. Every answer is worked
// out from the call's input and that state. A call on a session that is not live fails with a SoapException, as the
// server's fault would. This file: sessions, reference lists, Eltario text, meanings, i18n, leverage, intellisense;
// VelveFenWebService.Admin.cs: the administration calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Services.Protocols;
using VelveFen.Structures;

namespace VelveFen.Cipher.Core.WebService
{
	public partial class VelveFenWebService
	{
		#region Server state

		class Session { public int Id; public string Login; public SessionData Data; public Dictionary<int, int> Priorities = new Dictionary<int, int>(); }
		class Org { public int Id, Owner; public string Name, Location, Type, ProductPrefix, ContentPrefix, MtUrl, State = "Y"; }
		class Named { public int Id, Owner; public string Name, State = "Y"; }
		class Assoc { public int Id, Org, Product, Domain; public string Active = "Y"; }
		class User { public int Id, Org; public string Login, Email, Password, State = "Y"; public int[] Groups = new int[0]; }
		class Access { public int Id, Domain, User; public string State = "Y"; }
		class Pair { public int Id, Lang, Gender, Uses; public string Source, Target, Clue, Meaning, Part; }
		class Meaning
		{
			public int Id, Domain, Parent, Type;	// Parent != 0: an override of meaning Parent, whose text is Override
			public string Word, Part, Text, Tag = "", Override, Mark;
			public bool Glossary, Custom;
			public long Synset;
			public Dictionary<string, string> UserMarks = new Dictionary<string, string>();
		}

		static readonly object L = new object();
		static readonly Dictionary<string, List<string[]>> Data = Load();
		static readonly List<Session> Sessions = new List<Session>();
		static readonly List<Org> Orgs = new List<Org>();
		static readonly List<Named> Domains = new List<Named>(), Groups = new List<Named>();
		static readonly List<Assoc> Assocs = new List<Assoc>();
		static readonly List<User> Users = new List<User>();
		static readonly List<Access> Accesses = new List<Access>();
		static readonly List<Pair> Pairs = new List<Pair>();
		static readonly List<Meaning> Meanings = new List<Meaning>();
		static readonly List<i18nTemplate> Templates = new List<i18nTemplate>();
		static readonly List<i18nRecord> Records = new List<i18nRecord>();
		static readonly Dictionary<string, string> Forms = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase), Plains = new Dictionary<string, string>();
		static readonly Dictionary<string, int> Words = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase), StagedKeys = new Dictionary<string, int>();
		static readonly HashSet<string> PendingKeys = new HashSet<string>(), StopList = new HashSet<string>();
		static readonly Dictionary<string, Dictionary<string, int>> Keywords = new Dictionary<string, Dictionary<string, int>>();
		static readonly Dictionary<string, string[]> Keys = new Dictionary<string, string[]>();
		static readonly Dictionary<int, int> CodePages = new Dictionary<int, int>();
		static int LastSession = 100, LastId = 1000;	// new records get ids above the data file's
		const char MaskChar = '\u02D8';	// EltarioCharacters.MaskChar: a mask word holding it keeps its word plain
		const char Separator = '\u3000';	// the space between two Eltario forms, itself Eltario (above U+00FF)
		const string EltarioToken = @"[\w\u2080-\u2089]+";	// a word, or an Eltario form with its sense number in subscript digits
		static readonly string[] MarkNames = { "no", "low", "normal", "high" };

		static Dictionary<string, List<string[]>> Load()
		{
			var data = new Dictionary<string, List<string[]>>();
			using (var reader = new StreamReader(typeof(VelveFenWebService).Assembly.GetManifestResourceStream("VelveFen.Stubs.WebService.server.txt")))
				for (string line; (line = reader.ReadLine()) != null;)
					if (line.Length > 0 && line[0] != '#')
					{
						string[] f = line.Split('|');
						if (!data.ContainsKey(f[0]))
							data[f[0]] = new List<string[]>();
						data[f[0]].Add(f.Skip(1).ToArray());
					}
			return data;
		}

		static List<string[]> Rows(string kind) => Data.TryGetValue(kind, out var rows) ? rows : new List<string[]>();

		static VelveFenWebService()
		{
			foreach (string[] r in Rows("org"))
				Orgs.Add(new Org { Id = int.Parse(r[0]), Name = r[1], Location = r[2], ProductPrefix = r[3], ContentPrefix = r[4], MtUrl = r[5], Owner = int.Parse(r[6]), Type = "OnBehalf" });
			foreach (string[] r in Rows("domain"))
				Domains.Add(new Named { Id = int.Parse(r[0]), Name = r[1], Owner = int.Parse(r[2]) });
			foreach (string[] r in Rows("group"))
				Groups.Add(new Named { Id = int.Parse(r[0]), Owner = int.Parse(r[1]), Name = r[2] });
			foreach (string[] r in Rows("assoc"))
				Assocs.Add(new Assoc { Id = ++LastId, Org = int.Parse(r[0]), Product = int.Parse(r[1]), Domain = int.Parse(r[2]) });
			foreach (string[] r in Rows("meaning"))
				Meanings.Add(new Meaning { Id = int.Parse(r[0]), Word = r[1], Part = r[2], Domain = int.Parse(r[3]), Synset = long.Parse(r[4]), Text = r[5] });
			foreach (string[] r in Rows("eltario"))
			{
				Forms[r[0]] = r[1];
				Plains[r[1]] = r[0];
			}
			foreach (string[] r in Rows("word"))
				Words[r[0]] = int.Parse(r[1]);
			foreach (string[] r in Rows("pair"))
				Pairs.Add(new Pair { Id = int.Parse(r[0]), Lang = int.Parse(r[1]), Source = r[2], Target = r[3], Gender = int.Parse(r[4]), Clue = r[5], Meaning = r[6], Part = r[7] });
		}

		/// <summary>Runs a call of a live session under the server's lock.</summary>
		static T Call<T>(int session, Func<Session, T> call)
		{
			lock (L)
			{
				Session s = Sessions.Find(x => x.Id == session);
				if (s == null)
					throw new SoapException("Session " + session + " is not live: log in again.", SoapException.ClientFaultCode);
				return call(s);
			}
		}

		static void Do(int session, Action<Session> call) => Call(session, s => { call(s); return 0; });

		static string YN(bool flag) => flag ? "Y" : "N";
		static string[] Language(int id) => Rows("language").Find(r => r[0] == id.ToString());
		static string DomainName(int id) => Domains.Find(d => d.Id == id)?.Name ?? "";
		static Dictionary<string, int> Scope(string name) => Keywords.TryGetValue(name, out var scope) ? scope : (Keywords[name] = new Dictionary<string, int>());
		static void Count(Dictionary<string, int> counts, string key, int n) => counts[key] = (counts.TryGetValue(key, out int c) ? c : 0) + n;

		#endregion

		#region Sessions

		/// <summary>Opens a session for a non-empty login and password; otherwise SessionData.session is an error code
		/// (-2 no login, -3 no password; -1, a licence failure, is never given).</summary>
		public SessionData login_service(string login, string password)
		{
			lock (L)
			{
				SessionData d = new SessionData();
				d.session = string.IsNullOrEmpty(login) ? -2 : string.IsNullOrEmpty(password) ? -3 : ++LastSession;
				if (d.session < 0)
					return d;
				foreach (string[] option in Rows("option"))
				{
					FieldInfo f = typeof(SessionData).GetField(option[0]);
					f.SetValue(d, Convert.ChangeType(option[1], f.FieldType));
				}
				d.version_type = "";
				d.sessionToken = Guid.NewGuid().ToString("N");
				Org org = Orgs.Find(o => o.Id == d.onbehalfID);
				d.productPrefix = org.ProductPrefix;
				d.contentPrefix = org.ContentPrefix;
				Sessions.Add(new Session { Id = d.session, Login = login, Data = d });
				if (!Users.Exists(u => u.Login == login))
					Grant(AddUser(login, "", d.onbehalfID, new int[0]));
				return Copy(d);
			}
		}

		/// <summary>The client gets its own copy, as it would over the wire.</summary>
		static SessionData Copy(SessionData d)
		{
			SessionData c = new SessionData();
			foreach (FieldInfo f in typeof(SessionData).GetFields())
				f.SetValue(c, f.GetValue(d));
			c.privateDomains = new ArrayList(d.privateDomains);
			c.publicDomains = new ArrayList(d.publicDomains);
			c.privateDomainRights = new ArrayList(d.privateDomainRights);
			return c;
		}

		public void logoff_service(int session)
		{
			lock (L)
				Sessions.RemoveAll(s => s.Id == session);
		}

		public bool revive_session(int session)
		{
			lock (L)
				return Sessions.Exists(s => s.Id == session);
		}

		public void update_session(int session, int uiLangID, int docLangID, int tarLangID, int onBehalfID, int productID, bool domainHierarchy,
			string autocomplete, string continuationChar, string returnPseudo, string sentenceProof, string sentenceProofChar, string termProofChar,
			string termProof, int threshold, string productPrefix, string contentPrefix)
		{
			Do(session, s =>
			{
				SessionData d = s.Data;
				d.uiLangID = uiLangID;
				d.docLangID = docLangID;
				d.tarLangID = tarLangID;
				d.onbehalfID = onBehalfID;
				d.productID = productID;
				d.autocomplete = autocomplete[0];
				d.continuationchar = continuationChar;
				d.returnpseudo = returnPseudo[0];
				d.sentenceproof = sentenceProof[0];
				d.sentenceproofchar = sentenceProofChar;
				d.termproofchar = termProofChar;
				d.termproof = termProof[0];
				d.threshold = threshold;
				d.productPrefix = productPrefix;
				d.contentPrefix = contentPrefix;
				if (domainHierarchy)
					s.Priorities.Clear();	// back to the organization's own order
			});
		}

		public string get_product_prefix(int session, int onBehalfID) => Call(session, s => Orgs.Find(o => o.Id == onBehalfID)?.ProductPrefix ?? "");
		public string get_content_prefix(int session, int onBehalfID) => Call(session, s => Orgs.Find(o => o.Id == onBehalfID)?.ContentPrefix ?? "");

		/// <summary>The domains of an organization's products (product 0: all), in the session's priorities.</summary>
		static DomainHierarchy Hierarchy(Session s, int org, int product)
		{
			List<Assoc> rows = Assocs.FindAll(a => a.Org == org && (product == 0 || a.Product == product));
			DomainHierarchy h = new DomainHierarchy(s.Id, rows.Count);
			for (int i = 0; i < rows.Count; i++)
			{
				Assoc a = rows[i];
				h.ids.Add(a.Id);
				h.domainids.Add(a.Domain);
				h.domainnames.Add(DomainName(a.Domain));
				h.productids.Add(a.Product);
				h.priorities.Add(s.Priorities.TryGetValue(a.Id, out int p) ? p : i + 1);
				h.activeflags.Add(a.Active);
				h.vis.Add("Y");
				h.rights.Add(DomainRights(s, a.Domain));
			}
			return h;
		}

		public DomainHierarchy get_session_hierarchy(int session) => Call(session, s => Hierarchy(s, s.Data.onbehalfID, 0));
		public DomainHierarchy get_org_product_domains(int session, int onBehalfID, int productID) => Call(session, s => Hierarchy(s, onBehalfID, productID));

		public DomainHierarchy set_session_hierarchy(int session, DomainHierarchy hierarchy)
		{
			return Call(session, s =>
			{
				if (hierarchy != null && hierarchy.ids != null && hierarchy.priorities != null)
					for (int i = 0; i < hierarchy.ids.Count; i++)
						s.Priorities[Convert.ToInt32(hierarchy.ids[i])] = Convert.ToInt32(hierarchy.priorities[i]);
				return Hierarchy(s, s.Data.onbehalfID, 0);
			});
		}

		/// <summary>The translation pairs into the session's target language.</summary>
		public PairsStruct get_pairs(int session)
		{
			return Call(session, s =>
			{
				int lang = s.Data.tarLangID;
				List<Pair> rows = Pairs.FindAll(p => p.Lang == lang);
				int codepage = CodePages.TryGetValue(lang, out int cp) ? cp : int.Parse(Language(lang)[3]);
				PairsStruct ps = new PairsStruct(session, Language(s.Data.docLangID)[1] + " - " + Language(lang)[1], codepage, rows.Count);
				foreach (Pair p in rows)
				{
					ps.ids.Add(p.Id);
					ps.source.Add(p.Source);
					ps.target.Add(p.Target);
					ps.genderID.Add(p.Gender);
					ps.clue.Add(p.Clue);
					ps.meaning.Add(p.Meaning);
					ps.POS.Add(p.Part);
				}
				return ps;
			});
		}

		public void put_pairs(int session, UpdatesStruct updates)
		{
			Do(session, s =>
			{
				for (int i = 0; i < updates.ids.Count; i++)
				{
					Pair p = updates.ids[i] == null ? null : Pairs.Find(x => x.Id == Convert.ToInt32(updates.ids[i]));
					if (p == null)
						continue;
					p.Target = (string)updates.target[i];
					p.Gender = Math.Max(0, Convert.ToInt32(updates.genderID[i]));	// -1 (none) is kept as 0
					p.Clue = (string)updates.clue[i];
					CodePages[p.Lang] = updates.codepageID;
				}
			});
		}

		#endregion

		#region Reference lists

		public OrganizationList get_on_behalf_organizations(int session)
		{
			return Call(session, s =>
			{
				int own = s.Data.onbehalfID;
				List<Org> rows = Orgs.FindAll(o => o.Id == own || o.Owner == own);
				OrganizationList l = new OrganizationList(session, rows.Count);
				foreach (Org o in rows)
				{
					l.ids.Add(o.Id);
					l.names.Add(o.Name);
					l.locations.Add(o.Location);
					l.states.Add(o.State);
					l.contentprefixes.Add(o.ContentPrefix);
					l.productprefixes.Add(o.ProductPrefix);
					l.mturls.Add(o.MtUrl);
				}
				return l;
			});
		}

		static LanguageList Languages(int session, char list)
		{
			return Call(session, s =>
			{
				List<string[]> rows = Rows("language").FindAll(r => r[4].IndexOf(list) >= 0);
				LanguageList l = new LanguageList(session, rows.Count);
				foreach (string[] r in rows)
				{
					l.ids.Add(int.Parse(r[0]));
					l.names.Add(r[1]);
					l.iso_codes.Add(r[2]);
				}
				return l;
			});
		}

		public LanguageList get_supported_ui_languages_with_session(int session) => Languages(session, 'u');
		public LanguageList get_supported_doc_languages_with_session(int session) => Languages(session, 'd');
		public LanguageList get_supported_target_languages_with_session(int session) => Languages(session, 't');

		public ProductList get_products(int session)
		{
			return Call(session, s =>
			{
				ProductList l = new ProductList(session, 0);
				foreach (string[] r in Rows("product"))
				{
					l.ids.Add(int.Parse(r[0]));
					l.names.Add(r[1]);
					l.versions.Add(r[2]);
					l.platforms.Add(r[3]);
					l.states.Add("Y");
				}
				return l;
			});
		}

		static void Fill(ArrayList ids, ArrayList names, string kind)
		{
			foreach (string[] r in Rows(kind))
			{
				ids.Add(int.Parse(r[0]));
				names.Add(r[1]);
			}
		}

		public TypedList get_override_types(int session) => Call(session, s => { var l = new TypedList(session, 0); Fill(l.ids, l.names, "overridetype"); return l; });
		public CodepageList get_codepage_values(int session) => Call(session, s => { var l = new CodepageList(session, 0); Fill(l.ids, l.names, "codepage"); return l; });
		public GenderList get_gender_values(int session) => Call(session, s => { var l = new GenderList(session, 0); Fill(l.ids, l.names, "gender"); return l; });

		#endregion

		#region UI text and Eltario text

		/// <summary>A UI text in a UI language from the stored UI-text pairs; unchanged when there is none.</summary>
		static string Translate(int uiLangID, string text) => Rows("uitext").Find(r => r[0] == uiLangID.ToString() && r[1] == text)?[2] ?? text;

		public string translate_single_string(int session, int uiLangID, string text) => Call(session, s => Translate(uiLangID, text));

		public UITranslations translate_request_structure(UITranslationRequests requests, int uiLangID)
		{
			return Call(requests.session, s =>
			{
				UITranslations t = new UITranslations(requests.session, requests.requests.Count);
				for (int i = 0; i < requests.requests.Count; i++)
				{
					t.ids.Add(requests.ids[i]);
					t.eltarioTxtEntries.Add(requests.requests[i]);
					t.translations.Add(Translate(uiLangID, (string)requests.requests[i]));
				}
				return t;
			});
		}

		static string Subscript(int n) => new string(n.ToString().Select(c => (char)(c - '0' + 0x2080)).ToArray());
		static string Stem(string token) => token.TrimEnd("\u2080\u2081\u2082\u2083\u2084\u2085\u2086\u2087\u2088\u2089".ToCharArray());
		static List<Meaning> Senses(string word) => Meanings.FindAll(m => m.Parent == 0 && string.Equals(m.Word, word, StringComparison.OrdinalIgnoreCase));

		/// <summary>The plain word of an Eltario form (its sense number dropped); anything else unchanged.</summary>
		static string Plain(string token) => Plains.TryGetValue(Stem(token), out string word) ? word : token;
		static string Undo(string text) => Regex.Replace(text, EltarioToken, m => Plain(m.Value)).Replace(Separator, ' ');

		/// <summary>The meaning an Eltario form stands for: its sense number, or the word's first sense; 0 for none.</summary>
		static int SenseOf(string token)
		{
			string stem = Stem(token);
			if (!Plains.TryGetValue(stem, out string word))
				return 0;
			if (stem.Length < token.Length)
				return int.Parse(new string(token.Substring(stem.Length).Select(c => (char)(c - 0x2080 + '0')).ToArray()));
			return Senses(word).FirstOrDefault()?.Id ?? 0;
		}

		/// <summary>The user's confidence mark on a sense, else the general one; unmarked counts as normal.</summary>
		static int Rank(Session s, Meaning m) => Array.IndexOf(MarkNames, m.UserMarks.TryGetValue(s.Login, out string mark) ? mark : m.Mark ?? "normal");

		/// <summary>A word's Eltario form for its most trusted sense (numbered unless it is the first sense). Words without a
		/// form, or whose senses all have no confidence, stay as they are; plain words not on the stop list are kept as the
		/// session's keywords.</summary>
		static string Form(Session s, string word)
		{
			if (word.Length >= 3 && word.All(c => c < 256 && char.IsLetter(c)) && !StopList.Contains(word.ToLowerInvariant()))
			{
				Count(Scope("s" + s.Id), word.ToLowerInvariant(), 1);
				Count(Scope("u" + s.Id), word.ToLowerInvariant(), 1);	// not yet synchronized
			}
			if (!Forms.TryGetValue(word, out string form))
				return word;
			List<Meaning> senses = Senses(word);
			if (senses.Count == 0)
				return form;
			Meaning best = senses.OrderByDescending(m => Rank(s, m)).First();
			return Rank(s, best) == 0 ? word : best == senses[0] ? form : form + Subscript(best.Id);
		}

		/// <summary>Each word through the Eltario table, except the words whose mask word holds the mask character.</summary>
		static string Predict(Session s, string text, string mask)
		{
			string[] words = text.Split(' '), masks = (mask ?? "").Split(' ');
			for (int i = 0; i < words.Length; i++)
				if (i >= masks.Length || masks[i].IndexOf(MaskChar) < 0)
					words[i] = Regex.Replace(words[i], @"\w+", m => Form(s, m.Value));
			return Regex.Replace(string.Join(" ", words), @"(?<=[^\x00-\xFF]) (?=[^\x00-\xFF])", Separator.ToString());
		}

		public string predict_eltario(int session, string mask, string plainText) => Call(session, s => Predict(s, plainText, mask));
		public string undo_Eltario(int session, string eltarioText) => Call(session, s => Undo(eltarioText));
		public string auto_recognize(int session, string text) => Call(session, s => Undo(text));
		public string auto_translate(int session, string text) => Call(session, s => Predict(s, text, ""));

		public string get_meaning_from_Eltario(int session, string eltarioText)
		{
			return Call(session, s => string.Join("; ", Regex.Matches(eltarioText, EltarioToken).Cast<Match>()
				.Select(m => Meanings.Find(x => x.Id == SenseOf(m.Value))).Where(x => x != null).Select(x => x.Text)));
		}

		/// <summary>Localizable text is flagged by the session's document language, e.g. [en]...[/en].</summary>
		public string set_l10n_start_flag(int session) => Call(session, s => "[" + Language(s.Data.docLangID)[2] + "]");
		public string set_l10n_end_flag(int session) => Call(session, s => "[/" + Language(s.Data.docLangID)[2] + "]");

		/// <summary>Hands the session's keywords not yet synchronized to its product and organization; false while the
		/// session's organization is inactive.</summary>
		public bool auto_synchronize(int session)
		{
			return Call(session, s =>
			{
				if (!Orgs.Exists(o => o.Id == s.Data.onbehalfID && o.State == "Y"))
					return false;
				foreach (var k in Scope("u" + s.Id))
				{
					Count(Scope("p" + s.Data.productID), k.Key, k.Value);
					Count(Scope("o" + s.Data.onbehalfID), k.Key, k.Value);
				}
				Scope("u" + s.Id).Clear();
				return true;
			});
		}

		#endregion

		#region Meanings and overrides

		public WNData get_all_meanings(int session, string text, string mask)
		{
			return Call(session, s =>
			{
				string word = Undo(text).Trim();
				List<Meaning> senses = Senses(word);
				WNData data = new WNData(session, word, senses.Count);
				foreach (Meaning m in senses)
					data.Add(session, m.Id, m.Part, m.Text, m.Glossary, DomainName(m.Domain), m.Tag, m.Domain, m.Synset);
				return data;
			});
		}

		public int get_senseID_from_Eltario(int session, string eltarioText) => Call(session, s => SenseOf(Regex.Match(eltarioText, EltarioToken).Value));

		/// <summary>The word's Eltario form numbered with the sense (found by synset when one is given); the word itself
		/// when it has no form, the sense is unknown or the mask keeps it plain.</summary>
		public string get_eltario_from_senseID(int session, int meaningID, string word, string mask, long synsetID)
		{
			return Call(session, s =>
			{
				Meaning m = synsetID > 0 ? Meanings.Find(x => x.Synset == synsetID) : Meanings.Find(x => x.Id == meaningID);
				if (m == null || !Forms.TryGetValue(Undo(word).Trim(), out string form) || (mask ?? "").IndexOf(MaskChar) >= 0)
					return word;
				return form + Subscript(m.Id);
			});
		}

		/// <summary>Makes a custom meaning of word, or (parentMeaningID != 0) an override with text word of that meaning.
		/// Returns the new id, -1 when it can't be made.</summary>
		public int create_custom_meaning(int session, int domainID, bool isGlossary, string partOfSpeech, string word, string meaning,
			string unused, string tag, string overrideTypeID, int parentMeaningID, long synsetID)
		{
			return Call(session, s =>
			{
				Meaning parent = Meanings.Find(x => x.Id == parentMeaningID);
				if (string.IsNullOrEmpty(word) || (parentMeaningID != 0 && parent == null))
					return -1;
				Meaning m = new Meaning { Id = ++LastId, Custom = true, Domain = domainID, Glossary = isGlossary, Part = partOfSpeech, Text = meaning,
					Tag = tag, Synset = synsetID, Parent = parentMeaningID, Type = string.IsNullOrEmpty(overrideTypeID) ? 0 : int.Parse(overrideTypeID),
					Word = parent == null ? word : parent.Word, Override = parent == null ? null : word };
				Meanings.Add(m);
				return m.Id;
			});
		}

		public bool update_custom_meaning(int session, int meaningID, string meaning, int domainID, bool isGlossary, string tag)
		{
			return Call(session, s =>
			{
				Meaning m = Meanings.Find(x => x.Id == meaningID && x.Custom && x.Parent == 0);
				if (m != null)
				{
					m.Text = meaning;
					m.Domain = domainID;
					m.Glossary = isGlossary;
					m.Tag = tag;
				}
				return m != null;
			});
		}

		public bool delete_custom_meaning(int session, int meaningID) => Call(session, s => Meanings.RemoveAll(x => x.Id == meaningID && x.Custom && x.Parent == 0) > 0);

		static bool Mark(int session, int meaningID, string mark, bool forUser)
		{
			return Call(session, s =>
			{
				Meaning m = Meanings.Find(x => x.Id == meaningID);
				if (m != null && forUser)
					m.UserMarks[s.Login] = mark;
				else if (m != null)
					m.Mark = mark;
				return m != null;
			});
		}

		public bool high_confidence_meaning(int session, int meaningID) => Mark(session, meaningID, "high", false);
		public bool normal_confidence_meaning(int session, int meaningID) => Mark(session, meaningID, "normal", false);
		public bool low_confidence_meaning(int session, int meaningID) => Mark(session, meaningID, "low", false);
		public bool no_confidence_meaning(int session, int meaningID) => Mark(session, meaningID, "no", false);
		public bool high_confidence_meaning_for_user(int session, int meaningID) => Mark(session, meaningID, "high", true);
		public bool normal_confidence_meaning_for_user(int session, int meaningID) => Mark(session, meaningID, "normal", true);
		public bool low_confidence_meaning_for_user(int session, int meaningID) => Mark(session, meaningID, "low", true);
		public bool no_confidence_meaning_for_user(int session, int meaningID) => Mark(session, meaningID, "no", true);

		public Override get_all_overrides(int session, string text, string mask)
		{
			return Call(session, s =>
			{
				string word = Undo(text).Trim();
				List<Meaning> rows = Meanings.FindAll(m => m.Parent != 0 && string.Equals(m.Word, word, StringComparison.OrdinalIgnoreCase));
				Override o = new Override(session, word, rows.Count);
				foreach (Meaning m in rows)
					o.Add(session, m.Id, m.Part, m.Text, m.Override, m.Type, m.Tag, DomainName(m.Domain), m.Domain);
				return o;
			});
		}

		public bool update_custom_override(int session, int overrideID, string overrideText, int overrideTypeID, string tag, int domainID)
		{
			return Call(session, s =>
			{
				Meaning m = Meanings.Find(x => x.Id == overrideID && x.Parent != 0);
				if (m != null)
				{
					m.Override = overrideText;
					m.Type = overrideTypeID;
					m.Tag = tag;
					m.Domain = domainID;
				}
				return m != null;
			});
		}

		public bool delete_custom_override(int session, int overrideID) => Call(session, s => Meanings.RemoveAll(x => x.Id == overrideID && x.Parent != 0) > 0);

		#endregion

		#region Internationalization templates and records

		static langOverride[] PivotOverride(int lang, string text, int parent) => new[] { new langOverride { uniqueID = ++LastId, parentRowID = parent, toLangID = lang, @override = text } };
		static string PivotText(int pivot, langOverride[] overrides) => overrides?.FirstOrDefault(o => o.toLangID == pivot)?.@override;
		static string Comment(i18nRecord r) => r.prefixComment + PivotText(r.pivotLangID, r.langOverrides) + r.postfixComment;

		/// <summary>The templates for a pivot text; none is told, as the server does, by one entry without a name.</summary>
		public i18nTemplate[] get_templates(int session, string text)
		{
			return Call(session, s =>
			{
				List<i18nTemplate> found = Templates.FindAll(t => PivotText(t.pivotLangID, t.langOverrides) == text);
				return found.Count > 0 ? found.ToArray() : new[] { new i18nTemplate() };
			});
		}

		public i18nTemplate create_template(int session, string text)
		{
			return Call(session, s =>
			{
				int id = ++LastId;
				i18nTemplate t = new i18nTemplate(id, s.Data.docLangID, text, "", "", 1) { langOverrides = PivotOverride(s.Data.docLangID, text, id) };
				Templates.Add(t);
				return t;
			});
		}

		public bool update_template(int session, i18nTemplate template)
		{
			return Call(session, s =>
			{
				int i = Templates.FindIndex(t => t.uniqueID == template.uniqueID);
				if (i >= 0)
					Templates[i] = template;
				return i >= 0;
			});
		}

		public bool delete_template(int session, int templateID) => Call(session, s => Templates.RemoveAll(t => t.uniqueID == templateID) > 0);

		public i18nRecord create_record(int session, string text)
		{
			return Call(session, s =>
			{
				int id = ++LastId;
				i18nRecord r = new i18nRecord(id, s.Data.docLangID, "", "", 0, "F", 1) { langOverrides = PivotOverride(s.Data.docLangID, text, id) };
				Records.Add(r);
				return r;
			});
		}

		/// <summary>A record bound to a template, taking its comments and texts.</summary>
		public i18nRecord create_leveraged_record(int session, int templateID)
		{
			return Call(session, s =>
			{
				i18nTemplate t = Templates.Find(x => x.uniqueID == templateID);
				if (t == null)
					return null;
				int id = ++LastId;
				i18nRecord r = new i18nRecord(id, t.pivotLangID, t.prefixComment, t.postfixComment, t.uniqueID, "T", 0);
				r.langOverrides = (t.langOverrides ?? new langOverride[0]).Select(o => new langOverride { uniqueID = ++LastId, parentRowID = id, toLangID = o.toLangID, @override = o.@override }).ToArray();
				Records.Add(r);
				return r;
			});
		}

		/// <summary>The record whose i18n comment (prefix, pivot text, postfix) or pivot text is the given text.</summary>
		public i18nRecord get_record(int session, string i18nComment) => Call(session, s => Records.Find(r => Comment(r) == i18nComment || PivotText(r.pivotLangID, r.langOverrides) == i18nComment));

		/// <summary>Stores the record (a new one gets an id) and returns its i18n comment.</summary>
		public string update_record(int session, i18nRecord record)
		{
			return Call(session, s =>
			{
				int i = Records.FindIndex(r => r.uniqueID == record.uniqueID);
				if (i >= 0)
					Records[i] = record;
				else
				{
					record.uniqueID = ++LastId;
					Records.Add(record);
				}
				return Comment(record);
			});
		}

		public bool delete_record(int session, int recordID) => Call(session, s => Records.RemoveAll(r => r.uniqueID == recordID) > 0);

		#endregion

		#region Phrase leverage

		/// <summary>The phrases of the text that are the source of stored translation pairs (longest first, not overlapping),
		/// each offered the pairs' targets, with how often each has been used.</summary>
		public levStructure identify_leverage(int session, string text)
		{
			return Call(session, s =>
			{
				var phrases = new List<srcPhrase>();
				var options = new List<srcPhraseLeverage>();
				foreach (var pairs in Pairs.GroupBy(p => p.Source.ToLowerInvariant()).OrderByDescending(g => g.Key.Length))
				{
					int at = text.IndexOf(pairs.Key, StringComparison.OrdinalIgnoreCase), end = at + pairs.Key.Length;
					if (at < 0 || phrases.Exists(p => at < p.endPOS && p.startPOS < end))
						continue;
					srcPhrase phrase = new srcPhrase { recID = phrases.Count + 1, startPOS = at, endPOS = end, sourceText = text.Substring(at, end - at) };
					phrases.Add(phrase);
					options.AddRange(pairs.Select(p => new srcPhraseLeverage { recID = p.Id, parentRecID = phrase.recID, leverageText = p.Target, freq = p.Uses }));
				}
				return new levStructure(session, text, phrases.Count) { sPhrase = phrases.ToArray(), sPLeverage = options.ToArray() };
			});
		}

		/// <summary>The source text with each phrase replaced by its selected leverage text.</summary>
		public string incorporate_leverage(int session, levStructure leverage)
		{
			return Call(session, s =>
			{
				string text = leverage.sourceText;
				foreach (srcPhrase phrase in leverage.sPhrase.OrderByDescending(p => p.startPOS))
				{
					srcPhraseLeverage chosen = leverage.sPLeverage.FirstOrDefault(l => l.parentRecID == phrase.recID && l.selectFlag);
					if (chosen == null)
						continue;
					text = text.Substring(0, phrase.startPOS) + chosen.leverageText + text.Substring(phrase.endPOS);
					Pair used = Pairs.Find(p => p.Id == chosen.recID);
					if (used != null)
						used.Uses++;
				}
				return text;
			});
		}

		#endregion

		#region Intellisense

		/// <summary>The term-proof table's advice for a term; null when it has none.</summary>
		public TermProofRecord[] termproof(int session, string term, string sentence)
		{
			return Call(session, s =>
			{
				List<string[]> rows = Rows("termproof").FindAll(r => string.Equals(r[0], term, StringComparison.OrdinalIgnoreCase));
				if (rows.Count == 0)
					return null;
				return rows.Select((r, i) => new TermProofRecord { index = i, text = term, toText = r[1], partOfSpeech = r[2], action = r[3], explanation = r[4],
					uniText = Forms.TryGetValue(r[1], out string form) ? form : r[1] }).ToArray();
			});
		}

		class AutoCompleteCall : IAsyncResult
		{
			public object AsyncState { get; set; }
			public bool IsCompleted { get; set; }
			public WaitHandle AsyncWaitHandle { get; } = new ManualResetEvent(false);
			public bool CompletedSynchronously => false;
			public string Result;
		}

		/// <summary>Raised from another thread when the answer to beginautocomplete is ready.</summary>
		public event EventHandler autocompleteDone;

		/// <summary>Starts looking up the stored words that begin with the fragment. The finished words of the sentence
		/// become pending manual keys.</summary>
		public IAsyncResult beginautocomplete(string fragment, string lastWord, string sentence)
		{
			AutoCompleteCall call = new AutoCompleteCall { AsyncState = fragment };
			lock (L)
				foreach (Match m in Regex.Matches(sentence ?? "", @"\b[A-Za-z]{3,}(?=[^A-Za-z])"))
					PendingKeys.Add(m.Value.ToLowerInvariant());
			Task.Delay(20).ContinueWith(t =>
			{
				lock (L)
					call.Result = string.Join("\n", Words.Where(w => w.Key.StartsWith(fragment, StringComparison.OrdinalIgnoreCase))
						.OrderByDescending(w => w.Value).Select(w => w.Key + "|" + w.Value));
				call.IsCompleted = true;
				((ManualResetEvent)call.AsyncWaitHandle).Set();
				autocompleteDone?.Invoke(this, EventArgs.Empty);
			});
			return call;
		}

		/// <summary>The words found, as text|count lines, most used first.</summary>
		public string endautocomplete(IAsyncResult result)
		{
			result.AsyncWaitHandle.WaitOne();
			return ((AutoCompleteCall)result).Result;
		}

		/// <summary>Counts the pending manual keys (words the user typed) into the keys waiting to be committed.</summary>
		public void ProcessManualKeys()
		{
			lock (L)
			{
				foreach (string key in PendingKeys)
					Count(StagedKeys, key, 1);
				PendingKeys.Clear();
			}
		}

		/// <summary>Adds the processed keys to the autocomplete word store.</summary>
		public void CommitKeys()
		{
			lock (L)
			{
				foreach (var key in StagedKeys)
					Count(Words, key.Key, key.Value);
				StagedKeys.Clear();
			}
		}

		#endregion
	}
}
