using System.Windows.Forms;

namespace VelveFen.Cipher.Core.Commands
{
    /// <summary>
    /// Illustrates how an extended command is invoked.
    /// </summary>
    public class ExtendedCapsCommand : CapsCommand
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ExtendedCapsCommand() : base()
        {
        }

        /// <summary>
        /// Overridden method to illustrate an extended operation.
        /// </summary>
        /// <param name="inputText">The text that will be capitalized.</param>
        /// <returns>The inputText capitalized.</returns>
        public override string Execute(string inputText)
        {
            // MessageBox.Show blocks until OK is clicked, and only then is the text capitalized by
            // CapsCommand. The result is therefore the same as CapsCommand, including an empty
            // string for null input.
            string message = "This dialog will simulate an extended operation\n" +
                             "Feel free to select other windows, when you click OK, the original\n" +
                             "window will be located and its text updated (set to all caps).\n" +
                             "The only restriction is that you should not close or change the focus\n" +
                             "in the original window.";

            // Put up a dialog to simulate an extended operation
            // that does not end as soon as it is launched
            MessageBox.Show( message,
                             "VelveFen Software",
                             MessageBoxButtons.OK,
                             MessageBoxIcon.Asterisk);

            // Fake processing completed, do the work.
            return base.Execute(inputText);
        }

    } // class ExtendedCapsCommand
} // namespace VelveFen.Cipher.Core.Commands
