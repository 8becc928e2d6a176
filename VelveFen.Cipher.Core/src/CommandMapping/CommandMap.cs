using System;
using System.IO;
using System.Reflection;
using System.Text;
using VelveFen.Cipher.Core.Commands;
using VelveFen.Cipher.Core.Win32;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.Diagnostics;

namespace CommandMapping {
	/// <summary>
	/// Represents a keystroke and associated command to act upon
	/// the various caret/text selection functions of the operating
	/// system.
	/// </summary>
	internal class CommandMap : ICommandMap, IEnumerable {
		/// <summary>
		/// All the collections and settings below are static, so every CommandMap instance shares
		/// them. Only the key and modifier fields belong to one instance. Example: a load through
		/// one instance changes what every other instance finds.
		/// </summary>
		private static ArrayList commands = ArrayList.Synchronized(new ArrayList());
		/// <summary>
		/// applications, applicationDelays and applicationExportMethods are parallel lists. Entry i
		/// of each belongs to the same application, and SaveCommands reads all three at the same
		/// index.
		/// </summary>
		private static ArrayList applications = ArrayList.Synchronized(new ArrayList());
		private static ArrayList applicationDelays = ArrayList.Synchronized(new ArrayList());
		private static ArrayList applicationExportMethods = ArrayList.Synchronized(new ArrayList());
		/// <summary>
		/// LoadCommands clears this list, so after each load it holds the file's prefixes only.
		/// </summary>
		private static ArrayList prefixes = ArrayList.Synchronized(new ArrayList());
		/// <summary>
		/// LoadCommands clears and fills this list from the file's selector commands.
		/// </summary>
		private static ArrayList selectors = ArrayList.Synchronized(new ArrayList());
		/// <summary>
		/// After LoadCommands this refers to the same list as commands, so changing AllList also
		/// changes the mapped commands.
		/// </summary>
		private static ArrayList all = ArrayList.Synchronized(new ArrayList());
		private WindowManager winManager;
		private Keys key;
		private bool ctrl;
		private bool alt;
		private bool shift;
		private bool writerVersion = false;
		private bool translatorVersion = false;
		private string common = "balam";

        /// <summary>
        /// Names of the configured applications.
        /// </summary>
        public string[] ApplicationList
        {
            // Each getter returns a new array, so changing that array does not change the stored
            // list.
            get { return (string[])applications.ToArray(typeof(string)); }
            set
            {
                applications.Clear();
                // Setting this list alone does not resize the delay and export-method lists, which
                // must keep the same count for SaveCommands.
                for (int i = 0; i < value.Length; i++)
                {
                    applications.Add(value[i]);
                }
            }
        }

        /// <summary>
        /// Delays of the configured applications.
        /// </summary>
        public string[] AppDelayList
        {
            get { return (string[])applicationDelays.ToArray(typeof(string)); }
            set
            {
                applicationDelays.Clear();
                for (int i = 0; i < value.Length; i++)
                {
                    applicationDelays.Add(value[i]);
                }
            }
        }

        /// <summary>
        /// Export methods of the configured applications.
        /// </summary>
        public string[] ExportMethodList
        {
            get { return (string[])applicationExportMethods.ToArray(typeof(string)); }
            set
            {
                applicationExportMethods.Clear();
                for (int i = 0; i < value.Length; i++)
                {
                    applicationExportMethods.Add(value[i]);
                }
            }
        }

        /// <summary>
        /// Configured prefixes.
        /// </summary>
        public string[] PrefixList
        {
            get { return (string[])prefixes.ToArray(typeof(string)); }
            set
            {
                prefixes.Clear();
                for (int i = 0; i < value.Length; i++)
                {
                    prefixes.Add(value[i]);
                }
            }
        }

        /// <summary>
        /// All loaded command settings.
        /// </summary>
        public CommandSettings[] AllList
        {
            get { return (CommandSettings[])all.ToArray(typeof(CommandSettings)); }
            set
            {
                // After a load, all is the same list as commands, so this setter also replaces the
                // mapped commands.
                all.Clear();
                for (int i = 0; i < value.Length; i++)
                {
                    all.Add(value[i]);
                }
            }
        }

        /// <summary>
        /// Command settings of the entry selector commands.
        /// </summary>
        public IndexedCommandSettings[] SelectorList
        {
            get { return (IndexedCommandSettings[])selectors.ToArray(typeof(IndexedCommandSettings)); }
            set
            {
                selectors.Clear();
                for (int i = 0; i < value.Length; i++)
                {
                    selectors.Add(value[i]);
                }
            }
        }

		/// <summary>
		/// Creates a new instance of the CommandMap class with the 
		/// specified settings.
		/// </summary>
		/// <param name="key">Key to monitor</param>
		/// <param name="ctrl">Control key state</param>
		/// <param name="alt">Alt key state</param>
		/// <param name="shift">Shift key state</param>
        internal CommandMap(Keys key, bool ctrl, bool alt, bool shift)
        {
            this.key = key;
            this.ctrl = ctrl;
            this.alt = alt;
            this.shift = shift;
        }

        /// <summary>
        /// Numbers of entries in the internal collection.
        /// </summary>
        /// <value>
        /// Number of commands in the collection.
        /// </value>
        public int Count
        {
            get { return commands.Count; }
        }

        /// <summary>
        /// this indexer is for convenience in iterating the collection.
        /// </summary>
        /// <param name="index">
        /// Zero Based index.
        /// </param>
        /// <returns>
        /// Command Settings object.
        /// </returns>
        public CommandSettings this[int index]
        {
            // Returns null when the entry is not a CommandSettings; an index outside 0 to Count-1
            // throws.
            get { return commands[index] as CommandSettings; }
            set { commands[index] = value; }
        }

        /// <summary>
        /// The indexer is used to get at the command objects by name.
        /// </summary>
        /// <param name="name">
        /// Name Key.
        /// </param>
        /// <returns>
        /// Command settings object (null when it does not exist)
        /// </returns>
        public CommandSettings this[string name]
        {
            get
            {
                // Linear search: the first entry with a matching name wins, and null is returned
                // when none matches.
                foreach (CommandSettings setting in commands)
                {
                    if (setting.Name == name)
                    {
                        return setting;
                    }
                }
                return null;
            }
            set
            {
                // Replaces the first entry with this name, or appends value when no entry has it.
                for (int i = 0; i < commands.Count; i++)
                {
                    CommandSettings setting = commands[i] as CommandSettings;
                    if (setting.Name == name)
                    {
                        commands[i] = value;
                        return;
                    }
                }
                commands.Add(value);
            }
        }

        /// <summary>
        /// Identifies whether a command is associated with this 
        /// keystroke.  This simply checks the internal collection.
        /// </summary>
        /// <value>True when command exists for the key.</value>
        public bool IsCommandMapped
        {
            get
            {
                // Unassigned entries count as unmapped, because GetCommandSetting returns null for
                // them.
                CommandSettings setting = GetCommandSetting();
                return (setting != null);
            }
        }


        /// <summary>
        /// Creates a new instance of the command based on the 
        /// keystate of this object.
        /// </summary>
        /// <returns>Instance of the ICommand, null when the command
        /// does not exist for this map.</returns>
        public ICommand CreateCommand()
        {
            // Null here means no assigned command for this key combination. The overload below
            // throws, rather than returning null, when the assembly or type cannot be loaded.
            CommandSettings setting = GetCommandSetting();
            if (setting == null)
            {
                return null;
            }

            return CreateCommand(setting.Assembly, setting.Type);
        }

      
        /// <summary>
        /// Window Manager for the Command Map
        /// </summary>
        public WindowManager WinManager
        {
            get { return winManager; }
            set { winManager = value; }
        }

        /// <summary>
        /// Illustrates whether shift key was pressed in conjunction with the command
        /// </summary>
        public bool Shift
        {
            get { return shift; }
        }
        /// <summary>
        /// Illustrates whether alt key was pressed in conjunction with the command
        /// </summary>
        public bool Alt
        {
            get { return alt; }
        }

        /// <summary>
        /// Illustrates whether control key was pressed in conjunction with the command
        /// </summary>
        public bool Ctrl
        {
            get { return ctrl; }
        }

        /// <summary>
        /// Key stroke for the command map
        /// </summary>
        public Keys Key
        {
            get { return key; }
        }

        /// <summary>
        /// used to specify if the writer module (used to export to word as opposed to the translator which clipboards) is used
        /// </summary>
        /// <value>boolean value representing the state if the module</value>
        public bool WriterVersion
        {
            get { return writerVersion; }
            set { writerVersion = value; }
        }

        /// <summary>
        /// used to specify if the translator module is used
        /// </summary>
        public bool TranslatorVersion
        {
            get { return translatorVersion; }
            set { translatorVersion = value; }
        }

        /// <summary>
        /// Common setting value.
        /// </summary>
        public string Common
        {
            get { return common; }
            set { common = value; }
        }

        /// <summary>
        /// Shared by every instance; MachineKey calls it each time it is read.
        /// </summary>
        private static FingerPrint fp = new FingerPrint();

        /// <summary>
        /// describes whether a translator is allowed to use the writer module
        /// </summary>
        /// <value>Boolean value representing whether the translator can use the writer module</value>
        public bool isSoftwarePaidFor()
        {
            // Paid only when the stored license key equals the machine key computed from Email and
            // BuyDate. Any exception while reading either is logged and treated as unpaid.
            try
            {
                string mk1 = LicenseKey;
                string mk2 = MachineKey;
                if (mk1 == mk2)
                {
                    return true;
                }
            }
            catch (Exception e)
            {
                Debug.WriteLine(e.Message, this.GetType().FullName);
                return false;
            }
            return false;
        }

        /// <summary>
        /// Like the other static settings below, LoadCommands fills this and SaveCommands writes it
        /// back.
        /// </summary>
        private static string licenseKey = "";
        /// <summary>
        /// The buy key that registers the software for usage
        /// </summary>
        /// <value>string representing the key</value>
        public string LicenseKey
        {
            get { return licenseKey; }
            set { licenseKey = value; }
        }

        private static string buyDate = "";
        /// <summary>
        /// date the purchase was made on
        /// </summary>
        /// <value>string representing the purchase date</value>
        public string BuyDate
        {
            get { return buyDate; }
            set { buyDate = value; }
        }

        private static string shortcutDir = "";
        /// <summary>
        /// store the directory that contains the language shortcuts (allows us to not update the
        /// app when language files are updated
        /// </summary>
        /// <value>string representing the probably multiple directories the language shortcuts reside in</value>
        public string ShortcutDir
        {
            get { return shortcutDir; }
            set { shortcutDir = value; }
        }

		private static string email = "";
		/// <summary>
		/// Stores the email the user purchased the software under
		/// </summary>
		/// <value>string representing the email address</value>
		public string Email
		{
			get { return email; }
			set { email = value; }
		}

        private static string extraChar = "";
        /// <summary>
        /// Stores the message relating to whether the software is registered
        /// </summary>
        /// <value>string of the information on the license key</value>
        public string ExtraChar
        {
            get { return extraChar; }
            set { extraChar = value; }
        }
        /// <summary>
        /// Get the machine hash key
        /// </summary>
        /// <value>string of the hash key</value>
		public string MachineKey
		{
			get 
			{
				// Recomputed on every read from the current Email and BuyDate, so changing either
				// changes the key that the license must match.
				string mk2 = fp.Value(Email, BuyDate);
				return mk2;
			}
		}
		
		private static string filter = "";
		/// <summary>
		/// Stores the filter of the user privileges (may be null)
		/// </summary>
		/// <value>string representing filter</value>
		public string Filter
		{
			get { return filter; }
			set { filter = value; }
		}

        /// <summary>
        /// shortcutKeys and shortcutValues stay parallel, because LoadShortcuts adds to both only
        /// after the dictionary has accepted the key.
        /// </summary>
        private static List<string> shortcutKeys = new List<string>();
        /// <summary>
        /// Stores the keys of shortcuts so that the user module can select and display them.
        /// </summary>
        public List<string> ShortcutKeys
        {
            get { return shortcutKeys; }
            // Replacing this list does not touch ShortcutValues or Shortcuts, which must be kept
            // in step by the caller.
            set { shortcutKeys = value; }
        }

        private static List<string> shortcutValues = new List<string>();
        /// <summary>
        /// Stores the values of shortcuts so that the user module can select and display them.
        /// </summary>
        public List<string> ShortcutValues
        {
            get { return shortcutValues; }
            set { shortcutValues = value; }
        }

        private static Dictionary<string, string> shortcuts = new Dictionary<string, string>();
        /// <summary>
        /// Stores dictionary of shortcut codes vs. matching replacement texts.
        /// </summary>
        public Dictionary<string, string> Shortcuts
        {
            get { return shortcuts; }
            set { shortcuts = value; }

        }

        /// <summary>
        /// RETURNS THE CURRENT APP DIR.
        /// </summary>
        /// <returns></returns>
        public string BaseDirectory()
        {
            // CreateCommand resolves command assembly names against this same folder.
            return AppDomain.CurrentDomain.BaseDirectory;
        }

        /// <summary>
		/// Returns a ICommand instance based on the assembly and type 
		/// specified.
		/// </summary>
        /// <param name="assembly">
        /// Assembly used to create the command.
        /// </param>
        /// <param name="type">
        /// Type name used to create the command Instance.
        /// </param>
        /// <returns>
        /// Command instance or null when it could not create an instance.
        /// </returns>

		private ICommand CreateCommand(string assembly, string type)
		{
			// Seeting the variable Default Assembly of ExitCommand, LogoutCommand, DefaultSenseCommand, BanPhraseCommand and ElevatePhraseCommand.
			string [] OBSOLETE_ASSEMBLY = new string[] { "VelveFen.Cipher.Core.Commands.ExitCommand", "VelveFen.Cipher.Commands.LogoutCommand", "VelveFen.Cipher.Commands.ExitCommand", "VelveFen.Cipher.Commands.SelectFirstEntryCommand", "VelveFen.Cipher.Commands.SelectSecondEntryCommand", "VelveFen.Cipher.Commands.SelectThirdEntryCommand", "VelveFen.Cipher.Commands.SelectFourthEntryCommand", "VelveFen.Cipher.Commands.DefaultSenseCommand", "VelveFen.Cipher.Commands.BanPhraseCommand", "VelveFen.Cipher.Commands.HelpCommand", "VelveFen.Cipher.Commands.ElevatePhraseCommand", "VelveFen.Cipher.Core.Commands.EditShortcutsCommand", "VelveFen.Cipher.Commands.AutoDeleteSenseCommand"};

			// Assembly names in the settings are relative to the application folder. Path.Combine
			// returns an absolute name unchanged.
			string current_dir = @AppDomain.CurrentDomain.BaseDirectory;
        	string fullname = Path.Combine(current_dir, assembly);
			Assembly asmb = System.Reflection.Assembly.LoadFrom(fullname);
			if (asmb == null)
			{
				throw new FileLoadException("Error loading command assembly.", assembly);
			}
			// Type lookup ignores case. An unknown type gives null and ends in the exception
			// below.
			object obj = asmb.CreateInstance(type, true);
			ICommand cmd = obj as ICommand;
			if (cmd == null)
			{
				throw new FileLoadException("Type does not implement command interface.", assembly);
			}
			// Seeting the variable Assembly Name from GetCommandSetting.
			CommandSettings cs = this.GetCommandSetting();
			// The allow check below uses the setting found for this map's key state, which is also
			// where CreateCommand() takes its assembly and type.
			int i;
			int v = 0;
			// Setting command to not allowed; will only be allowed if not older assembly below
			cmd.IsAllowed = false;
			for (i = 0; i < OBSOLETE_ASSEMBLY.Length; i++)
			{
				// Substring match: the command is allowed when the setting's type name occurs
				// anywhere within one of the listed names. Example:
				// "VelveFen.Cipher.Commands.ExitCommand" matches the third entry exactly.
				v = OBSOLETE_ASSEMBLY[i].IndexOf(cs.Type);
				if (v >= 0)
				{
					cmd.IsAllowed = true;
					break;
				}
			}
			return cmd;
		}


        /// <summary>
        /// Loads the shortcut codes from the specified comma separated file
        /// into the present instance of the command map object.
        /// </summary>
        /// <param name="file">
        /// Path of the shortcuts file.
        /// </param>
        public void LoadShortcuts(string file)
        {
            // Opening characters placed before each code, split on '|': { [ ( < $ and a double
            // quote.
            string openers = "{|[|(|<|$|\"";
            // Closing characters placed after each code: comma, colon and >.
            string closers = ",|:|>";
            // A missing or unreadable file throws to the caller.
            FileStream fs = File.OpenRead(file);
            StreamReader sr = new StreamReader(fs);
            // The null check comes first in the loop, so an empty file adds nothing.
            do
            {
                string line = sr.ReadLine();
                if (line == null)
                {
                    break;
                }
                // Only lines with exactly one comma are used. A value that itself contains a comma
                // gives three or more items, and the line is skipped without notice.
                string[] items = line.Split(',');
                string[] openingSymbols = openers.Split('|');
                string[] closingSymbols = closers.Split('|');

                // Example: "abs1,abs" adds abs1→abs, then abs1,→abs, abs1:→abs: and abs1>→abs>,
                // then {abs1→{abs and likewise for [ ( < $ and a quote. That is ten entries in
                // all.
                if (items.Length == 2)
                {// simple form
                    // Dictionary.Add throws on a duplicate code. The exception is logged and both
                    // lists are skipped for that variant, so the first definition wins and the
                    // three collections stay aligned. Shortcuts are never cleared here, so
                    // reloading a file only logs duplicates.
                    try
                    {
                        shortcuts.Add(items[0].ToString(), items[1].ToString());
                        shortcutKeys.Add(items[0].ToString());
                        shortcutValues.Add(items[1].ToString());
                    }
                    catch (Exception e)
                    {
                        Debug.WriteLine(e.Message, this.GetType().FullName);
                    }

                    foreach (string symbol in closingSymbols)
                    {//abs1<=> abs1:
                        try
                        {
                            shortcuts.Add(items[0].ToString() + symbol, items[1].ToString() + symbol);
                            shortcutKeys.Add(items[0].ToString() + symbol);
                            shortcutValues.Add(items[1].ToString() + symbol);
                        }
                        catch (Exception e)
                        {
                            Debug.WriteLine(e.Message, this.GetType().FullName);
                        }
                    }
                    foreach (string symbol in openingSymbols)
                    {
                        //abs<=>{abs, {abs
                        try
                        {
                            shortcuts.Add(symbol + items[0].ToString(), symbol + items[1].ToString());
                            shortcutKeys.Add(symbol + items[0].ToString());
                            shortcutValues.Add(symbol + items[1].ToString());
                        }
                        catch (Exception e)
                        {
                            Debug.WriteLine(e.Message, this.GetType().FullName);
                        }
                    }
                }

            } while (sr.EndOfStream == false);
            sr.Close();
            fs.Close();
        }

        /// <summary>
        /// Attempts to load the specified key file into the present
        /// instance of the command map object.  This starts the process of 
        /// loading the Command.xml file.
        /// </summary>
        /// <param name="file">
        /// Path of the commands file (probably command.xml).
        /// </param>
        public void LoadCommands(string file)
        {
            // Held for the whole load, so SaveCommands, which takes the same lock, cannot write a
            // half-loaded state.
            lock (commands.SyncRoot)
            {
                commands.Clear();
                prefixes.Clear();
                selectors.Clear();
                applications.Clear();
                applicationDelays.Clear();
                applicationExportMethods.Clear();

                XmlDocument doc = new XmlDocument();
                // With no resolver, external DTDs or entities referenced by the file are not
                // fetched.
                doc.XmlResolver = null;
                doc.Load(file);
                // The root must be named Commands; otherwise node is null and the next line
                // throws.
                XmlNode node = doc.SelectSingleNode("Commands");

                XmlNode applicationsn = node.SelectSingleNode("Applications");
                if (applicationsn != null)
                {
                    XmlNodeList applist = applicationsn.SelectNodes("Application");
                    foreach (XmlNode appnode in applist)
                    {
                        // Name and Delay are required: a missing one throws out of LoadCommands.
                        string name = appnode.SelectSingleNode("Name").InnerText;
                        string delay = appnode.SelectSingleNode("Delay").InnerText;
                        try
                        {
                            // A missing ExportMethod makes SelectSingleNode return null. The
                            // exception is caught and an empty string added, so the three
                            // application lists keep the same length.
                            string exportmethod = appnode.SelectSingleNode("ExportMethod").InnerText;
                            applicationExportMethods.Add(exportmethod);
                        }
                        catch (Exception)
                        {
                            applicationExportMethods.Add("");
                        }
                        applications.Add(name);
                        applicationDelays.Add(delay);
                    }
                }
                XmlNodeList cmdlist = node.SelectNodes("Command");
                foreach (XmlNode cmdnode in cmdlist)
                {
                    string keyname = cmdnode.SelectSingleNode("Key").InnerText;
                    Keys key = CommandSettings.UnassignedKey;
                    // "Unassigned" in any case and with surrounding spaces maps to UnassignedKey.
                    // Any other text must parse as a Keys name, ignoring case, or Enum.Parse
                    // throws.
                    if (keyname.Trim().ToLower() != "unassigned")
                    {
                        key = (Keys)Enum.Parse(typeof(Keys), keyname, true);
                    }

                    // Convert.ToBoolean accepts True or False in any case and throws on other
                    // text. The element must exist.
                    bool shift = Convert.ToBoolean(cmdnode.SelectSingleNode("Shift").InnerText);
                    bool ctrl = Convert.ToBoolean(cmdnode.SelectSingleNode("Control").InnerText);
                    bool alt = Convert.ToBoolean(cmdnode.SelectSingleNode("Alt").InnerText);

                    string name = cmdnode.SelectSingleNode("Name").InnerText;
                    string desc = cmdnode.SelectSingleNode("Description").InnerText;
                    string type = cmdnode.SelectSingleNode("Type").InnerText;
                    string assembly = cmdnode.SelectSingleNode("Assembly").InnerText;
                    CommandSettings cs = new CommandSettings(key, shift, ctrl,
                                                             alt, name, desc,
                                                             type, assembly);
                    commands.Add(cs);
                    // Selector commands are also kept with a zero-based index: First is 0, and so
                    // on up to Fourth, which is 3.
                    switch (type)
                    {
                        case "VelveFen.Cipher.Commands.SelectFirstEntryCommand":
                            selectors.Add(new IndexedCommandSettings(0, key, shift, ctrl,
                                                                     alt, name, desc,
                                                                     type, assembly));
                            break;
                        case "VelveFen.Cipher.Commands.SelectSecondEntryCommand":
                            selectors.Add(new IndexedCommandSettings(1, key, shift, ctrl,
                                                                     alt, name, desc,
                                                                     type, assembly));
                            break;
                        case "VelveFen.Cipher.Commands.SelectThirdEntryCommand":
                            selectors.Add(new IndexedCommandSettings(2, key, shift, ctrl,
                                                                     alt, name, desc,
                                                                     type, assembly));
                            break;
                        case "VelveFen.Cipher.Commands.SelectFourthEntryCommand":
                            selectors.Add(new IndexedCommandSettings(3, key, shift, ctrl,
                                                                     alt, name, desc,
                                                                     type, assembly));
                            break;
                    }

                }

                // Read the keys
                try
                {
                    // One try covers all the settings below. If a parent element exists without
                    // its child, the exception is logged and every later section, Prefixes
                    // included, is skipped. A missing parent element just keeps the previous
                    // value.
                    XmlNode n = node.SelectSingleNode("LKeys");
                    if (n != null)
                    {
                        XmlNode knode = n.SelectSingleNode("LKey");
                        licenseKey = knode.InnerText.Trim();
                    }

                    XmlNode n2 = node.SelectSingleNode("Dates");
                    if (n2 != null)
                    {
                        XmlNode dnode = n2.SelectSingleNode("Date");
                        buyDate = dnode.InnerText.Trim();
                    }

                    XmlNode n3 = node.SelectSingleNode("Shortcuts");
                    if (n3 != null)
                    {
                        XmlNode dnode = n3.SelectSingleNode("Directory");
                        shortcutDir = dnode.InnerText.Trim();
                    }

					XmlNode n4 = node.SelectSingleNode("Emails");
					if (n4 != null)
					{
						XmlNode dnode = n4.SelectSingleNode("Email");
						Email = dnode.InnerText.Trim();
					}
					
                    XmlNode n5 = node.SelectSingleNode("Modes");
                    if (n5 != null)
                    {
                        XmlNode dnode = n5.SelectSingleNode("Mode");
                        extraChar = dnode.InnerText.Trim();
                    }

                    XmlNode n6 = node.SelectSingleNode("Filters");
                    if (n6 != null)
                    {
                        XmlNode dnode = n6.SelectSingleNode("Filter");
                        filter = dnode.InnerText.Trim();
                    }

                    //load the prefixes
                    XmlNode n7 = node.SelectSingleNode("Prefixes");
                    if (n7 != null)
                    {
                        XmlNodeList list = n7.SelectNodes("Prefix");

                        foreach (XmlNode item in list)
                        {
                            prefixes.Add(item.InnerText.Trim());
                        }

                    }

                }
                catch (Exception e)
                {
                    Debug.WriteLine(e.Message, this.GetType().FullName);
                }

                // From here on, all and commands are one list; see the AllList setter.
                all = commands;
            }
        }

        /// <summary>
        /// Store the command settings to disk.
        /// </summary>
        /// <param name="file">File Name</param>
        public void SaveCommands(string file)
        {
            lock (commands.SyncRoot)
            {
                XmlDocument doc = new XmlDocument();
                XmlNode node = doc.CreateNode(XmlNodeType.Element, "Commands", string.Empty);
                // The document has no root yet, so Commands is inserted as the first node and
                // becomes the root.
                doc.InsertAfter(node, doc.DocumentElement);

                XmlNode applications = doc.CreateNode(XmlNodeType.Element, "Applications", string.Empty);
                // InsertAfter with a null reference inserts as the first child. Each section added
                // this way below goes in front of the earlier ones, so Prefixes ends up first and
                // Applications sits just before the Command elements. LoadCommands finds sections
                // by name, so this order does not matter.
                node.InsertAfter(applications, null);
                int nidx = 0;
                foreach (string appname in CommandMap.applications)
                {
                    XmlElement appnode = doc.CreateElement("Application");
                    XmlElement namenode = doc.CreateElement("Name");
                    XmlElement delaynode = doc.CreateElement("Delay");
                    XmlElement exportmethodnode = doc.CreateElement("ExportMethod");
                    namenode.InnerText = appname;
                    // Delay and export method are read at the application's index. Both lists need
                    // at least as many entries as applications, or this throws.
                    delaynode.InnerText = applicationDelays[nidx].ToString();
                    exportmethodnode.InnerText = applicationExportMethods[nidx].ToString();
                    appnode.AppendChild(namenode);
                    appnode.AppendChild(delaynode);
                    appnode.AppendChild(exportmethodnode);
                    applications.AppendChild(appnode);
                    nidx++;
                }

                foreach (CommandSettings command in commands)
                {
                    XmlElement commandnode = doc.CreateElement("Command");
                    XmlElement keynode = doc.CreateElement("Key");
                    // Written as "Unassigned" so LoadCommands maps it back to UnassignedKey
                    // instead of parsing a Keys name.
                    if (command.Key == CommandSettings.UnassignedKey)
                    {
                        keynode.InnerText = "Unassigned";
                    }
                    else
                    {
                        keynode.InnerText = command.Key.ToString();
                    }
                    commandnode.AppendChild(keynode);
                    XmlElement shiftnode = doc.CreateElement("Shift");
                    // bool.ToString gives True or False, which Convert.ToBoolean reads back on
                    // load.
                    shiftnode.InnerText = command.Shift.ToString();
                    commandnode.AppendChild(shiftnode);
                    XmlElement ctrlnode = doc.CreateElement("Control");
                    ctrlnode.InnerText = command.Ctrl.ToString();
                    commandnode.AppendChild(ctrlnode);
                    XmlElement altnode = doc.CreateElement("Alt");
                    altnode.InnerText = command.Alt.ToString();
                    commandnode.AppendChild(altnode);
                    XmlElement namenode = doc.CreateElement("Name");
                    // Name, description, type and assembly must not be null, since ToString on
                    // null throws and nothing is written.
                    namenode.InnerText = command.Name.ToString();
                    commandnode.AppendChild(namenode);
                    XmlElement adesc = doc.CreateElement("Description");
                    adesc.InnerText = command.Desc.ToString();
                    commandnode.AppendChild(adesc);
                    XmlElement atype = doc.CreateElement("Type");
                    atype.InnerText = command.Type.ToString();
                    commandnode.AppendChild(atype);
                    XmlElement aassem = doc.CreateElement("Assembly");
                    aassem.InnerText = command.Assembly.ToString();
                    commandnode.AppendChild(aassem);
                    node.AppendChild(commandnode);
                }


                // Write the license keys to disk
                XmlNode n = doc.CreateNode(XmlNodeType.Element, "LKeys", string.Empty);
                node.InsertAfter(n, null);

                XmlElement k = doc.CreateElement("LKey");
                k.InnerText = licenseKey;
                n.AppendChild(k);

                // write the dates
                XmlNode n2 = doc.CreateNode(XmlNodeType.Element, "Dates", string.Empty);
                node.InsertAfter(n2, null);

                XmlElement d = doc.CreateElement("Date");
                d.InnerText = buyDate;
                n2.AppendChild(d);

                // write the directory
                XmlNode n3 = doc.CreateNode(XmlNodeType.Element, "Shortcuts", string.Empty);
                node.InsertAfter(n3, null);

                XmlElement s = doc.CreateElement("Directory");
                s.InnerText = shortcutDir;
                n3.AppendChild(s);

				//write email
				XmlNode n4 = doc.CreateNode(XmlNodeType.Element, "Emails", string.Empty);
				node.InsertAfter(n4, null);
				
				XmlElement s2 = doc.CreateElement("Email");
				s2.InnerText = Email;
				n4.AppendChild(s2);
				
                XmlNode n5 = doc.CreateNode(XmlNodeType.Element, "Modes", string.Empty);
                node.InsertAfter(n5, null);

                XmlElement s3 = doc.CreateElement("Mode");
                s3.InnerText = extraChar;
                n5.AppendChild(s3);

                XmlNode n6 = doc.CreateNode(XmlNodeType.Element, "Filters", string.Empty);
                node.InsertAfter(n6, null);

                XmlElement s4 = doc.CreateElement("Filter");
                s4.InnerText = filter;
                n6.AppendChild(s4);

                // write the prefixes
                XmlNode n7 = doc.CreateNode(XmlNodeType.Element, "Prefixes", string.Empty);
                node.InsertAfter(n7, null);
                foreach (string item in prefixes)
                {
                    XmlElement s5 = doc.CreateElement("Prefix");
                    s5.InnerText = item;
                    n7.AppendChild(s5);
                }

                // Overwrites the file as UTF-8. The document is built fully first, so an exception
                // before this point leaves the existing file untouched.
                using (StreamWriter writer = new StreamWriter(file, false, Encoding.UTF8))
                {
                    XmlTextWriter format = new XmlTextWriter(writer);

                    format.Formatting = Formatting.Indented;
                    doc.Save(format);
                    format.Flush();
                    writer.Flush();
                }
            }
        }

        /// <summary>
        /// Returns a command setting based on keystate and returns it.
        /// </summary>
        /// <returns>
        /// CommandSettings object or null.
        /// </returns>
        private CommandSettings GetCommandSetting()
        {
            // The first entry with the same key and all three modifier states wins. If that entry
            // is unassigned, the result is null even when a later entry matches.
            foreach (CommandSettings setting in commands)
            {
                if (setting.Key == key && setting.Alt == Alt &&
                    setting.Shift == Shift && setting.Ctrl == Ctrl)
                {
                    return setting.IsAssigned ? setting : null;
                }
            }
            return null;
        }

        /// <summary>
        /// Converts set command as a string for the current instance.
        /// </summary>
        /// <returns>String version of the command.</returns>
        public override string ToString()
        {
            StringBuilder str = new StringBuilder();
            // Example: a mapped Ctrl+Shift+F5 gives "Mapped command (<CTRL>-<SHIFT>-F5)".
            // Modifiers always appear in the order Ctrl, Alt, Shift.
            str.Append(IsCommandMapped ? "Mapped command (" : "UNMAPPED command (");
            if (Ctrl)
            {
                str.Append("<CTRL>-");
            }
            if (Alt)
            {
                str.Append("<ALT>-");
            }
            if (Shift)
            {
                str.Append("<SHIFT>-");
            }
            str.Append(key);
            str.Append(")");
            return str.ToString();
        }

        #region IEnumerable Members

        /// <summary>
        /// Method returns the command setting enumerator.
        /// </summary>
        /// <returns>Enumerator of CommandSettings objects</returns>
        public IEnumerator GetEnumerator()
        {
            // Enumerates the shared list; changing that list during enumeration makes the
            // enumerator throw.
            return commands.GetEnumerator();
        }

        #endregion
    } // class CommandMap
} // namespace CommandMapping
