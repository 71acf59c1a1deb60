/*
 * Holds the details set after a successful validation; its properties are write-only, and the
 * class has no getters.
 */
namespace Steema.TeeChart {

    class XmlLicense : ILicense {

        string type;
        string name;
        string version;

        public string Type {
            set {
                type = value;
            }
        }

        public string Name {
            set {
                name = value;
            }
        }

        public string Version {
            set {
                version = value;
            }
        }
    }
}
