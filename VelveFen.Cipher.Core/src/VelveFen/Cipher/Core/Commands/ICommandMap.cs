using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using VelveFen.Cipher.Core.Win32;

namespace VelveFen.Cipher.Core.Commands
{
    /// <summary>Represents the set of commands used by Cipher.</summary>
    /// <remarks>This component provides an enumerable list of Command objects and methods to generate and access them.
    /// It contains an embedded "default list" which can be accessed from the ICommand classes and overridden when desired.</remarks>
    public interface ICommandMap: IEnumerable
    {
        /// <summary>Returns the number of mapped commands in the map</summary>
        Int32 Count { get; }
        /// <summary>Gets a value indicating whether a command has been mapped.</summary>
        Boolean IsCommandMapped { get; }
        /// <summary>Represents the window under translation focus for commands that require that knowledge</summary>
        WindowManager WinManager { get; set; }
        /// <summary>True if the Shift key has been pressed</summary>
        bool Shift { get; }
        /// <summary>True if the Alt key has been pressed</summary>
        bool Alt { get; }
        /// <summary>True if the Ctrl key has been pressed</summary>
        bool Ctrl { get; }
        /// <summary>True if this is a writer version of the tool</summary>
        bool WriterVersion { get; set; }
        /// <summary>True if this is a translator version of the tool</summary>
        bool TranslatorVersion { get; set; }
        /// <summary>Contains the last key value loaded into the controller</summary>
        Keys Key { get; }

        // various variable informations
        string LicenseKey { get; set; }
        /// <summary>
        /// The licence fields are plain settable strings, and the interface attaches no format or
        /// validation to them.
        /// </summary>
        string BuyDate { get; set; }
        string ShortcutDir { get; set; }
        /// <summary>
        /// Shortcuts are exposed as a dictionary and also as separate key and value lists, each
        /// with its own setter, so nothing here ties the three together.
        /// </summary>
        Dictionary<String, String> Shortcuts { get; set; }
        List<String> ShortcutKeys { get; set; }
        List<String> ShortcutValues { get; set; } // a list to contain shortcut values for iterating (as opposed to a closure)
        string Email { get; set; } // holds the software user's email
        string ExtraChar { get; set; } // holds the extra character used in software license return
        /// <summary>
        /// MachineKey is read-only, unlike LicenseKey, so callers can read it but never assign it
        /// through this interface.
        /// </summary>
        string MachineKey { get; }
        string Common { get; set; }
        string Filter { get; set; }
        string[] PrefixList { get; set; }
        string[] ApplicationList { get; set; }
        string[] AppDelayList { get; set; }
        /// <summary>
        /// These list properties are string arrays that callers may replace wholesale; a null or
        /// empty array is not ruled out by the contract.
        /// </summary>
        string[] ExportMethodList { get; set; }
        /// <summary>Gets the selector strings from the command map</summary>
        /// <remarks>Selector strings are command strings of items to be placed in the Equation Selector dialog</remarks>
        IndexedCommandSettings[] SelectorList { get; set; }
        /// <summary>
        /// AllList holds plain CommandSettings, while SelectorList uses the indexed variant.
        /// </summary>
        CommandSettings[] AllList { get; set; }
        /// <summary>Returns or sets the list of commands by index</summary>
        CommandSettings this[Int32 index] { get; set; }
        /// <summary>Gets a map entry from a command name</summary>
        CommandSettings this[String name] { get; set; }

        /// <summary>Creates a new command from the constructor string</summary>
        ICommand CreateCommand();
        /// <summary>
        /// This takes an explicit file path, separately from the ShortcutDir property.
        /// </summary>
        void LoadShortcuts(string file);
        /// <summary>Loads a command library from an XML file</summary>
        void LoadCommands(string file);
        /// <summary>Saves a command library to an XML file</summary>
        void SaveCommands(string file);
        /// <summary>
        /// This is a method rather than a property, so callers should not assume it returns the
        /// same value each time.
        /// </summary>
        string BaseDirectory();

        /// <summary>
        /// The only paid-status query on the map; it takes no arguments and returns a plain flag.
        /// </summary>
        bool isSoftwarePaidFor();
    }
}
