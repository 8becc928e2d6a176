namespace VelveFen.Cipher.Core.Commands
{
    /// <summary>
    /// Base class of all commands.
    /// </summary>
    public class CommandBase
    {
        /// <summary>
        /// Protected so that only derived command classes can create an instance.
        /// </summary>
        protected CommandBase() {}

        public void RequireLogin(bool isLoggedIn)
        {
            if (!isLoggedIn)
            {
                throw new LoginException("You must log in to VelveFen before using this command.");
            }
        }
    }
}
