/*
 * Defines serializable data-transfer classes for the VelveFen data. Most classes hold a session
 * number plus several ArrayLists that act as parallel columns, where the item at index i in each
 * list describes the same row. Constructors take a _maxCount that only presizes list capacity, so
 * every list starts empty. Lists are filled either by an Add method (WNData, WNData_by_POS,
 * Override), which appends one value to every column at once, or by callers appending to the
 * public fields directly. A few types use typed arrays instead: i18nTemplate and i18nRecord hold
 * langOverride arrays, and levStructure resizes its srcPhrase and srcPhraseLeverage arrays through
 * dimSP and dimSPL.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace VelveFen.Structures
{
  /// <summary>
  /// ADO.Net Class for VelveFen Data
  /// </summary>
  [System.Serializable()]
  public class WNData
  {
    /// <summary>
    /// Set once by the constructor; Add takes its own _session argument but never writes it here.
    /// </summary>
    public int session;
    public string word;
    /// <summary>
    /// These eight ArrayLists are parallel columns: each Add call appends one item to all eight, so
    /// index i in every list belongs to the same entry, and appending to one list alone shifts it
    /// out of line with the rest.
    /// </summary>
    public ArrayList synsetids;
    public ArrayList tags;
    public ArrayList glossary_flags;
    public ArrayList domains;
    public ArrayList meanings;
    public ArrayList parts;
    public ArrayList ids;
    public ArrayList domainids;

    /// <summary>
    /// _maxCount only sets each list's initial capacity, so Count is 0 after construction and lists
    /// grow past it on demand; a negative _maxCount makes the ArrayList constructor throw
    /// ArgumentOutOfRangeException.
    /// </summary>
    public WNData(int _session, string _term, int _maxCount)
    {
      session = _session;
      word = _term;
      tags = new ArrayList(_maxCount);
      glossary_flags = new ArrayList(_maxCount);
      domains = new ArrayList(_maxCount);
      meanings = new ArrayList(_maxCount);
      parts = new ArrayList(_maxCount);
      ids = new ArrayList(_maxCount);
      synsetids = new ArrayList(_maxCount);
      domainids = new ArrayList(_maxCount);
    }
    /// <summary>
    /// Appends one entry across all eight columns, so after two calls ids[1] and synsetids[1] both
    /// describe the second entry; _synsetid is boxed as long and _domainId as int, and unboxing
    /// either with another numeric type throws InvalidCastException.
    /// </summary>
    public void Add(int _session, int _id, string _part, string _meaning, bool _gFlag, string _domain, string _tag, int _domainId, long _synsetid)
    {
      ids.Add(_id);
      parts.Add(_part);
      meanings.Add(_meaning);
      glossary_flags.Add(_gFlag);
      domains.Add(_domain);
      tags.Add(_tag);
      domainids.Add(_domainId);
      synsetids.Add(_synsetid);
    }
  }


  /// <summary>
  /// ADO.Net Class for VelveFen Data
  /// </summary>
  [System.Serializable()]
  public class WNData_by_POS
  {
    public int session;
    public string word;
    /// <summary>
    /// Seven parallel columns, the same as WNData minus parts; Add fills all seven per call.
    /// </summary>
    public ArrayList synsetids;
    public ArrayList ids;
    public ArrayList meanings;
    public ArrayList glossary_flags;
    public ArrayList domains;
    public ArrayList tags;
    public ArrayList domainids;

    /// <summary>
    /// As in WNData, _maxCount is capacity only and all seven lists start empty.
    /// </summary>
    public WNData_by_POS(int _session, string _term, int _maxCount)
    {
      session = _session;
      word = _term;
      glossary_flags = new ArrayList(_maxCount);
      domains = new ArrayList(_maxCount);
      meanings = new ArrayList(_maxCount);
      ids = new ArrayList(_maxCount);
      tags = new ArrayList(_maxCount);
      domainids = new ArrayList(_maxCount);
      synsetids = new ArrayList(_maxCount);
    }
    /// <summary>
    /// Same signature as WNData.Add, but _part and _session are not stored: there is no parts list,
    /// and the session field keeps its constructor value.
    /// </summary>
    public void Add(int _session, int _id, string _part, string _meaning, bool _gFlag, string _domain, string _tag, int _domainId, long _synsetId)
    {
      ids.Add(_id);
      meanings.Add(_meaning);
      glossary_flags.Add(_gFlag);
      domains.Add(_domain);
      tags.Add(_tag);
      domainids.Add(_domainId);
      synsetids.Add(_synsetId);
    }
  }


  /// <summary>
  /// ADO.Net Class for VelveFen Data
  /// </summary>
  [System.Serializable()]
  public class Override
  {
    public int session;
    public string word;
    /// <summary>
    /// Eight parallel columns that Add fills together; note domain_ids here against domainids in
    /// WNData when mapping between the two.
    /// </summary>
    public ArrayList tags;
    public ArrayList domains;
    public ArrayList domain_ids;
    public ArrayList reasons;
    public ArrayList types;
    public ArrayList meanings;
    public ArrayList parts;
    public ArrayList ids;

    public Override(int _session, string _term, int _maxCount)
    {
      session = _session;
      word = _term;
      tags = new ArrayList(_maxCount);
      domain_ids = new ArrayList(_maxCount);
      domains = new ArrayList(_maxCount);
      reasons = new ArrayList(_maxCount);
      types = new ArrayList(_maxCount);
      meanings = new ArrayList(_maxCount);
      parts = new ArrayList(_maxCount);
      ids = new ArrayList(_maxCount);
    }

    /// <summary>
    /// The argument order differs from WNData.Add: _reason and _type come after _meaning, _tag
    /// precedes _domain, and _domainID is last; each call keeps all eight lists the same length.
    /// </summary>
    public void Add(int _session, int _id, string _part, string _meaning, string _reason, int _type, string _tag, string _domain, int _domainID)
    {
      ids.Add(_id);
      parts.Add(_part);
      meanings.Add(_meaning);
      reasons.Add(_reason);
      types.Add(_type);
      tags.Add(_tag);
      domains.Add(_domain);
      domain_ids.Add(_domainID);
    }
  }


  /// <summary>
  /// ADO.Net Class for VelveFen Data
  /// </summary>
  [System.Serializable()]
  public class SessionData
  {
    public int session;
    public int uiLangID;
    // Language specified by the client UI
    public int docLangID;
    // Language of document to be edited
    public int tarLangID;
    // Language of the target
    public int onbehalfID;
    // user level of impersonation
    public int productID;
    // User's product ID
    public string useDefDomain;
    // Flag to indicate wether or not to use the user's default domain
    public char autocomplete;        // set autocomplete on or off
    public int threshold;
    /// <summary>
    /// The char flags here and above stay '\0' until a caller assigns them, because the constructor
    /// sets none of them.
    /// </summary>
    public char termproof;           // termproof on or off
    public string termproofchar;
    public char sentenceproof;       // whether sentence proofing should be on or off
    public string sentenceproofchar;
    public string continuationchar;
    public char returnpseudo;
    public string productPrefix;
    public string contentPrefix;
    public string sessionToken;
    /// <summary>
    /// Stays null until a caller supplies a DataSet; the constructor does not create one.
    /// </summary>
    public DataSet hierarchy;
    public ArrayList privateDomains;
    public ArrayList publicDomains;
    public ArrayList privateDomainRights;
    public string version_type;

    /// <summary>
    /// Creates only the three domain lists, empty with default capacity; every other field keeps
    /// its default of 0, '\0' or null.
    /// </summary>
    public SessionData()
    {
      privateDomains = new ArrayList();
      publicDomains = new ArrayList();
      privateDomainRights = new ArrayList();
    }
  }

  [System.Serializable()]
  public class langOverride
  {
    public int uniqueID;
    public int parentRowID;
    public int toLangID;
    /// <summary>
    /// The @ prefix escapes the C# keyword; the field's actual name is override, which is what
    /// reflection and serializers see.
    /// </summary>
    public string @override;
  }

  [System.Serializable()]
  public class i18nTemplate
  {
    public int uniqueID;
    public int pivotLangID;
    public string name;
    public string prefixComment;
    public string postfixComment;
    public langOverride[] langOverrides;

    /// <summary>
    /// Parameterless form leaves langOverrides null and the numeric fields at zero.
    /// </summary>
    public i18nTemplate()
    {
    }

    public i18nTemplate(int _uniqueID, int _pivot, string _name, string _prefixComment, string _postfixComment, int _maxLanguageCount)
    {
      this.uniqueID = _uniqueID;
      this.pivotLangID = _pivot;
      this.name = _name;
      this.prefixComment = _prefixComment;
      this.postfixComment = _postfixComment;
      // Builds a langOverride array of exactly _maxLanguageCount slots, each null until a caller
      // stores an object; for example, 3 gives indices 0 to 2. A negative count throws.
      this.langOverrides = (langOverride[])Array.CreateInstance(typeof(langOverride), _maxLanguageCount);
    }
  }

  [System.Serializable()]
  public class i18nRecord
  {
    public int uniqueID;
    public int templateID;
    public bool bound;
    // whether bound or not
    public int pivotLangID;
    public string prefixComment;
    public string postfixComment;
    public langOverride[] langOverrides;

    /// <summary>
    /// Parameterless form leaves langOverrides null and bound false.
    /// </summary>
    public i18nRecord()
    {
    }

    /// <summary>
    /// _bound arrives as a string flag and is turned into the bool field below.
    /// </summary>
    public i18nRecord(int _uniqueID, int _pivot, string _prefixComment, string _postfixComment, int _templateID, string _bound, int _maxLanguageCount)
    {
      this.uniqueID = _uniqueID;
      this.pivotLangID = _pivot;
      this.prefixComment = _prefixComment;
      this.postfixComment = _postfixComment;
      this.templateID = _templateID;
      // CompareString with false does a binary, case-sensitive compare and treats null as an empty
      // string, so only exactly "T" yields true; "t", "True", "" and null all yield false.
      if (Operators.CompareString(_bound, "T", false) == 0)
      {
        this.bound = true;
      }
      else
      {
        this.bound = false;
      }
      // An ArrayList built with a capacity still holds no items, so ToArray returns a zero-length
      // langOverride array whatever _maxLanguageCount is; unlike i18nTemplate, nothing can be
      // stored by index until the field is replaced with a larger array.
      this.langOverrides = (langOverride[])new ArrayList(_maxLanguageCount).ToArray(typeof(langOverride));
    }
  }


  [System.Serializable()]
  public class TagData
  {
    public int session;
    public string phrase;
    public ArrayList words;
    public ArrayList partsOfSpeech;

    /// <summary>
    /// There is no Add method; callers append to words and partsOfSpeech directly, and the
    /// constructor only presizes them.
    /// </summary>
    public TagData(int _session, string _phrase, int _maxCount)
    {
      session = _session;
      phrase = _phrase;
      words = new ArrayList(_maxCount);
      partsOfSpeech = new ArrayList(_maxCount);
    }
  }


  [System.Serializable()]
  public class InternalTaggedStructure
  {
    public int session;
    public string phrase;
    public ArrayList tokens;
    public ArrayList niamays;
    public ArrayList partsOfSpeech;
    public ArrayList fused;
    public ArrayList glossary;

    /// <summary>
    /// Five lists presized to _maxCount and left empty; with no Add method, whatever keeps their
    /// indexes in step lives in the code that fills them.
    /// </summary>
    public InternalTaggedStructure(int _session, string _phrase, int _maxCount)
    {
      session = _session;
      phrase = _phrase;
      tokens = new ArrayList(_maxCount);
      niamays = new ArrayList(_maxCount);
      partsOfSpeech = new ArrayList(_maxCount);
      fused = new ArrayList(_maxCount);
      glossary = new ArrayList(_maxCount);
    }
  }


  [System.Serializable()]
  public class DomainHierarchy
  {
    public int session;
    public ArrayList ids;
    public ArrayList domainids;
    public ArrayList domainnames;
    public ArrayList productids;
    public ArrayList priorities;
    public ArrayList activeflags;
    public ArrayList vis;
    public ArrayList rights;

    /// <summary>
    /// Parameterless form leaves every list null, so readers must check before use.
    /// </summary>
    public DomainHierarchy()
    {
    }

    /// <summary>
    /// All eight list fields end up as empty lists with capacity _maxCount.
    /// </summary>
    public DomainHierarchy(int _session, int _maxCount)
    {
      session = _session;
      ids = new ArrayList(_maxCount);
      domainids = new ArrayList(_maxCount);
      domainnames = new ArrayList(_maxCount);
      productids = new ArrayList(_maxCount);
      priorities = new ArrayList(_maxCount);
      activeflags = new ArrayList(_maxCount);
      vis = new ArrayList(_maxCount);
      ids = new ArrayList(_maxCount);
      rights = new ArrayList(_maxCount);
    }
  }



  /// <summary>
  /// ADO.Net Class For returning VelveFen Source/Target Pairs
  /// </summary>
  [System.Serializable()]
  public class PairsStruct
  {
    public string title;
    public int session;
    public int codepageID;
    public ArrayList ids;
    public ArrayList source;
    public ArrayList target;
    public ArrayList genderID;
    public ArrayList clue;
    public ArrayList meaning;
    public ArrayList POS;

    /// <summary>
    /// Copies title, session and codepageID and presizes the seven lists; with no Add method,
    /// callers append to each list themselves.
    /// </summary>
    public PairsStruct(int _session, string _title, int _codepageID, int _maxCount)
    {
      session = _session;
      title = _title;
      codepageID = _codepageID;
      ids = new ArrayList(_maxCount);
      source = new ArrayList(_maxCount);
      target = new ArrayList(_maxCount);
      genderID = new ArrayList(_maxCount);
      clue = new ArrayList(_maxCount);
      meaning = new ArrayList(_maxCount);
      POS = new ArrayList(_maxCount);
    }
  }

  [System.Serializable()]
  public class UpdatesStruct
  {
    public int session;
    public int codepageID;
    public ArrayList ids;
    public ArrayList target;
    public ArrayList genderID;
    public ArrayList clue;
    /// <summary>
    /// Parameterless form leaves the four lists null; only the three-argument constructor creates
    /// them.
    /// </summary>
    public UpdatesStruct()
    {
    }
    public UpdatesStruct(int _session, int _codepageID, int _maxCount)
    {
      session = _session;
      codepageID = _codepageID;
      ids = new ArrayList(_maxCount);
      target = new ArrayList(_maxCount);
      clue = new ArrayList(_maxCount);
      genderID = new ArrayList(_maxCount);
    }
  }


  [System.Serializable()]
  public class LanguageList
  {
    public int session;
    public ArrayList ids;
    public ArrayList names;
    public ArrayList iso_codes;

    /// <summary>
    /// Presizes ids, names and iso_codes; all three start empty.
    /// </summary>
    public LanguageList(int _session, int _maxCount)
    {
      session = _session;
      ids = new ArrayList(_maxCount);
      names = new ArrayList(_maxCount);
      iso_codes = new ArrayList(_maxCount);
    }
  }

  [System.Serializable()]
  public enum tPurchaseActionTypes
  {
    /// <summary>
    /// Explicit values fix each member's integer, so reordering members does not change stored or
    /// serialized numbers; None is 0, the default value of any field of this type.
    /// </summary>
    None = 0,
    Trial = 1,
    SingleUser = 2,
    SecondMachine = 3,
    CorporateAdministrator = 4,
    CorporateUser = 5,
    LeaveCorporate = 6,
    Discontinue = 7
  }
  [System.Serializable()]
  public class RightsList
  {
    public ArrayList right;
    public ArrayList keycode;
    /// <summary>
    /// Unlike most list types here there is no session field; right and keycode start empty.
    /// </summary>
    public RightsList(int _maxCount)
    {
      right = new ArrayList(_maxCount);
      keycode = new ArrayList(_maxCount);
    }
  }

  [System.Serializable()]
  public class tPurchaseActionTypeList
  {
    public ArrayList displayText;
    public ArrayList types;
    /// <summary>
    /// ArrayList accepts any object, so nothing here restricts what displayText or types hold.
    /// </summary>
    public tPurchaseActionTypeList(int _maxCount)
    {
      displayText = new ArrayList(_maxCount);
      types = new ArrayList(_maxCount);
    }
  }

  [System.Serializable()]
  public class tPlanTypeList
  {
    public ArrayList codes;
    public ArrayList descriptions;
    public tPlanTypeList(int _maxCount)
    {
      codes = new ArrayList(_maxCount);
      descriptions = new ArrayList(_maxCount);
    }
  }

  [System.Serializable()]
  public class CodepageList
  {
    public int session;
    public ArrayList ids;
    public ArrayList names;

    /// <summary>
    /// Presizes ids and names; both start empty.
    /// </summary>
    public CodepageList(int _session, int _maxCount)
    {
      session = _session;
      ids = new ArrayList(_maxCount);
      names = new ArrayList(_maxCount);
    }
  }
  [System.Serializable()]
  public class GenderList
  {
    public int session;
    public ArrayList ids;
    public ArrayList names;

    public GenderList(int _session, int _maxCount)
    {
      session = _session;
      ids = new ArrayList(_maxCount);
      names = new ArrayList(_maxCount);
    }
  }
  [System.Serializable()]
  public class TypedList
  {
    public int session;
    public ArrayList ids;
    public ArrayList names;

    public TypedList(int _session, int _maxCount)
    {
      session = _session;
      ids = new ArrayList(_maxCount);
      names = new ArrayList(_maxCount);
    }
  }

  [System.Serializable()]
  public class UITranslations
  {
    public int session;
    public ArrayList ids;
    public ArrayList eltarioTxtEntries;
    public ArrayList translations;
    /// <summary>
    /// Parameterless form leaves the three lists null.
    /// </summary>
    public UITranslations()
    {
    }
    public UITranslations(int _session, int _maxCount)
    {
      session = _session;
      ids = new ArrayList(_maxCount);
      eltarioTxtEntries = new ArrayList(_maxCount);
      translations = new ArrayList(_maxCount);
    }
  }

  [System.Serializable()]
  public class UITranslationRequests
  {
    public int session;
    public ArrayList ids;
    public ArrayList requests;
    /// <summary>
    /// Parameterless form leaves ids and requests null.
    /// </summary>
    public UITranslationRequests()
    {
    }
    public UITranslationRequests(int _session, int _maxCount)
    {
      session = _session;
      ids = new ArrayList(_maxCount);
      requests = new ArrayList(_maxCount);
    }
  }

  [System.Serializable()]
  public class OrganizationList
  {
    public int session;
    public ArrayList ids;
    public ArrayList names;
    public ArrayList locations;
    public ArrayList states;
    public ArrayList contentprefixes;
    public ArrayList productprefixes;
    public ArrayList mturls;

    /// <summary>
    /// Presizes seven lists, all starting empty; there is no Add method to fill them together.
    /// </summary>
    public OrganizationList(int _session, int _maxCount)
    {
      session = _session;
      ids = new ArrayList(_maxCount);
      names = new ArrayList(_maxCount);
      locations = new ArrayList(_maxCount);
      states = new ArrayList(_maxCount);
      contentprefixes = new ArrayList(_maxCount);
      productprefixes = new ArrayList(_maxCount);
      mturls = new ArrayList(_maxCount);
    }

  }

  [System.Serializable()]
  public class ProductList
  {
    public int session;
    public ArrayList ids;
    public ArrayList names;
    public ArrayList versions;
    public ArrayList platforms;
    public ArrayList states;

    /// <summary>
    /// Presizes five lists, all starting empty.
    /// </summary>
    public ProductList(int _session, int _maxCount)
    {
      session = _session;
      ids = new ArrayList(_maxCount);
      names = new ArrayList(_maxCount);
      versions = new ArrayList(_maxCount);
      platforms = new ArrayList(_maxCount);
      states = new ArrayList(_maxCount);
    }

  }

  [System.Serializable()]
  public class DomainList
  {
    public int session;
    public ArrayList ids;
    public ArrayList names;
    public ArrayList states;

    public DomainList(int _session, int _maxCount)
    {
      session = _session;
      ids = new ArrayList(_maxCount);
      names = new ArrayList(_maxCount);
      states = new ArrayList(_maxCount);
    }

  }

  [System.Serializable()]
  public class DomainHierarchyList
  {
    public int session;
    public ArrayList ids;
    public ArrayList names;
    /// <summary>
    /// Parameterless form leaves ids and names null.
    /// </summary>
    public DomainHierarchyList()
    {
    }
    public DomainHierarchyList(int _session, int _maxCount)
    {
      session = _session;
      ids = new ArrayList(_maxCount);
      names = new ArrayList(_maxCount);
    }

  }

  [System.Serializable()]
  public class OrgGroupList
  {
    public int session;
    public ArrayList ids;
    public ArrayList names;
    public ArrayList states;

    public OrgGroupList(int _session, int _maxCount)
    {
      session = _session;
      ids = new ArrayList(_maxCount);
      names = new ArrayList(_maxCount);
      states = new ArrayList(_maxCount);
    }
  }

  [System.Serializable()]
  public class OrgGroupRightsList
  {
    public int session;
    public ArrayList ids;
    public ArrayList crud_ids;
    public ArrayList states;

    /// <summary>
    /// Presizes ids, crud_ids and states; all start empty.
    /// </summary>
    public OrgGroupRightsList(int _session, int _maxCount)
    {
      session = _session;
      ids = new ArrayList(_maxCount);
      crud_ids = new ArrayList(_maxCount);
      states = new ArrayList(_maxCount);
    }
  }

  [System.Serializable()]
  public class OrgUserList
  {
    public int session;
    public ArrayList ids;
    public ArrayList user_ids;
    public ArrayList states;
    public ArrayList names;

    public OrgUserList(int _session, int _maxCount)
    {
      session = _session;
      ids = new ArrayList(_maxCount);
      user_ids = new ArrayList(_maxCount);
      states = new ArrayList(_maxCount);
      names = new ArrayList(_maxCount);
    }
  }

  [System.Serializable()]
  public class UserGroupList
  {
    public int session;
    public ArrayList ids;
    public ArrayList group_ids;
    public ArrayList states;

    public UserGroupList(int _session, int _maxCount)
    {
      session = _session;
      ids = new ArrayList(_maxCount);
      group_ids = new ArrayList(_maxCount);
      states = new ArrayList(_maxCount);
    }
  }

  [System.Serializable()]
  public class PartofSpeechList
  {
    public int session;
    public ArrayList ids;
    public ArrayList names;

    public PartofSpeechList(int _session, int _maxCount)
    {
      session = _session;
      ids = new ArrayList(_maxCount);
      names = new ArrayList(_maxCount);
    }
  }

  /// <summary>
  /// Structure holding information about custom meanings.
  /// </summary>
  [System.Serializable()]
  public class CustomMeaningList
  {
    public int session;
    public ArrayList ids;
    public ArrayList senses;
    public ArrayList niamays;

    /// <summary>
    /// Presizes ids, senses and niamays; all start empty.
    /// </summary>
    public CustomMeaningList(int _session, int _maxCount)
    {
      session = _session;
      ids = new ArrayList(_maxCount);
      senses = new ArrayList(_maxCount);
      niamays = new ArrayList(_maxCount);
    }
  }


  [System.Serializable()]
  public class finalistList
  {
    public ArrayList elementIDs;
    public ArrayList numTokens;
    public ArrayList senseMatch;
    public ArrayList orgUseFreq;
    public ArrayList userUseFreq;
    public ArrayList orgSenseFreq;
    public ArrayList userSenseFreq;
    public ArrayList orgDomainRel;
    public ArrayList userDomainRel;
    public ArrayList score;
    /// <summary>
    /// Parameterless form leaves all ten lists null.
    /// </summary>
    public finalistList()
    {
    }

    /// <summary>
    /// Creates ten empty lists with capacity _maxCount and no session field; how score is computed
    /// from the other columns lies outside this class.
    /// </summary>
    public finalistList(int _maxCount)
    {
      elementIDs = new ArrayList(_maxCount);
      numTokens = new ArrayList(_maxCount);
      senseMatch = new ArrayList(_maxCount);
      orgUseFreq = new ArrayList(_maxCount);
      userUseFreq = new ArrayList(_maxCount);
      orgSenseFreq = new ArrayList(_maxCount);
      userSenseFreq = new ArrayList(_maxCount);
      orgDomainRel = new ArrayList(_maxCount);
      userDomainRel = new ArrayList(_maxCount);
      score = new ArrayList(_maxCount);
    }
  }

  [System.Serializable()]
  public class levStructure
  {
    public int session;
    public string sourceText;
    public srcPhrase[] sPhrase;
    public srcPhraseLeverage[] sPLeverage;
    public levStructure()
    {
    }
    /// <summary>
    /// Stores session and text only; sPhrase and sPLeverage stay null until dimSP or dimSPL sizes
    /// them.
    /// </summary>
    public levStructure(int _session, string _text, int _maxCount)
    {
      session = _session;
      sourceText = _text;
    }
    public void dimSP(int _maxCount)
    {
      // Utils.CopyArray acts like VB ReDim Preserve: it copies existing elements into the new
      // array of _maxCount + 1 slots and returns the new array as is when sPhrase is null.
      // _maxCount is an upper index, so dimSP(4) gives indices 0 to 4, and a later dimSP(2) keeps
      // elements 0 to 2 and drops the rest; checked throws OverflowException when _maxCount is
      // int.MaxValue.
      sPhrase = (srcPhrase[])Utils.CopyArray(sPhrase, new srcPhrase[checked(_maxCount + 1)]);
    }
    public void dimSPL(int _maxCount)
    {
      // Same resize rule for sPLeverage; the two arrays are sized independently, so their lengths
      // need not match.
      sPLeverage = (srcPhraseLeverage[])Utils.CopyArray(sPLeverage, new srcPhraseLeverage[checked(_maxCount + 1)]);
    }
  }

  [System.Serializable()]
  public class srcPhrase
  {
    public int recID;
    /// <summary>
    /// Plain ints; nothing here checks that startPOS is at most endPOS or that either falls inside
    /// sourceText.
    /// </summary>
    public int startPOS;
    public int endPOS;
    public string sourceText;
  }

  [System.Serializable()]
  public class srcPhraseLeverage
  {
    /// <summary>
    /// Fields only, with no constructor, so a new instance starts with zeros, false and null.
    /// </summary>
    public int recID;
    public int parentRecID;
    public bool selectFlag;
    public string leverageText;
    public int freq;
  }

  [System.Serializable()]
  public class altPhrase
  {
    /// <summary>
    /// Fields only; frequency starts at 0 until assigned.
    /// </summary>
    public int recID;
    public string phraseText;
    public int frequency;
  }

  [System.Serializable()]
  public class AutoCompleteRecord
  {
    /// <summary>
    /// Plain record with the default constructor; callers set each field after creation.
    /// </summary>
    public int index;
    public string partOfSpeech;
    public string text;
    public string uniText;
    public string explanation;
  }

  [System.Serializable()]
  public class TermProofRecord
  {
    /// <summary>
    /// Same shape as AutoCompleteRecord plus toText and action, all set by callers.
    /// </summary>
    public int index;
    public string partOfSpeech;
    public string text;
    public string toText;
    public string uniText;
    public string action;
    public string explanation;
  }

  [System.Serializable()]
  public class SentenceProofRecord
  {
    public int index;
    public string text;
    public string toText;
    public string uniText;
    /// <summary>
    /// Takes an int position where TermProofRecord has partOfSpeech; every field is set by callers.
    /// </summary>
    public int position;
    public string action;
    public string explanation;
  }

  [System.Serializable()]
  public class ProofRuleRecord
  {
    public string name;
    public string expression;
    /// <summary>
    /// operation and identifier are bare ints, and no enum here gives them meaning.
    /// </summary>
    public int operation;
    public string value;
    public string message;
    public int identifier;
  }

  #region "Statistics Packets"
  [System.Serializable()]
  public class keyId
  {
    public string keyword_text;
    public int keyword_freq;
    /// <summary>
    /// The only constructor requires both values; binary serialization does not need a
    /// parameterless one, but XmlSerializer does and cannot build this type.
    /// </summary>
    public keyId(string _keyword_text, int _keyword_freq)
    {
      this.keyword_text = _keyword_text;
      this.keyword_freq = _keyword_freq;
    }
  }
  #endregion
}
