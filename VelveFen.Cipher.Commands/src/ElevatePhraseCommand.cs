using System;
using System.Collections;
using System.Windows.Forms;
using System.Diagnostics;
using VelveFen.Cipher.Core;
using VelveFen.Cipher.Core.Commands;
using VelveFen.Cipher.Core.Services;


namespace VelveFen.Cipher.Commands
{
	/// <summary>
	/// An <see cref="ICommand"/> that records the selected text as elevated entries 
	/// in the local new entries file.
	/// </summary>
	public class ElevatePhraseCommand : TextCommandBase
	{
		/// <summary>
		/// Creates a new instance of <see cref="ElevatePhraseCommand"/>.
		/// </summary>
        public ElevatePhraseCommand()
		{
            // Logged once per construction through System.Diagnostics.Trace.
            Trace.WriteLine("Within the Elevate Phrase Command");
            
            
		}

		/// <summary>
		/// Appends elevated entries for the specified selected text to the local new entries file.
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
                String[] selectedtextarray;
                string text_copy = selectedText.Trim();

                ArrayList localAddition = new ArrayList();

                if (text_copy.Contains(" "))
                {
                    selectedtextarray = text_copy.Split(new char[0], StringSplitOptions.RemoveEmptyEntries);
                    // Two word entries are only built when the second word has more than two
                    // letters.
                    if (selectedtextarray[1].Length > 2)
                    {
                        // Entries written for two word input carry the value 1.
                        localAddition.Add(selectedtextarray[0] + " " + selectedtextarray[1].Substring(0, 1) + "!" + text_copy + "!" + "1");
                        localAddition.Add(selectedtextarray[0] + " " + selectedtextarray[1].Substring(0, 2) + "!" + text_copy + "!" + "1");
                    }
                }
                else if (text_copy.Length > 5)
                {
                    // Single word entries carry -2, the same value the ban command writes.
                    localAddition.Add(text_copy.Substring(0, 3) + "!" + text_copy + "!" + "-2");
                    localAddition.Add(text_copy.Substring(0, 4) + "!" + text_copy + "!" + "-2");
                    localAddition.Add(text_copy.Substring(0, 5) + "!" + text_copy + "!" + "-2");

                }
                System.IO.StreamWriter outfile;
                string directory = System.AppDomain.CurrentDomain.BaseDirectory + "data\\";
                using (outfile = new System.IO.StreamWriter(directory + "new_entries.csv", true))
                {
                    foreach (String lA in localAddition)
                    {
                        // The "e!" prefix marks each line as an elevated entry.
                        outfile.WriteLine("e!" + lA);

                    }
                    // When no entries were built the file is still opened and closed, with nothing
                    // written.
                    outfile.Close();
                }

            }
            catch (Exception e)
            {
                // Failures are shown to the user and not rethrown.
                MessageBox.Show("Your Elevate Text Request Failed. Reason : " + e.Message);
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
        
	}
}
