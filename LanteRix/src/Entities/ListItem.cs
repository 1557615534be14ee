/*
 * Holds a key paired with a display value; the string form is the value alone, so the key stays
 * out of any text shown for the item.
 */
namespace LanteRix.Entities {
    public class ListItem {
        private string key;
        private string value;

        public ListItem() {
        }

        public ListItem(string key, string value)
            : this() {
            Key = key;
            Value = value;
        }

        public string Key {
            get {
                return key;
            }
            set {
                key = value;
            }
        }

        public string Value {
            get {
                return value;
            }
            set {
                this.value = value;
            }
        }

        /// <summary>
        /// Returns null when Value was never set.
        /// </summary>
        public override string ToString() {
            return Value;            
        }
    }
}
