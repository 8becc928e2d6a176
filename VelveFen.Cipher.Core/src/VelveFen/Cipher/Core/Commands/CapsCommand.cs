namespace VelveFen.Cipher.Core.Commands
{
    /// <summary>
    /// Converts to uppercase.
    /// </summary>
    public class CapsCommand : TextCommandBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public CapsCommand()
        {
        }

        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <param name="inputText">String to be capitalized.</param>
        /// <returns>Capitalized string.</returns>
        public override string Execute(string inputText)
        {
            // Null and empty input both give an empty string, never null. ToUpper uses the current
            // culture, so the result can differ by locale.
            return (inputText == null || inputText.Length == 0)
                   ? string.Empty
                   : inputText.ToUpper();
        }
    }
}
