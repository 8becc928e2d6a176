using System;
using System.Windows.Forms;

namespace VelveFen.Cipher.Core.Navigation
{
    /// <summary>Defines a form for use by a Navigation manager</summary>
    public interface INavForm : IDisposable
    {
        /// <summary>Shows the form as a modal dialog</summary>
        DialogResult ShowDialog();
        /// <summary>Gets the command string</summary>
        String Command { get; }
    }
}
