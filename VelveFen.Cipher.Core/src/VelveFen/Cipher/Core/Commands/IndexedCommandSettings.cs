/*
 * Holds one indexed command's key binding, a key plus Shift, Ctrl and Alt flags, along with a
 * name, description, type name and assembly name. The binding and index can be changed after
 * construction; the descriptive strings cannot. A binding counts as unassigned when its key equals
 * UnassignedKey.
 */
using System.Windows.Forms;

namespace VelveFen.Cipher.Core.Commands
{
    public class IndexedCommandSettings
    {
        private int _index;
        private Keys _key;
        private bool _shift;
        private bool _ctrl;
        private bool _alt;
        private string _name;
        private string _desc;
        private string _type;
        private string _assembly;

        public IndexedCommandSettings(int index, Keys key, bool shift,
            bool ctrl, bool alt, string name, string desc, string type, string assembly)
        {
            _index = index;
            _key = key;
            _shift = shift;
            _ctrl = ctrl;
            _alt = alt;
            _name = name;
            _desc = desc;
            _type = type;
            _assembly = assembly;
        }

        public Keys Key
        {
            get { return _key; }
            set { _key = value; }
        }

        public bool Shift
        {
            get { return _shift; }
            set { _shift = value; }
        }

        public bool Ctrl
        {
            get { return _ctrl; }
            set { _ctrl = value; }
        }

        public bool Alt
        {
            get { return _alt; }
            set { _alt = value; }
        }

        public int Index
        {
            get { return _index; }
            set { _index = value; }
        }

        public string Desc
        {
            get { return _desc; }
        }

        public string Type
        {
            get { return _type; }
        }

        public string Assembly
        {
            get { return _assembly; }
        }

        public string Name
        {
            get { return _name; }
        }

        /// <summary>
        /// Compares the key as an int with -1, which is exactly the value of UnassignedKey.
        /// </summary>
        public bool IsAssigned
        {
            get { return ((int) this.Key) != -1; }
        }

        /// <summary>
        /// KeyCode covers the low 16 bits and Modifiers the high 16, so their union sets all 32
        /// bits, which is -1 as an int and makes IsAssigned false.
        /// </summary>
        public static Keys UnassignedKey
        {
            get {
                return Keys.KeyCode | Keys.Modifiers;
            }
        }
    }
}
