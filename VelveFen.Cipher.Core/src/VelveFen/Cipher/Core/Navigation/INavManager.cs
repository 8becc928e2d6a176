using System;
using System.Threading;

namespace VelveFen.Cipher.Core.Navigation
{
    /// <summary>Defines a service which manages the navigate-able scratchpad and notepad views</summary>
    public interface INavManager : IDisposable
    {
        /// <summary>
        /// Enabled and SelectorEnabled are independent flags, while IsActive is read-only and
        /// reflects the current context.
        /// </summary>
        Boolean Enabled { get; set; } // true if scratchpad and notepad navigation should be enabled
        Boolean SelectorEnabled { get; set; } // true if equation selector should be enabled
        Boolean IsActive { get; } // true if the context is over a navigatable form

        event EventHandler BeginNavigation;
        event EventHandler NavigationComplete;
        /// <summary>
        /// Navigation failures are reported through this event with a ThreadExceptionEventHandler
        /// rather than thrown to the caller.
        /// </summary>
        event ThreadExceptionEventHandler NavigationException;
        event EventHandler ExitRequested;
    }
}
