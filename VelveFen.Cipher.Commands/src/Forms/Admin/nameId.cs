namespace VelveFen.Cipher.Commands.Forms {
    /// <summary>
    /// A name and its id, as held in the list boxes; the list shows the name.
    /// </summary>
    public class nameId {
        public string name;
        public int id;

        public nameId(string _name, int _id) {
            name = _name;
            id = _id;
        }

        public override string ToString() {
            return name;
        }
    }
}
