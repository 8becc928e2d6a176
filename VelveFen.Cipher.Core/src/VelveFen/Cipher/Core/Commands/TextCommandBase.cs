using System;

namespace VelveFen.Cipher.Core.Commands
{
    /// <summary>
    /// Abstract base class represents all TextCommands.
    /// </summary>
    public abstract class TextCommandBase : CommandBase, ICommand, IDisposable
    {
        /// <summary>
        /// Abstract Execute method, must be implements by subclass.
        /// </summary>
        /// <param name="selectedText">Initial input by user.</param>
        /// <returns>Result.</returns>
        public abstract string Execute(string selectedText);
		/// <summary>
		/// Starts false; CommandMap's CreateCommand decides whether it becomes true, so a command
		/// built any other way stays disallowed until it is set.
		/// </summary>
		bool isAllowed = false;
		
        /// <summary>
        /// Constructor
        /// </summary>
        public TextCommandBase()
        {
        }

        /// <value>
        /// Identifies command as a Text Command.
        /// </value>
        public bool IsTextCommand
        {
            // Always true; callers use this to pick the string overload of Execute over the
            // parameterless one.
            get { return true; }
        }
		
		/// <value>
		/// Whether user can use this command (requires license and translation subscription)
		/// </value>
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
        /// The execute method is not implemented for TextCommands.
        /// </summary>
        /// <returns>NotImplementedException</returns>
        public bool Execute()
        {
            String excepMsg = "This class does not implement this method.";
            // Text commands support only the string overload, so this overload always throws.
            throw new NotImplementedException(excepMsg);
        }

		/// <summary>
		/// Does nothing here; commands that hold resources override it.
		/// </summary>
		public virtual void Dispose()
		{}
		
    }
}
