/*
 * Turns LaTeX equation text into short lookup keys, and pulls label names out of equation text.
 * Construction reads a comma-separated table from latextx.txt in the working directory into a key
 * list and a parallel replacement list. DeriveLookupKey then runs three passes in order:
 * wrap-command rearrangement, table-driven replacement, then token stripping. If a pass throws, it
 * falls back to the unmodified input. ExtractFilter does not use the table.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace VelveFen.Equations
{
    public class EquationBuilder
    {
        /// <summary>
        /// Keys from the first field of each table line, kept in step by position with the
        /// replacements added to the static list.
        /// </summary>
        ArrayList latexKeys = new ArrayList();
        /// <summary>
        /// This list is static and gets one entry per file line for every instance constructed,
        /// while latexKeys belongs to the instance.
        /// </summary>
        static ArrayList latextx = new ArrayList();
       

        public EquationBuilder()
        {
            // File.OpenRead throws if latextx.txt is missing from the current directory, so
            // construction fails in that case.
            LoadLatexTx();
        }

        void LoadLatexTx()
        {
            string tablePath = Path.Combine(Environment.CurrentDirectory, "latextx.txt");

            using (StreamReader strDataIn = new StreamReader(File.OpenRead(tablePath)))
            {
            while (strDataIn.EndOfStream == false) {

            string strLine = strDataIn.ReadLine();

            string[] contents = strLine.Split(',');

            // Only the first two comma-separated fields are used; a line with no comma gets an
            // empty replacement.
            latexKeys.Add(contents[0]);

            if (contents.Length > 1)
	            latextx.Add((contents[1]).TrimEnd('\t'));
	        else
	            latextx.Add("");
	        }
	
        strDataIn.Close();
            }
 
        }
		
        public string DeriveLookupKey(string i_str)
        {
            string original = i_str;
            try
            {
                // Example with no matching table entries: "\frac{a}{b}" becomes "{a\frac{}{b}"
                // here, then "afracb" after stripping.
                i_str = removeFrac(i_str); //remove useless wraps

                i_str = applyTranslations(i_str);

                i_str = removeUselessTokens(i_str); //useless tokens

            }
            catch (Exception)
            {
                //ignore errors, just lookup orignial
                i_str = original;
            }

            // The 15-character cap applies to the original too when a step threw.
            if (i_str.Length > 15)
                i_str = i_str.Substring(0, 15); //reasonable limit

            return i_str;
		}
		
        private string removeFrac(string str)
        {
            char open = '{';
            char close = '}';
            bool innerBraceOpen = false;

            string[] wrapCommands = new string[] { @"\frac{", @"\times{", @"\prod{", @"\tfrac{", @"\frac {", @"\tfrac {", @"\cfrac {", @"\cfrac{" };
            
            try
            {
                foreach (string cmd in wrapCommands)
                {
                    // Only this first occurrence seeds the loop; later ones are found from the
                    // rewrite point onward.
                    int begin = str.IndexOf(cmd);
                    int end = str.IndexOf(cmd) + cmd.Length;

                    if (begin >= 0)
                    {
                        do
                        {
                            int indexOfMatch = 0;

                            string rest = str.Substring(end);

                            // Scans to the brace closing the first argument. A single flag tracks
                            // one level of inner braces, and it is not reset between commands. If
                            // no closing brace is found, the insert point is the end of the
                            // string.
                            for (int idx = 0; idx < rest.Length; idx++)
                            {
                                char ch = rest[idx];
                                if (ch == open)
                                    innerBraceOpen = true;

                                if (ch == close && innerBraceOpen == false) //wo-arguments
                                    break;

                                if (ch == close)
                                    if (innerBraceOpen == true)
                                        innerBraceOpen = false;

                                indexOfMatch++;
                            }

                            indexOfMatch = end + indexOfMatch;

                            // Inserts the command text before the closing brace, then removes all
                            // of the original command except its final "{", which stays as the
                            // argument's opening brace.
                            str = str.Insert(indexOfMatch, cmd); //insert sequence
                            str = str.Remove(begin, cmd.Length - 1); //remove sequence

                            // The search starts at the pre-removal index in the now shorter
                            // string.
                            begin = str.IndexOf(cmd, indexOfMatch);
                            end = begin + cmd.Length;
                        } while (begin >= 0);
                    }
                }
            }
            catch (Exception)
            {
                //ignore
            }

            return str;
        }

        private string applyTranslations(string str)
        {
            // Replacement pairs by position, so after both lists are reversed the most recently
            // loaded entries line up with these keys.
            List<string> keys = new List<string>(((string[])latexKeys.ToArray(typeof(string))));
            List<string> replacements = new List<string>(((string[])VelveFen.Equations.EquationBuilder.latextx.ToArray(typeof(string))));

            // Reversing applies later table lines first, so they take effect before earlier lines
            // can rewrite the same text. An empty key makes String.Replace throw, and
            // DeriveLookupKey catches that.
            keys.Reverse();
            replacements.Reverse();

            int i = 0;

            foreach (string orig in keys.ToArray())
            {
                str = str.Replace(orig, replacements[i]);
                i++;
            }

            return str;
        }

        private string removeUselessTokens(string str)
        {
            string[] tokens = new string[] { "{", "}", ",", @"\", " ", "." };
            // Commas map to themselves and so stay in the key.
            string[] replacement = new string[] { "", "", ",", "", "", "" };

            return removeUselessTokens_strip(str, tokens, replacement);
        }

        private string removeUselessTokens_strip(string str, string[] tokens, string[] replacement)
        {
            int i = 0;

            foreach (string token in tokens)
            {
                str = str.Replace(token, replacement[i]);
                i++;
            }

            return str;
        }

        public string ExtractFilter(string phrase)
        {
            int indexLabel = phrase.IndexOf(@"\label");
            if (indexLabel == -1)
                return "";
            // Takes the first "{" after \label and the first "}" after that brace.
            indexLabel = phrase.IndexOf("{", indexLabel);
            
            int indexCloseLabel = indexLabel == -1 ? -1 : phrase.IndexOf("}", indexLabel);

            if (indexLabel == -1 || indexCloseLabel == -1)
                return "";

            // The substring keeps the opening brace and excludes the closing one. For example, "x
            // \label{eq 1} y" gives "{eq 1", which splits into "", "eq" and "1", and the method
            // returns "eq".
            string chunk = phrase.Substring(indexLabel, indexCloseLabel - indexLabel);

            string[] splinters = chunk.Split('{', ' ', '}');

            foreach (string splinter in splinters)
            {
                if (splinter.Trim().Length > 0)
                    return splinter;
            }

            return "";
        }

    }
}
