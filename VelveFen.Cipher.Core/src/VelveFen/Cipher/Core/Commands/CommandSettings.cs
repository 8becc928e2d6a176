using System;
using System.Reflection;
using System.Windows.Forms;

namespace VelveFen.Cipher.Core.Commands {
	/// <summary>
	/// Representes the keystrokes a user actions in conjunction
	/// with a specific command.
	/// </summary>
	public class CommandSettings {
		/// <summary>
		/// Key and modifier states can change after construction. Name, description, type and
		/// assembly are fixed by the constructor.
		/// </summary>
		Keys key;
		bool shift;
		bool ctrl;
		bool alt;
		string name;
		string desc;
		string type;
		string assembly;

		/// <summary>
		/// Creates a new command setting object.
		/// </summary>
		/// <param name="key">Key to monitor for</param>
		/// <param name="shift">Shift key state</param>
		/// <param name="ctrl">Control key state</param>
		/// <param name="alt">Alt key state</param>
		/// <param name="name">Command name</param>
		/// <param name="desc">Command description</param>
		/// <param name="type">Name of class for command class</param>
		/// <param name="assembly">Name of assembly for command class</param>
		public CommandSettings(Keys key, bool shift, bool ctrl,
			bool alt, string name, string desc,
			string type, string assembly) {
			this.key = key;
			this.shift = shift;
			this.ctrl = ctrl;
			this.alt = alt;
			this.name = name;
			this.desc = desc;
			this.type =	 type;
			this.assembly = assembly;
		}

		/// <summary>
		/// Enumeration value to monitor keystate for
		/// </summary>
		public Keys Key {
			get { return key; }
			set { key = value; }
		}

		/// <summary>
		/// Shift key state for command
		/// </summary>
		public bool Shift {
			get { return shift; }
			set { shift = value; }
		}

		/// <summary>
		/// Control key state for command
		/// </summary>
		public bool Ctrl {
			get { return ctrl; }
			set { ctrl = value; }
		}

		/// <summary>
		/// Alt key state for command
		/// </summary>
		public bool Alt {
			get { return alt; }
			set { alt = value; }
		}

		/// <summary>
		/// Description of the command
		/// </summary>
		public string Desc {
			get { return desc; }
		}

		/// <summary>
		/// Type 
		/// </summary>
		public string Type {
			get { return type; }
		}

		/// <summary>
		/// Name of the assembly file for this command
		/// </summary>
		public string Assembly {
			get { return assembly; }
		}

		/// <summary>
		/// Name of the command
		/// </summary>
		public string Name {
			get { return name; }
		}
		/// <summary>
		/// Identifies whether this command is assigned to a key or not.
		/// </summary>
		public bool IsAssigned {
			get {
				int keystate = (int)Key;
				// UnassignedKey is KeyCode (0x0000FFFF) ORed with Modifiers (0xFFFF0000), which
				// gives 0xFFFFFFFF, that is -1 as an int. Any other key value counts as assigned.
				return ! (keystate == -1);
			}
		}

		/// <summary>
		/// Unassigned key enum
		/// </summary>
		public static Keys UnassignedKey {
			get {
				// All bits set, so it cannot equal a real key with modifiers; IsAssigned tests for
				// this value.
				return Keys.KeyCode | Keys.Modifiers;
			}
		}
	} // class CommandSettings 
} // namespace VelveFen.Cipher.Core.Commands
