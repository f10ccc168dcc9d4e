/*
 * Holds 23 public static message strings, each filled from its own LookupTable method when the
 * class is initialized.
 */
using App.Localization;

namespace Validation
{
    /// <summary>
    /// There is no static constructor, so the runtime may run all the initializers at any point
    /// before the first field is read. They run in the order written.
    /// </summary>
    internal class Messages
    {
        /// <summary>
        /// The fields are writable, so reassigning one changes that text for every later reader in
        /// the process.
        /// </summary>
        public static string Text01 = LookupTable.MessageText01();
        public static string Text02 = LookupTable.MessageText02();
        public static string Text03 = LookupTable.MessageText03();
        public static string Text04 = LookupTable.MessageText04();
        public static string Text05 = LookupTable.MessageText05();
        public static string Text06 = LookupTable.MessageText06();
        public static string Text07 = LookupTable.MessageText07();
        public static string Text08 = LookupTable.MessageText08();
        public static string Text09 = LookupTable.MessageText09();
        public static string Text10 = LookupTable.MessageText10();
        public static string Text11 = LookupTable.MessageText11();
        public static string Text12 = LookupTable.MessageText12();
        public static string Text13 = LookupTable.MessageText13();
        public static string Text14 = LookupTable.MessageText14();
        public static string Text15 = LookupTable.MessageText15();
        public static string Text16 = LookupTable.MessageText16();
        public static string Text17 = LookupTable.MessageText17();
        public static string Text18 = LookupTable.MessageText18();
        public static string Text19 = LookupTable.MessageText19();
        public static string Text20 = LookupTable.MessageText20();
        public static string Text21 = LookupTable.MessageText21();
        public static string Text22 = LookupTable.MessageText22();
        public static string Text23 = LookupTable.MessageText23();
    }
}
