using System;
using System.Collections;
using System.Diagnostics;
using System.Windows.Forms;
using VelveFen.Cipher.Core;
using VelveFen.Cipher.Core.Commands;
using VelveFen.Cipher.Core.Services;

namespace VelveFen.Cipher.Commands
{
	/// <summary>
	/// An <see cref="ICommand"/> that records the selected text as banned entries 
	/// in the local new entries file.
	/// </summary>
	public class BanPhraseCommand : TextCommandBase
	{
		/// <summary>
		/// Creates a new instance of <see cref="BanPhraseCommand"/>.
		/// </summary>
        public BanPhraseCommand()
		{
            // Logged once per construction through System.Diagnostics.Trace.
            Trace.WriteLine("Within the Ban Phrase Command Command");
            
            
		}

		/// <summary>
		/// Appends banned entries for the specified selected text to the local new entries file.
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

                // Any inner space selects the two word form; otherwise three prefix keys are built
                // from a single word of five or more letters.
                if (text_copy.Contains(" "))
                {
                    selectedtextarray = text_copy.Split(new char[0], StringSplitOptions.RemoveEmptyEntries);
                    // Example: "la est" gives "la e!la est!-2" and "la es!la est!-2". The -2 is
                    // the value this command writes for banned entries. A second word needs two
                    // letters for its keys.
                    if (selectedtextarray[1].Length >= 2)
                    {
                        localAddition.Add(selectedtextarray[0] + " " + selectedtextarray[1].Substring(0, 1) + "!" + text_copy + "!" + "-2");
                        localAddition.Add(selectedtextarray[0] + " " + selectedtextarray[1].Substring(0, 2) + "!" + text_copy + "!" + "-2");
                    }
                }
                else if (text_copy.Length >= 5)
                {
                    // Example: "verity" gives keys "ver", "veri" and "verit".
                    localAddition.Add(text_copy.Substring(0, 3) + "!" + text_copy + "!" + "-2");
                    localAddition.Add(text_copy.Substring(0, 4) + "!" + text_copy + "!" + "-2");
                    localAddition.Add(text_copy.Substring(0, 5) + "!" + text_copy + "!" + "-2");

                }
                System.IO.StreamWriter outfile;
                // The path is based on the application base directory, not on the command map.
                string directory = System.AppDomain.CurrentDomain.BaseDirectory + "data\\";
                using (outfile = new System.IO.StreamWriter(directory + "new_entries.csv", true))
                {
                    foreach (String lA in localAddition)
                    {
                        // The "r!" prefix marks each line as a banned entry.
                        outfile.WriteLine("r!" + lA);

                    }
                    outfile.Close();
                }

            }
            catch (Exception e)
            {
                // Any failure, such as a file that cannot be written, ends here and is shown to
                // the user.
                MessageBox.Show("Your Ban Text Request Failed. Reason : " + e.Message);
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
