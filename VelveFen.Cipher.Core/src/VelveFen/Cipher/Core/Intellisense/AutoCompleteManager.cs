/*
 * Offers word completions as the user types. straightprocess filters the cached candidates in
 * s_results against the typed fragment into s_filteredresults, and under the fragment checks below
 * it asks the web service for new candidates with an asynchronous request. The reply handler
 * parses 'text|count' lines into AutoCompleteResult objects, adds them to s_results and runs the
 * same filter again. Each filter pass with a non-blank fragment raises AutoCompleteShow with
 * whether the filtered set is empty, and callers read that set through Results. At most one
 * request runs at a time, tracked by m_webServiceResult, and the Synchronized methods take the
 * instance lock so a reply and a keystroke are never filtered at once.
 */
namespace VelveFen.Cipher.Core.Intellisense
{
    using System;
    using System.Data.SqlClient;
    using VelveFen.Cipher.Core.Commands;
    using VelveFen.Cipher.Core.Services;
    using System.Data;
    using System.Collections;
    using System.IO;
    using VelveFen.Cipher.Core.WebService;
    using System.Windows.Forms;
    using System.Web;
    using System.Diagnostics;
    using System.Collections.Generic;
    using System.Text.RegularExpressions;
    using System.Runtime.CompilerServices;
    using GenericCache;

    public class AutoCompleteManager
    {
        public event EventHandler AutoCompleteShow;
        /// <summary>
        /// Every candidate received from the web service since the last clear; each filter pass
        /// reads from it, and it is emptied when a pass keeps nothing, so later passes see only
        /// candidates from newer replies.
        /// </summary>
        private AutoCompleteResultSet s_results = new AutoCompleteResultSet();

        /// <summary>
        /// Candidates from s_results that matched the latest filter pass; Results returns this same
        /// object, so callers see it change on each pass.
        /// </summary>
        private AutoCompleteResultSet s_filteredresults = new AutoCompleteResultSet();
        private Cache<string, iEntry> s_cache = new Cache<string, iEntry>();
        private WebService.VelveFenWebService s_Webservice;
        private DataSet s_dataset = new DataSet();
        private IEltarioServiceManager s_serviceManager;
        /// <summary>
        /// Lines of holds.txt, read once by the constructor.
        /// </summary>
        private ArrayList s_holds = new ArrayList();
        /// <summary>
        /// Records the first filtered candidate of each straightprocess call. suggestionsCycling
        /// compares entries two calls apart in this list.
        /// </summary>
        private List<string> s_recenocomplete = new List<string>();
        /// <summary>
        /// Handle of the outstanding web request. While it is set and not completed,
        /// startwebservices and actualExecute start nothing new; the reply handler and clear() set
        /// it back to null, and the handler ignores the completion event while it is null.
        /// </summary>
        private IAsyncResult m_webServiceResult;
        private string s_filter = "";
        /// <summary>
        /// Incremented once for each reply that endautocomplete returns without throwing.
        /// </summary>
        public int restcount = 0;
        public int approxbytes = 0;
        private ICommandMap s_shortcutmap;
        private string s_last_word = "";
        /// <summary>
        /// Exposed as ShownCount. A filter pass adds one when the filtered set is non-empty while
        /// s_new_entrant is false, so it counts once per request cycle that produced suggestions,
        /// not once per pass.
        /// </summary>
        private int s_auto_complete_count;
        private string s_mode="";
        public string Mode
        {
            set { s_mode = value; }
        }
        /// <summary>
        /// Set after any non-empty filter pass and reset when straightprocess starts a web request
        /// or clear() runs; it guards the single increment of s_auto_complete_count.
        /// </summary>
        private  bool s_new_entrant = false;
        private char s_return_pseudo = 'N';

        /// <summary>
        /// Creates the web service proxy and a command map whose ShortcutValues and ShortcutKeys
        /// feed the shortcut lookups, then loads holds.txt; if that file is missing, the
        /// StreamReader throws out of this constructor.
        /// </summary>
        public AutoCompleteManager(  IEltarioServiceManager serviceManager )
        {
            s_serviceManager = serviceManager;
            s_Webservice = new VelveFen.Cipher.Core.WebService.VelveFenWebService();
            s_shortcutmap = CoreClassFactory.CreateCommandMap(
                              System.Windows.Forms.Keys.None, false, false, false, IntPtr.Zero);

            loadholds();
        }
        /// <summary>
        /// Reads holds.txt from the current directory line by line into s_holds. The loop reads
        /// before testing EndOfStream, so an empty file yields one null line, which is skipped.
        /// </summary>
        private void loadholds()
        {
            StreamReader objReader = new StreamReader(Path.Combine(Environment.CurrentDirectory, "holds.txt"));
            do
            {
                string  sLine = objReader.ReadLine();
                if (sLine != null) 
                {
                    s_holds.Add(sLine);
                }
            } while (objReader.EndOfStream == false);
            objReader.Close();

        }

        public AutoCompleteResultSet Results
        {
            get
            {
                return s_filteredresults;
            }
        }

        public AutoCompleteResult getResult(string tofind)
        {
            return s_results.GetResult(tofind);
        }

        public int ShownCount
        {
            get { return s_auto_complete_count; }
            set { s_auto_complete_count = value; }
        }
        /// <summary>
        /// AsyncState of the outstanding request cast to string, or empty when no request is
        /// outstanding; it becomes empty again once the reply handler or clear() nulls the handle.
        /// </summary>
        public string PendingFragment
        {
            get
            {
                if (m_webServiceResult == null)
                    return String.Empty;
                return (String)m_webServiceResult.AsyncState;
            }
        }

        /// <summary>
        /// True when lastword is one of the map's shortcut values; an empty word returns false
        /// before the lookup.
        /// </summary>
        private bool shortcutCheck(string lastword)
        {
            if (lastword == "") return false;
            if (s_shortcutmap.Shortcuts.ContainsValue(lastword))
            {
                return true;
            }
            else return false;

        }
        /// <summary>
        /// True when lastword is one of the map's shortcut keys.
        /// </summary>
        private bool lastwordCheck(string lastword)
        {
                if (s_shortcutmap.Shortcuts.ContainsKey(lastword))
                {
                    return true;
                }
                else return false;

        }
        /// <summary>
        /// ShortcutValues and ShortcutKeys are read as parallel lists: the key at the index of
        /// lastword among the values is returned, or an empty string if lastword is not a value.
        /// </summary>
        private string KeyDetail(string lastword)
        {
            int a = s_shortcutmap.ShortcutValues.IndexOf(lastword);
            if (a >= 0)
            {
                return s_shortcutmap.ShortcutKeys[a];
            }
            else return "";

        }
        private bool disableArticleAfterWord(string newfrag)
        {
            return true;
        }
        /// <summary>
        /// Starts a request unless one is still running. Any exception from subscribing or starting
        /// is caught here and ends the call.
        /// </summary>
        private void startwebservices(string fragment, string last_word, string sentence)
        {
            try
            {
                if (m_webServiceResult != null && (!m_webServiceResult.IsCompleted)) return;
                if (s_Webservice != null)
                {
                    // Subscribed once: the handler from an earlier request is taken off first.
                    s_Webservice.autocompleteDone -= new EventHandler(webServiceStream_WordCompletionDone);
                    s_Webservice.autocompleteDone += new EventHandler(webServiceStream_WordCompletionDone);
                }
                actualExecute(fragment, last_word, sentence);
            }
            catch (Exception)
            {
                
            }

        }
        private bool CaseInsensitiveArticles(string in_str)
        {
            if (in_str == "a" || in_str == "an" || in_str == "and" || in_str == "the" || in_str == "this" || in_str == "of" || in_str == "these" || in_str == "those")
                return true;
            else
                return false;
        }
        private bool singleArticle(string in_str)
        {
            if (in_str == "of" || in_str == "for")
                return true;
            else
                return false;
        }
        /// <summary>
        /// Counts pieces split on single spaces, so double spaces add empty words: 'a  b' counts 3,
        /// and an empty string counts 1.
        /// </summary>
        private int wordCount(string in_str)
        {
            return in_str.Split(' ').Length;
        }
        /// <summary>
        /// Repeats the outstanding-request check, then stores the new handle that PendingFragment,
        /// clear() and the reply handler read.
        /// </summary>
        private void actualExecute(string fragment, string last_word, string sentence)
        {
            if (m_webServiceResult != null && (!m_webServiceResult.IsCompleted)) return;

            m_webServiceResult = s_Webservice.beginautocomplete(fragment, last_word, sentence);
        }
        private bool shortcutOrKeyCheck(string lastword)
        {
            if (lastwordCheck(lastword) || shortcutCheck(lastword))
                return true;
            return false;
        }
        /// <summary>
        /// Builds an anchored pattern from last_word and the fragment joined by a space. Listed
        /// punctuation is escaped, '!' is dropped and switches the ending from '.*' to '\w*$', and
        /// ';' or ':' becomes '[^\s]* ' the first time and '.*' after that. Examples: 'ab' gives
        /// '^ab.*', 'ab!' gives '^ab\w*$', and 'a;b' gives '^a[^\s]* b.*'. An empty fragment gives
        /// '^$', which matches only an empty string.
        /// </summary>
        private string getRegexString(string mystring, string last_word)
        {

            string regexstring, wordString;
            string removesuffix = ".*";
            string includesuffix = "\\w*$";
            bool countbyword = false;
            int j = 1;
            int fragment_count = 0;
            int space_count = 0;
            regexstring = @"^";
            if (mystring.Length == 0) return "^$";
            if (last_word.Length > 0) { mystring = last_word + ' ' + mystring; }
            foreach (char a in mystring)
            {
                wordString = a.ToString();
                if (a == '.') wordString = @"\.";
                else if (a == '-') wordString = @"\-";
                else if (a == '!') { wordString = ""; countbyword = true; }
                else if (a == '*') wordString = @"\*";
                else if (a == '(') wordString = @"\(";
                else if (a == ')') wordString = @"\)";
                else if ((a == ';') || (a == ':'))
                {
                    space_count++;
                    if (space_count >= 2)
                    {
                        wordString = ".*";
                    }
                    else
                    {
                        wordString = @"[^\s]* ";
                    }
                    // A colon always takes this branch, since the text then contains ':'; a
                    // semicolon takes it when the text starts with 'ht' or 'ww' or holds a colon.
                    // Trimming drops the literal space, so no space is required after the
                    // separator.
                    if (mystring.StartsWith("ht") || mystring.StartsWith("ww") || mystring.Contains(":"))
                    {
                        wordString = wordString.Trim();
                    }
                }
                if (a == '\'') wordString = @"\'";


                regexstring += wordString;
                j++;
                fragment_count++;
            }

            if (countbyword)
            {
                regexstring += includesuffix;
            }
            else
            {
                regexstring += removesuffix;
            }
            if (regexstring == "^.*") regexstring = "^$";
            return regexstring;
        }
        /// <summary>
        /// True for candidates ending in 'en', 'ae' or 'es'; the eight-argument filter skips such
        /// candidates after 'a' or 'an' until one candidate has been kept.
        /// </summary>
        private bool needsEnes(string test_case)
        {
            if (test_case.EndsWith("en") || test_case.EndsWith("ae") || test_case.EndsWith("es"))
                return true;
            return false;
        }
        /// <summary>
        /// Escapes the listed regex metacharacters and turns each underscore into '[_ ]', so an
        /// underscore matches an underscore or a space: 'a_(b' becomes 'a[_ ]\(b'.
        /// </summary>
        private string regexEscape(string str)
        {
            // Backslashes go first; if replaced later, the backslashes added by the other
            // replacements would be doubled.
            str = str.Replace("\\", "\\\\");
            str = str.Replace("(", "\\(");
            str = str.Replace("{", "\\{");
            str = str.Replace("}", "\\}");
            str = str.Replace(")", "\\)");
            str = str.Replace("[", "\\[");
            str = str.Replace("]", "\\]");
            str = str.Replace("$", "\\$");
            str = str.Replace("^", "\\^");
            str = str.Replace("+", "\\+");
            str = str.Replace("*", "\\*");
            str = str.Replace("_", "[_ ]");
            return str;
        }
        /// <summary>
        /// Drops the first character, copies characters 1 to 3 escaped, and follows each later
        /// character with '.*'. Example: "'abcde" becomes 'abcd.*e.*', which matches the letters
        /// after the leading quote with gaps allowed after the fourth.
        /// </summary>
        private string regexGarbleInteresting(string str)
        {
            string out_str = "";
            int counter = 0;
            foreach (char x in str)
            {
                if (counter >= 4)
                {
                    out_str += regexEscape(x.ToString()) + ".*";
                }
                else if (counter != 0)
                {
                    out_str += regexEscape(x.ToString());
                }
                counter++;
            }
            return out_str;
        }
        /// <summary>
        /// Counts spaces after trimming the ends, so 'a b c' gives 2 and each extra inner space
        /// adds one.
        /// </summary>
        private int PhraseCount(string in_str)
        {
            int count = 0;
            in_str = in_str.Trim();

            foreach (char x in in_str)
            {
                if (x == ' ') count++;
                
            }
            return count;
        }

        /// <summary>
        /// Filters s_results into s_filteredresults. A candidate is kept when it starts with the
        /// reworked left context, or when it is the fragment followed only by non-space characters.
        /// Before matching, the context is cut down: hyphenated tails, shortcut values and leading
        /// words are rewritten or dropped as below. A blank fragment returns without raising
        /// AutoCompleteShow; otherwise the event is raised once at the end.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private void webServiceStream_WordCompletionDone_2(string ls_fragment, string si_left_context_2, string sentence, string left_context_1, int depth, int breadth, int orig_frag_len, int approxbytes)
        {
            if (ls_fragment.Trim().Length == 0) return;

            si_left_context_2 = si_left_context_2.Trim(); // shortcut (shows last full word)
            // Counted once here, on the trimmed context before the edits below, and used by the
            // three-space check further down.
            int phrase_count = this.PhraseCount(si_left_context_2); // how many words are in the shortcut

            if ((si_left_context_2.Contains(" ")) &&
                (si_left_context_2.Contains("-")) &&
                (si_left_context_2.EndsWith("-") == false)) // hit: hewlett-packard
            {
                si_left_context_2 = si_left_context_2.Substring(si_left_context_2.IndexOf("-") + 1); // hewlett-packard --> packard	
            }

            // With exactly one space and a first word not ending in '.', a first word found in
            // ShortcutValues is replaced by the key at the same index: with value 'v' paired to
            // key 'k', 'v abc' becomes 'k abc'.
            if ((si_left_context_2.Contains(" "))
                && si_left_context_2.IndexOf(" ") == si_left_context_2.LastIndexOf(" "))
            {
                var l_array = si_left_context_2.Split(null);
                if (l_array[0].EndsWith(".") == false)
                {
                    int sh_index = s_shortcutmap.ShortcutValues.IndexOf(l_array[0]);
                    if (sh_index >= 0)
                    {
                        si_left_context_2 = s_shortcutmap.ShortcutKeys[sh_index] + si_left_context_2.Substring(l_array[0].Length);
                    }
                }
            }


            // For fragments longer than four characters and a context of three or more words, a
            // first word that is a shortcut value is dropped instead: 'v abc def' becomes 'abc
            // def'.
            if ((ls_fragment.Length > 4) && (si_left_context_2.Contains(" "))
                 && (si_left_context_2.IndexOf(" ") != si_left_context_2.LastIndexOf(" ")))
            {
                var l_array = si_left_context_2.Split(null);
                if (l_array[0].EndsWith(".") == false)
                {
                    int sh_index = s_shortcutmap.ShortcutValues.IndexOf(l_array[0]);
                    if (sh_index >= 0)
                    {
                        si_left_context_2 = si_left_context_2.Substring(si_left_context_2.IndexOf(" ") + 1);
                    }
                }
            }

            // Three spaces were counted on the original context, so the first two words go: 'a b c
            // d' becomes 'c d'.
            if (phrase_count == 3) // 1.4 trim if 3 shortcut
            {
                si_left_context_2 = si_left_context_2.Substring(si_left_context_2.IndexOf(" ") + 1);
                si_left_context_2 = si_left_context_2.Substring(si_left_context_2.IndexOf(" ") + 1);
            }
            // Regex.Escape also turns each space into '\ ', so the built patterns keep a plain
            // space in every word gap.
            string regexstring1 = Regex.Escape(si_left_context_2);
            string regexstring2 = Regex.Escape(ls_fragment);



            string new_forced_regexstring = "";
            int j = 0;
            // After the third character, each non-underscore character is preceded by ".*" and
            // underscores are dropped. For example "abc_d" becomes "abc.*d". Each character is
            // escaped on its own, so regex metacharacters in ls_fragment stay literal.
            if (regexstring2.Contains("_"))
            {
                foreach (char x in ls_fragment)
                {
                    if ((regexstring2.Contains("_")) && j >= 3)
                    {
                        if (x != '_')
                        {
                            new_forced_regexstring = new_forced_regexstring + ".*" + Regex.Escape(x.ToString());
                        }
                    }
                    else
                    {
                        new_forced_regexstring = new_forced_regexstring + Regex.Escape(x.ToString());
                    }
                    j++;
                }
            }
            else
            {
                new_forced_regexstring = regexstring2;
            }

            // Same underscore rewrite as above, applied to the context; Regex.Escape leaves
            // underscores alone, so testing regexstring1 is the same as testing the raw context.
            // 'abc_de' becomes 'abc.*d.*e'.
            string new_regexstring2 = "";
            int i = 0;
            foreach (char x in si_left_context_2)
            {
                if ((regexstring1.Contains("_")) && i >= 3)
                {
                    if (x != '_')
                    {
                        new_regexstring2 = new_regexstring2 + ".*" + Regex.Escape(x.ToString());
                    }
                }
                else
                {
                    new_regexstring2 = new_regexstring2 + Regex.Escape(x.ToString());
                }
                i++;
            }


            // Two spaces in the built pattern mean three words; cutting after the first space
            // removes the first word together with its escape backslash: 'a\ b\ c' becomes 'b\ c'.
            if (PhraseCount(new_regexstring2) == 2) //2.0 trim off front if 2 new_rs
            {
                new_regexstring2 = new_regexstring2.Substring(new_regexstring2.IndexOf(" ") + 1);
            }

            // highreg matches candidates that begin with the context; regex matches the fragment
            // followed by non-space characters up to the end, so it keeps only single-token
            // completions. With fragment 'pa', regex keeps 'pack' but not 'pa ck'.
            var highreg = new Regex("^" + new_regexstring2 + ".*");
            var regex = new Regex("^" + new_forced_regexstring + "[^\\s]*$");

            // Rebuilt from nothing on each pass, so candidates from earlier passes that no longer
            // match disappear.
            s_filteredresults.Clear();

            foreach (AutoCompleteResult x in s_results)
            {
                bool b_regex_match = regex.IsMatch(x.ToText);
                bool b_high_match = highreg.IsMatch(x.ToText);
                if (!b_high_match && !b_regex_match)
                {
                    s_filteredresults.Remove(x.ToText);
                    continue;
                }

                if (b_high_match || b_regex_match)
                {
                    s_filteredresults.Remove(x.ToText);
                    s_filteredresults.Add(x);
                }
                else
                    s_filteredresults.Remove(x.ToText);
            }

            s_filteredresults.Order();

            // Nothing matched: the candidate cache and the cycle history are emptied, so the next
            // straightprocess call finds combostate false and may request fresh candidates.
            if (s_filteredresults.Count == 0)
            {
                s_recenocomplete.Clear();
                s_results.Clear();
            }
            // Counts only the first non-empty pass after s_new_entrant was reset.
            if (!s_new_entrant && s_filteredresults.Count > 0) s_auto_complete_count++;
            if (s_filteredresults.Count > 0) s_new_entrant = true;
            OnAutoCompleteShow(false, s_filteredresults.Count == 0);
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        private void webServiceStream_WordCompletionDone(string ls_fragment, string left_context_1, string sentence, string shortcut, int depth, int breadth, int orig_frag_len, int approxbytes)
        {
            if (ls_fragment.Trim().Length == 0) return;
            Regex L2U = null, LU = null, LLU = null, ctxU = null, lUU = null;
            string last_left_context_1 = "";
            bool l_continue = true;

            ls_fragment = ls_fragment.Trim(' ', '\n', '\r');
            left_context_1 = left_context_1.Trim(' ', '\n', '\r');
            // Drops leading words until at most three remain: 'w x y z' becomes 'x y z'.
            while (wordCount(left_context_1) > 3)
            {
                left_context_1 = left_context_1.Substring(left_context_1.IndexOf(" ")).Trim();
            }

            // When the context ends with the fragment, prefix is what comes before it; if the
            // sentence ends with that prefix, the last sentence word before it becomes
            // last_left_context_1 through processDoubles. Example: context 'big dog', fragment
            // 'dog' and sentence 'a very big ' give prefix 'big ' and previous word 'very'.
            string prefix = "";
            if (left_context_1.EndsWith(ls_fragment))
                prefix = left_context_1.Remove(left_context_1.Length - ls_fragment.Length);
            bool prefix_in_sentence = prefix.Length > 0 && sentence.EndsWith(prefix);
            if (prefix_in_sentence && sentence.Length > 0 && sentence.Length > prefix.Length)
            {
                string before_prefix = sentence.Remove(sentence.Length - prefix.Length);
                processDoubles(ref last_left_context_1, before_prefix);
            }
            // Otherwise the same lookup is tried with the fragment itself at the end of the
            // sentence.
            bool fragment_in_sentence = false;
            if (ls_fragment.Length > 0 && !prefix_in_sentence)
                fragment_in_sentence = sentence.EndsWith(ls_fragment);
            if (fragment_in_sentence && sentence.Length > 0 && sentence.Length > ls_fragment.Length)
            {
                string before_fragment = sentence.Remove(sentence.Length - ls_fragment.Length);
                processDoubles(ref last_left_context_1, before_fragment);
            }

            try
            {
                // With two or more spaces the first word is dropped, so a three-word context keeps
                // its last two words.
                if (left_context_1.IndexOf(" ") != left_context_1.LastIndexOf(" "))
                {
                    left_context_1 = left_context_1.Substring(left_context_1.IndexOf(" ") + 1);
                }
                bool second_check = false;
                // Runs the body exactly once: l_continue is set false after the first pass.
                for (; l_continue; l_continue = false)
                {
                    string[] l_str_array = left_context_1.Split(null);
                    string str, str2;
                    // Both start with a capital and differ, so the context is matched as a
                    // two-word name. l_str_array[1] needs at least two words here; with one word,
                    // the index throws and the catch ends the call.
                    if (left_context_1 != ls_fragment && left_context_1.Length > 0 && ls_fragment.Length > 0
                       && char.IsUpper(left_context_1[0]) && char.IsUpper(ls_fragment[0]))
                    {
                        // Between the two words, L2U allows a space, a period, or an initial such
                        // as ' A. ': context 'New York' matches 'New York City' and 'New A. York'.
                        L2U = new System.Text.RegularExpressions.Regex(l_str_array[0] + @"( [A-Z]\. |\. |\. [A-Z]\. | )" + l_str_array[1] + ".*");
                        // When the second word's second letter is a capital, as in 'AB', a period
                        // and a space are required after its first letter: 'Los AB' then needs
                        // 'Los A. B'.
                        if (l_str_array[1].Length > 1 && char.IsUpper(l_str_array[1][1]))
                            L2U = new System.Text.RegularExpressions.Regex(l_str_array[0] + @"( [A-Z]\. |\. |\. [A-Z]\. | )" + l_str_array[1][0] + @"(\. )" + l_str_array[1].Substring(1) + ".*");

                        // LU matches candidates that begin with the escaped fragment, unless the
                        // L2U pattern text already starts with the fragment.
                        if (L2U.ToString().StartsWith(ls_fragment))
                            LU = new System.Text.RegularExpressions.Regex("zzzzzzzzzzzzz");
                        else
                            LU = new System.Text.RegularExpressions.Regex("^" + this.regexEscape(ls_fragment) + ".*");

                        if (last_left_context_1 != "")
                        {
                            // With a previous word known, LLU matches candidates starting with
                            // that word, a space and the context: previous 'very' with context
                            // 'big dog' gives '^very big dog.*'.
                            LLU = new System.Text.RegularExpressions.Regex("^" + regexEscape(last_left_context_1.Trim()) + " " + regexEscape(left_context_1) + ".*");
                        }
                        else
                        {
                            LLU = new System.Text.RegularExpressions.Regex("zzzzz");
                        }

                        ctxU = new Regex("www\\." + regexEscape(ls_fragment) + ".*");
                        str = "xxxxxxxxxxxxxxx";
                        // lUU uses the quoted-word pattern only for fragments of five or more
                        // characters that start with a straight or curly apostrophe.
                        if (ls_fragment.Length >= 5)
                        {
                            if (ls_fragment.StartsWith("'") || ls_fragment.StartsWith("‘"))
                            {
                                str = this.regexGarbleInteresting(ls_fragment);
                            }
                        }

                        lUU = new Regex(str);
                    }
                    else
                    {
                        L2U = new System.Text.RegularExpressions.Regex(this.regexEscape(left_context_1) + ".*");

                        if (L2U.ToString().StartsWith(ls_fragment))
                            LU = new System.Text.RegularExpressions.Regex("zzzzzzzzzzzzz");
                        else
                            LU = new System.Text.RegularExpressions.Regex("^" + this.regexEscape(ls_fragment) + ".*");
                        ctxU = new System.Text.RegularExpressions.Regex("www\\." + this.regexEscape(ls_fragment) + ".*");

                        str2 = "xxxxxxxxxxxxxxx";
                        if (ls_fragment.Length >= 5)
                        {
                            if (ls_fragment.StartsWith("'") || ls_fragment.StartsWith("‘"))
                            {
                                str2 = regexGarbleInteresting(ls_fragment);
                            }
                        }
                        lUU = new System.Text.RegularExpressions.Regex(str2);
                        if (last_left_context_1 != "")
                        {
                            // When the context holds the previous word but not at its start, the
                            // fragment takes the context's place after the previous word.
                            if (left_context_1.Contains(last_left_context_1) && left_context_1.IndexOf(last_left_context_1) != 0)
                                LLU = new System.Text.RegularExpressions.Regex("^" + this.regexEscape(last_left_context_1.Trim()) + " " + this.regexEscape(ls_fragment) + ".*");
                            else
                                LLU = new System.Text.RegularExpressions.Regex("^" + this.regexEscape(last_left_context_1.Trim()) + " " + this.regexEscape(left_context_1) + ".*");
                        }
                        else
                        {
                            LLU = new System.Text.RegularExpressions.Regex("zzzzzzzzzzzzzzz");
                        }
                    }

                    // Stays 1 until a candidate is kept, so the article rule below skips every
                    // 'en', 'ae' or 'es' candidate that comes before the first kept one.
                    int li_counter = 1;
                    foreach (AutoCompleteResult f in s_results)
                    {
                        Match lastw_wo_posMatches = lUU.Match(f.toText);

                        string ls_last_ToText;
                        if (LU.IsMatch(f.ToText) || L2U.IsMatch(f.ToText) || LLU.IsMatch(f.ToText) || ctxU.IsMatch(f.ToText) || lastw_wo_posMatches.Success)
                        {
                            s_filteredresults.Remove(f.ToText);

                            if (l_str_array.Length > 1)
                            {
                                // After 'a' or 'an' as the first context word, such candidates are
                                // skipped, and since they were just removed above they stay out of
                                // the filtered set.
                                if (l_str_array[0] == "a" || l_str_array[0] == "an")
                                {
                                    if (li_counter == 1 && needsEnes(f.toText))
                                    {
                                        continue;
                                    }
                                }
                            }
                            // Occurs becomes the index reached by searching the fragment's
                            // characters one by one from the quoted match, each search starting at
                            // the previous match; a repeated letter moves the start one further.
                            // Example: characters found at indexes 0, 1 and 2 give Occurs 2, and a
                            // character not found sets it to the text length.
                            if (lastw_wo_posMatches.Success)
                            {
                                ls_last_ToText = f.toText.Substring(lastw_wo_posMatches.Index);
                                if (ls_last_ToText.StartsWith("'") || ls_last_ToText.StartsWith("‘"))
                                {
                                    second_check = true;

                                    int startat = 0;
                                    foreach (char ch in ls_fragment)
                                    {
                                        string single = ch.ToString();

                                        Regex char_regex = new Regex(this.regexEscape(single));

                                        Match m_pattern = char_regex.Match(ls_last_ToText, startat);

                                        if (m_pattern.Success)
                                        {
                                            startat = m_pattern.Index;
                                            if (startat > 0)
                                            {
                                                if (ls_last_ToText[startat - 1].ToString() == single
                                                    && ls_last_ToText.Length > startat)
                                                {
                                                    startat++;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            startat = ls_last_ToText.Length;

                                        }

                                    }

                                    f.Occurs = startat;
                                }

                            }
                            s_filteredresults.Add(f);
                            li_counter++;

                        }
                        else
                        {
                            s_filteredresults.Remove(f.ToText);

                        }


                    }

                }
                if (second_check)
                {
                    s_filteredresults.Order();
                }
                else
                {
                    s_filteredresults.RemovePossessives();
                    s_filteredresults.ReOrder();
                }
                if (s_filteredresults.Count == 0)
                {
                    s_results.Clear();
                    s_recenocomplete.Clear();
                }
                if (!s_new_entrant && s_filteredresults.Count > 0) s_auto_complete_count++;
                if (s_filteredresults.Count > 0) s_new_entrant = true;
                OnAutoCompleteShow(false, s_filteredresults.Count == 0);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Sets pointer to the last whitespace-separated word of str_chunk, or to "" when the chunk
        /// is blank: 'a very ' gives 'very'.
        /// </summary>
        private static void processDoubles(ref string pointer, string str_chunk)
        {
            if (str_chunk.Trim().Length > 0)
            {
                string[] pre_array = str_chunk.Trim().Split(null);
                if (pre_array.Length > 1)
                {
                    pointer = pre_array[pre_array.Length - 1];
                }
                else
                {
                    pointer = str_chunk.Trim();
                }
            }
            else
            {
                pointer = "";
            }
        }
        /// <summary>
        /// Counts spaces and semicolons after specialCaseParse has marked case changes: 'abCd ef'
        /// becomes 'ab;Cd ef' and counts 2.
        /// </summary>
        private int countChars(string convert)
        {
            int count = 0;
            convert = specialCaseParse(convert);
            foreach (char x in convert)
            {
                if (x == ' ' || x == ';') count++;

            }
            return count;
        }
        /// <summary>
        /// Inserts ';' before a capital letter at index 2 or later that follows a lowercase letter
        /// or a digit: 'abCd' becomes 'ab;Cd' and 'a1B' becomes 'a1;B'. A capital after a space, a
        /// capital or punctuation gets nothing, and the two flags never hold at once, so at most
        /// one ';' goes before each letter.
        /// </summary>
        private string specialCaseParse(string inc)
        {
            string s2 = "";
            bool ucheck = false;
            bool nucheck = false;
            int counter2 = 0;
            foreach (char x in inc)
            {
                if (nucheck && char.IsUpper(x) && counter2 >= 2)
                    s2 = s2 + ";";
                if (ucheck && char.IsUpper(x) && counter2 >= 2)
                    s2 = s2 + ";";
                s2 = s2 + x;
                if (char.IsLower(x))
                {
                    nucheck = true;
                }
                else nucheck = false;

                if (char.IsDigit(x))
                {
                    ucheck = true;
                }
                else ucheck = false;
                counter2++;
            }
            return s2;
        }

        /// <summary>
        /// Drops the cache and cycle history only when the filtered set is empty.
        /// </summary>
        private void emptyFilteredDataSet()
        {
            if (s_filteredresults.Count == 0)
            {
                s_results.Clear();
                s_recenocomplete.Clear();
            }
        }
        public void clearFiltered()
        {
            s_filteredresults.Clear();
        }
        /// <summary>
        /// Empties the cache and cycle history but leaves the filtered set that Results exposes.
        /// </summary>
        public void clearAll()
        {
            s_results.Clear();
            s_recenocomplete.Clear();
        }
        public void updateDataBase()
        {
            s_Webservice.ProcessManualKeys();
        }
        public void commitDataBase()
        {
            s_Webservice.CommitKeys();
        }
        /// <summary>
        /// Handles one keystroke. It filters the cached candidates against new_frag with last_word
        /// + new_frag as the context, records the top candidate, then decides whether to ask the
        /// web service: only when the filter kept nothing, or its match is discarded because
        /// suggestions cycle or a four-character fragment meets a multi-word top candidate, and a
        /// fragment check passes. It returns new_frag unchanged; new suggestions arrive later
        /// through AutoCompleteShow.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public string straightprocess(string new_frag, string last_word, string last_last_word, string 	sentence)
        {
            int prefix_frag_beginning = -1;
            string fragment = new_frag;
            int approxbytes = 0;
            if (last_word.Trim().Contains(" "))
            {
                last_last_word = last_word.Substring(0, last_word.IndexOf(" "));
            }
            // Serves as the context for the immediate filter and the later request; the reply
            // handler reads it for each AutoCompleteStr and for the fragment it filters with.
            s_last_word = last_word + new_frag;
            this.webServiceStream_WordCompletionDone_2(fragment, s_last_word, sentence, s_filter, prefix_frag_beginning, 5, new_frag.Length + 1, approxbytes);
            string plain_fragment = "";
            last_word = last_word.Trim();
            s_last_word = s_last_word.Trim();
            sentence = sentence.Trim();
            // When the context has two words and the sentence ends with its first word,
            // plain_fragment is the sentence word before the last one: sentence 'go to the' with
            // context 'the x' gives 'to'.
            if (s_last_word.Contains(" ") && sentence.EndsWith(s_last_word.Split(null)[0]) && sentence.Contains(" "))
                plain_fragment = sentence.Split(null)[sentence.Split(null).Length - 2]; // gets us the word previous to last word
            // True when the immediate filter kept anything; a true value suppresses the web
            // request unless reset below.
            bool combostate = (s_filteredresults.Count > 0);
            bool plain_fragment_count_3_or_more = false;
            bool plain_fragment_count_m_s = false;
            bool plain_fragment_single_check = false;

            
            // Records the top candidate so that suggestionsCycling can spot a repeating cycle.
            if (combostate) s_recenocomplete.Add(s_filteredresults.GetResult(0).ToText);

            // With a multi-word context, a one- or two-character fragment can still trigger a
            // request, depending on whether last_word is a shortcut value: a non-value with
            // fragment 'x' sets the flag, and a value with a two-character fragment sets it too.
            if (s_last_word.Contains(" "))
            {
                if (plain_fragment != "" && s_shortcutmap.ShortcutValues.IndexOf(plain_fragment) == -1
                    && s_shortcutmap.ShortcutValues.IndexOf(last_word) != -1
                    && new_frag.Length == 1)
                    plain_fragment_single_check = true;
                if (s_shortcutmap.ShortcutValues.IndexOf(last_word) == -1 && new_frag.Length == 1) plain_fragment_single_check = true;
                if (s_shortcutmap.ShortcutValues.IndexOf(last_word) == -1 && new_frag.Length == 2 && Char.IsUpper(s_last_word[0])) plain_fragment_single_check = true;  //LTR vs. LTRS
                if (s_shortcutmap.ShortcutValues.IndexOf(last_word) >= 0 && new_frag.Length == 2) plain_fragment_single_check = true;  // mf vs. mfoc
                if (!plain_fragment_single_check && last_word.Contains(" ") && new_frag.Length == 1) plain_fragment_single_check = true;

            }

            // Fragments of three or more characters, ones ending with '-', and hyphenated ones
            // with at least two characters after the hyphen when nothing matched also qualify.
            if (new_frag.Length >= 3) plain_fragment_count_3_or_more = true;  // 3 letter check
            if (new_frag.EndsWith("-")) plain_fragment_count_3_or_more = true;
            if (new_frag.Contains("-") && !new_frag.EndsWith("-") && new_frag.Length > new_frag.IndexOf("-") + 2 && !combostate) plain_fragment_count_3_or_more = true;

            // A repeating top candidate is treated as no match and forces a request.
            if (suggestionsCycling())
            {                                                               
                plain_fragment_count_3_or_more = true;
                combostate = false;
            }
            // A four-character fragment whose top candidate contains a space also discards the
            // match and forces a request.
            if (combostate && (s_filteredresults.GetResult(0).ToText.Contains(" ")) && new_frag.Length == 4) // combo + space inside results
            {
                plain_fragment_count_3_or_more = true;
                combostate = false;
            }
            if (plain_fragment_count_3_or_more)
            {
                plain_fragment_count_m_s = true;
            }
            else if (plain_fragment_single_check)
            {
                plain_fragment_count_m_s = true;
            }
            // Requests only when nothing usable matched and one of the fragment checks passed.
            if (!combostate)
            {
                if (plain_fragment_count_m_s)
                {
                    s_new_entrant = false;
                    // Resets s_new_entrant so the next non-empty pass counts, then shortens the
                    // context: two spaces drop the first word and three drop the first two, so 'a
                    // b c' becomes 'b c' and 'a b c d' becomes 'c d'.
                    int val = PhraseCount(s_last_word.Trim());  

                    if (val == 3)
                    {
                        s_last_word = s_last_word.Substring(s_last_word.IndexOf(" ") + 1);
                        s_last_word = s_last_word.Substring(s_last_word.IndexOf(" ") + 1);
                    }
                    if (val == 2)
                    {
                        s_last_word = s_last_word.Substring(s_last_word.IndexOf(" ") + 1);
                    }

                    this.startwebservices(new_frag, s_last_word, sentence);
                }
            }
            return fragment;
        }
        /// <summary>
        /// True when the top candidate recorded two calls ago equals the latest one, as in 'x',
        /// 'y', 'x'; fewer than three entries give false.
        /// </summary>
        private bool suggestionsCycling()
        {

            if (s_recenocomplete.Count >= 3)
            {

                if (s_recenocomplete[s_recenocomplete.Count - 3] == s_recenocomplete[s_recenocomplete.Count - 1])
                    return true;
                else
                    return false;
            }
            else return false;
        }
        /// <summary>
        /// Resets the manager. Nulling the request handle lets a new request start and makes the
        /// reply handler ignore the completion event while no new request is outstanding; the cache
        /// and filtered set are emptied and AutoCompleteShow is raised with empty false.
        /// </summary>
        public void clear()
        {
            
            s_filter = "";

            s_last_word = "";
            m_webServiceResult = null;
            this.emptyFilteredDataSet();
            this.clearFiltered();
            this.clearAll();
            s_new_entrant = false;

            OnAutoCompleteShow(false, false);
        }
        public bool ReturnPseudo
        {
            get
            {
                if (s_return_pseudo == 'Y') return true; 
                else return false;
            }
        }
        /// <summary>
        /// Raised with a null sender and an AutoCompleteEventArg holding tooMany and empty; with no
        /// subscribers nothing happens.
        /// </summary>
        private void OnAutoCompleteShow(bool tooMany, bool empty)
        {
            if (AutoCompleteShow != null)
            {
                AutoCompleteShow(null, new AutoCompleteEventArg(tooMany, empty));
            }
        }
        /// <summary>
        /// Runs when the proxy signals a finished request. It ends the request, splits the reply
        /// into lines, turns each 'text|count' line into a candidate in s_results, then filters
        /// against the last word of s_last_word. Any failure, including a count that is not a
        /// number, shows a connection error box and destroys the service manager.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private void webServiceStream_WordCompletionDone(object o, EventArgs e)
		{
			// No handle means clear() ran or this reply was already handled, so the event is
			// ignored.
			if (m_webServiceResult == null) return;

            try
            {
                string sreturn = s_Webservice.endautocomplete(m_webServiceResult);
                bool li_result = true;
                restcount++;
                // Nulled right after ending, so a new request can start and a repeated event is
                // ignored.
                m_webServiceResult = null;
                if (li_result)
                {
                    // Collapses each pair of newlines once: three in a row become two, leaving one
                    // empty line, which fails the two-field test below.
                    sreturn = sreturn.Replace("\n\n", "\n");
                    string[] info;
                    string tword;
                    info = sreturn.Split('\n');
                    int counter1 = 0;
                    char[] splitfromlet = { '|' };
                    bool atflag = false;
                    int atoccurs = 0;

                    foreach (string word in info)
                    {
                        tword = word.Trim();
                        var fields = tword.Split(splitfromlet);

                        // Only lines with exactly one '|' are used; 'pack|12' gives text 'pack'
                        // and count 12.
                        if (fields.Length == 2)
                        {
                            if (!atflag)
                            {
                                // The first valid count is copied to Occurs of every candidate
                                // already in s_results, before the new ones are added.
                                atoccurs = Convert.ToInt32(fields[1]);
                                foreach (AutoCompleteResult result in s_results)
                                    result.Occurs = atoccurs;

                                atflag = true;
                            }
                            AutoCompleteResult candidate;
                            // AutoCompleteStr is the whole context when the line starts with it;
                            // otherwise it is the second word of a multi-word context, or the
                            // single-word context as it is. Example: context 'big do' with line
                            // 'dog|3' gives 'do'.
                            if (tword.StartsWith(s_last_word))
                            {
                                candidate = new AutoCompleteResult(counter1, "Noun", fields[0], fields[0], "", 1, 1, s_last_word, Convert.ToInt32(fields[1]), 10);
                            }
                            else
                                if (s_last_word.Contains(" "))
                                {
                                    candidate = new AutoCompleteResult(counter1, "Noun", fields[0], fields[0], "", 1, 1, s_last_word.Split(null)[1], Convert.ToInt32(fields[1]), 10);
                                }
                                else
                                {
                                    candidate = new AutoCompleteResult(counter1, "Noun", fields[0], fields[0], "", 1, 1, s_last_word, Convert.ToInt32(fields[1]), 10);
                                }
                            s_results.Add(candidate);
                            counter1++;

                        }
                    }
                    // Filters the new candidates against the latest typed fragment, which raises
                    // AutoCompleteShow.
                    string fragment = s_last_word.Substring(s_last_word.LastIndexOf(' ') + 1);
                    this.webServiceStream_WordCompletionDone_2(fragment, s_last_word, "", s_filter, -1, 5, fragment.Length + 1, 0);


                }
            }
                catch (Exception ex)
            {
                string mydata = "Check License Key & Web Service URL & Re-login into application. \r\n" + ex.Message;
                string objError = "Server Connection Failure";
                Trace.WriteLine("**** " + mydata);
                Trace.WriteLine("DETAILS: " + ex.ToString());
                MessageBox.Show(mydata, objError, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                CoreClassFactory.DestroyServiceManager();
            }
		}

	}
}
