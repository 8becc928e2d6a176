using System;
using System.Runtime.InteropServices;

namespace VelveFen.Cipher.Core.Diagnostics
{
    /// <summary>Allows messages to be displayed to the user.</summary>
    /// <remarks>A default implementation is the MessageBox class, however some computers may run headless,
    /// this provides a method with which this interface can be redefined</remarks>
    [ComVisible(false)]
    public interface IMessageService
    {
        /// <summary>
        /// Warnings and plain messages are separate calls so that a headless implementation can
        /// treat them differently.
        /// </summary>
        void ShowWarning(String message);

        void ShowMessage(String message);
    }
}
