using System;

namespace VelveFen.Cipher.Core.Controls
{
    /// <summary>Represents a method to be called when a command has been recieved</summary>
    public delegate void CommandRecievedHandler(Object sender, CommandReceivedEventArgs args);

    /// <summary>Defines a header for a WM_COPYDATA message</summary>
    public struct NotificationHeader
    {
        /// <summary>The Window handle of the window which sent the notification</summary>
        public IntPtr FromWindowHandle;
        /// <summary>The Window ID of the window which sent the notification</summary>
        public Int32 FromWindowId;
        /// <summary>The Code number to specify which notification is sent</summary>
        public Int32 Code;
    }

    /// <summary>Represents a method to be called when a Notification has been received</summary>
    public delegate void NotificationReceivedHandler(Object sender, NotificationReceivedEventArgs args);


}
