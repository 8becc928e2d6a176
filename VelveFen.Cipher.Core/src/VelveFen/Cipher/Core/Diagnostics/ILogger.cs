using System;

namespace VelveFen.Cipher.Core.Diagnostics
{
    /// <summary>Defines a logger which can be substituted</summary>
    public interface ILogger : IDisposable
    {
        /// <summary>
        /// Takes a file name, and the logger is IDisposable, so the owner must dispose it once
        /// logging ends.
        /// </summary>
        void Install(String file);
    }
}
