/*
 * Pairs a name with an IFilter; both are stored as given and can be replaced later, with no null
 * checks.
 */
namespace Validation {
    using CymeLor.Globals;
    using DorsaRio.Enums;
    internal class NamedCertificate {
        private string name;
        private IFilter certificate;

        public NamedCertificate(string certificateName, IFilter certificateFilter) {
            name = certificateName;
            certificate = certificateFilter;
        }
        public string Name {
            get {
                return name;
            }
            set {
                name = value;
            }
        }

        public IFilter Certificate {
            get {
                return certificate;
            }
            set {
                certificate = value;
            }
        }
    }
}
