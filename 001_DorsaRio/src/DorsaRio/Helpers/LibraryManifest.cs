using System.Collections.Generic;

namespace Signing
{
    /// <summary>
    /// The PKCS#11 libraries listed in the settings file that Pkcs11SlotManager reads (JSON).
    /// </summary>
    internal class LibraryManifest
    {
        public List<LibraryEntry> Libraries { get; set; } = new List<LibraryEntry>();
    }

    /// <summary>
    /// One card's PKCS#11 library: its path for each operating system and processor architecture.
    /// </summary>
    internal class LibraryEntry
    {
        public string X64WindowsLibrary { get; set; }
        public string X86WindowsLibrary { get; set; }
        public string Arm64WindowsLibrary { get; set; }
        public string ArmWindowsLibrary { get; set; }
        public string X64LinuxLibrary { get; set; }
        public string X86LinuxLibrary { get; set; }
        public string Arm64LinuxLibrary { get; set; }
        public string ArmLinuxLibrary { get; set; }
        public string X64OsxLibrary { get; set; }
        public string X86OsxLibrary { get; set; }
        public string Arm64OsxLibrary { get; set; }
        public string ArmOsxLibrary { get; set; }
    }
}
