/*
 * An exception whose message is always empty; the constructor's string is kept in HelpLink.
 */
using System;

namespace VelveFen.Cipher.Commands
{
    public class AccountExpiredException : Exception
    {
        /// <summary>
        /// Callers reading Message get an empty string, so they must read HelpLink to get the text.
        /// </summary>
        public AccountExpiredException(string s) : base("")
        {
            HelpLink = s;
        }

    }
}
