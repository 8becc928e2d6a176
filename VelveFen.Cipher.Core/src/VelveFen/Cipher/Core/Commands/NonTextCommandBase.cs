namespace VelveFen.Cipher.Core.Commands
{
    /// <summary>
    /// Represents Non Text Commands.
    /// </summary>
    public abstract class NonTextCommandBase : CommandBase, ICommand, System.IDisposable
    {
        /// <summary>
        /// Abstract Execute Method.
        /// </summary>
        /// <returns>True to Exit, False otherwise.</returns>
        public abstract bool Execute();
        /// <summary>
        /// Starts false; CommandMap's CreateCommand decides whether it becomes true.
        /// </summary>
        bool isAllowed = false;
		
        /// <summary>
        /// This is an NonTextCommand
        /// </summary>
        public NonTextCommandBase()
        {}

        /// <summary>
        /// Property returns false, as this is an NonTextCommand.
        /// </summary>
        public bool IsTextCommand
        {
            // Always false; callers use this to pick the parameterless Execute over the string
            // overload.
            get { return false; }
        }

        /// <summary>
		/// Whether user can use this command (requires license and translation subscription)
		/// </summary>
        public bool IsAllowed
        {
            get { return this.isAllowed; }
            set { this.isAllowed = value; }
        }
		
		/// <value>
		/// The default is false, so keystrokes are sent to the application and the inputText is empty.
		/// When a command sets IsExit to true, then keystrokes are ignored and inputText is set to the text 
		/// that is selected by the user.  The usage is for commands that request user input via their own user
		/// interface (like a pop-up).
		/// </value>
		public virtual bool IsExit
        {
            get { return false; }
        }

        /// <summary>
        /// Not implemented.
        /// </summary>
        /// <param name="inputText"></param>
        /// <returns></returns>
        public string Execute(string inputText)
        {
            string excepMsg = "This class does not implement this method.";
            // Non-text commands support only the parameterless Execute, so this overload always
            // throws.
            throw new System.NotImplementedException(excepMsg);
        }

		/// <summary>
		/// Does nothing here; commands that hold resources override it.
		/// </summary>
		public virtual void Dispose()
		{}
    }
}
