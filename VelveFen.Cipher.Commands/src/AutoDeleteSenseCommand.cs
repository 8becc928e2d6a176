using System;
using System.Collections.Generic;
using System.Windows.Forms;
using VelveFen.Cipher.Core;
using VelveFen.Cipher.Core.Commands;
using VelveFen.Cipher.Core.Services;

namespace VelveFen.Cipher.Commands
{
    /// <summary>
    /// An <see cref="ICommand"/> that records the selected text as deletion entries 
    /// in the local new entries file.
    /// </summary>
    public class AutoDeleteSenseCommand : TextCommandBase
    {

        /// <summary>
        /// Static fields, so each new instance overwrites the values seen by all instances.
        /// </summary>
        private static string SERVER_ADDRESS;
        private static string LICENSE_KEY;
        private static string EMAIL;
        private ICommandMap _commandMap;

        /// <summary>
        /// Creates a new instance of <see cref="AutoDeleteSenseCommand"/>.
        /// </summary>
        public AutoDeleteSenseCommand()
        {
            // The command map supplies the license key, email and base directory used below.
            _commandMap = CoreClassFactory.CreateCommandMap(Keys.None, false, false, false, IntPtr.Zero);

            SERVER_ADDRESS = "";
            LICENSE_KEY = _commandMap.LicenseKey;
            

            // Only an exactly empty email falls back to the demo user name.
            if (_commandMap.Email == "")
                EMAIL = "DemoUser";
            else
                EMAIL = _commandMap.Email;

        }

        /// <summary>
        /// Appends deletion entries for the specified selected text to the local new entries file.
        /// </summary>
        /// <param name="selectedText">The selected text.</param>
        /// <returns>Always <c>null</c>, or an empty string when nothing is selected.</returns>
        public override string Execute(string selectedText)
        {
            // An empty string means nothing is selected; null means the request was handled.
            if (selectedText == null || selectedText.Length == 0)
            {
                return string.Empty;
            }

            try
            {
                // Always false, so only the local file branch runs.
                bool processServerRequest = false;

                if (!processServerRequest)
                {
                    // The selection is trimmed before the entries are generated.
                    List<string> localAddition = generateLocalDeletion(selectedText.Trim());

                    System.IO.StreamWriter outfile;
                    string directory = _commandMap.BaseDirectory() + "data\\";
                    // Opened in append mode, so earlier entries in new_entries.csv are kept and
                    // the file is created if absent.
                    using (outfile = new System.IO.StreamWriter(directory + "new_entries.csv", true))
                    {
                        foreach (string lA in localAddition)
                        {
                            // The "-!" prefix marks each line as a deletion entry.
                            outfile.WriteLine("-!" + lA);

                        }
                        outfile.Close();
                    }
                }


            }
            catch (Exception e)
            {
                // Failures are shown to the user and not rethrown; the method still returns null.
                MessageBox.Show("Your Delete Text Request Failed. Reason : " + e.Message);
            }

            return null;
        }

        /// <summary>
        /// Does not exit current process.
        /// </summary>
        public override bool IsExit
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Builds "key!text!-1" lines whose keys are prefixes of the selection. Example: "ab cde"
        /// gives "ab c!ab ab cde!-1" and "ab cd!ab ab cde!-1".
        /// </summary>
        private List<string> generateLocalDeletion(string selectedText)
        {
            List<string> localAddition = new List<string>();

            //Split selection based on space
            string[] selectedtextarray = selectedText.Trim().Split(new char[0], StringSplitOptions.RemoveEmptyEntries);

            //Trim The selected text
            selectedText = selectedText.Trim();

            //-1 means this has not been aliased to a shortcut.
            int numt = -1;

            //See if its an alias
            int shortcutIndex = _commandMap.ShortcutValues.IndexOf(selectedtextarray[0]);
            // Replaced by the shortcut key when the first word is a known shortcut value.
            string shortname = "";
            string variable = "";

            if (selectedtextarray.Length > 1)
            {
                // Everything after the first space, i.e. all words but the first.
                variable = selectedText.Substring(selectedText.IndexOf(" ") + 1).TrimStart();
            }
            else
            {
                variable = selectedText;
            }

            //If its a valid shortcut without a period at the end change the shortname.
            if (shortcutIndex >= 0 && (!selectedtextarray[0].EndsWith(".")))
            {
                shortname = _commandMap.ShortcutKeys[shortcutIndex];

            }
            else
            {
                shortname = selectedtextarray[0];
            }

            //If it has more than one word then make the alias part of the variable.

            if (selectedtextarray.Length > 1)
            {
                // Only the part after the first hyphen is kept as the prefix of the text.
                if (shortname.Contains("-"))
                {
                    shortname = shortname.Substring(shortname.IndexOf("-") + 1);
                }
                // For multi-word input the text becomes the shortname followed by the remaining
                // words.
                variable = shortname + " " + variable;
            }


            //Five or more words with at least two letters in the second.
            if (selectedtextarray.Length >= 5 && selectedtextarray[1].Length >= 2)
            {

                // Keys are the shortname plus the first one and then two letters of the second
                // word.
                localAddition.Add(shortname + " " + selectedtextarray[1].Substring(0, 1) + "!" + variable + "!" + numt.ToString());
                localAddition.Add(shortname + " " + selectedtextarray[1].Substring(0, 2) + "!" + variable + "!" + numt.ToString());

            }

            //Four length with at least two letters. e.g la est
            if (selectedtextarray.Length == 4 && selectedtextarray[1].Length >= 2)
            {
                localAddition.Add(shortname + " " + selectedtextarray[1].Substring(0, 1) + "!" + variable + "!" + numt.ToString());
                localAddition.Add(shortname + " " + selectedtextarray[1].Substring(0, 2) + "!" + variable + "!" + numt.ToString());
            }
            //three length with at leasttwo letters la es
            if (selectedtextarray.Length == 3 && selectedtextarray[1].Length >= 2)
            {
                localAddition.Add(shortname + " " + selectedtextarray[1].Substring(0, 1) + "!" + variable + "!" + numt.ToString());
                localAddition.Add(shortname + " " + selectedtextarray[1].Substring(0, 2) + "!" + variable + "!" + numt.ToString());
            }
            //Two length with at least the next word at least two letters. e.g la est
            if (selectedtextarray.Length == 2 && selectedtextarray[1].Length >= 2)
            {
                localAddition.Add(shortname + " " + selectedtextarray[1].Substring(0, 1) + "!" + variable + "!" + numt.ToString());
                localAddition.Add(shortname + " " + selectedtextarray[1].Substring(0, 2) + "!" + variable + "!" + numt.ToString());
            }
            // e.g  term but not of the shortcut verity
            if (selectedtextarray.Length == 1 && shortcutIndex == -1 && shortname.Length >= 5)
            {
                // A single non-shortcut word of five or more letters gets 3, 4 and 5 letter prefix
                // keys; shorter words produce no entries.
                localAddition.Add(shortname.Substring(0, 3) + "!" + variable + "!" + numt.ToString());
                localAddition.Add(shortname.Substring(0, 4) + "!" + variable + "!" + numt.ToString());
                localAddition.Add(shortname.Substring(0, 5) + "!" + variable + "!" + numt.ToString());
            }
            // May be empty, in which case nothing is written to the file.
            return localAddition;
        }


    }
}
