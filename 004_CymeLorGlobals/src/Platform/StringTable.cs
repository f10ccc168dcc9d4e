/*
 * Hands out 77 text values by slot number through one getter per slot, each backed by one shared
 * static array that is filled lazily. A getter returns the stored entry when it is non-null.
 * Otherwise it calls LoadText, which builds the text from the slot number, stores it in that slot
 * and returns it, so later calls for the slot return the stored string. Slots are independent:
 * loading one never touches another. Two threads reaching an empty slot at once may each build and
 * store a string, but both strings have the same text, so callers always see equal values.
 */
namespace Platform
{
    // Hidden string table of CymeLor.Globals. Its data is not in the repository: each slot
    // gives back a placeholder that names the table and the slot, so that distinct strings stay distinct.
    internal static class StringTable
    {
        /// <summary>
        /// There is one slot per getter, at indices 0 to 76, and null marks a slot that has not
        /// been loaded yet. The length must stay at least 77, or GetText76 would throw
        /// IndexOutOfRangeException the first time it loads.
        /// </summary>
        private static readonly string[] cachedTexts = new string[77];

        /// <summary>
        /// The text comes only from the index. For example, index 5 gives
        /// "Platform.StringTable[5]". The assignment expression both fills the slot and is the
        /// return value, so the caller's ?? gets the new entry in one step and every distinct index
        /// yields a distinct text.
        /// </summary>
        private static string LoadText(int index) => cachedTexts[index] = "Platform.StringTable[" + index + "]";

        /// <summary>
        /// Every getter follows this pattern. GetTextN reads slot N and calls LoadText(N) only
        /// while that slot is still null, so the string is built at most once per slot under
        /// single-threaded use. A new getter needs its own index below the array length and must
        /// use the same number on both sides of the ??.
        /// </summary>
        public static string GetText0() => cachedTexts[0] ?? LoadText(0);
        public static string GetText1() => cachedTexts[1] ?? LoadText(1);
        public static string GetText2() => cachedTexts[2] ?? LoadText(2);
        public static string GetText3() => cachedTexts[3] ?? LoadText(3);
        public static string GetText4() => cachedTexts[4] ?? LoadText(4);
        public static string GetText5() => cachedTexts[5] ?? LoadText(5);
        public static string GetText6() => cachedTexts[6] ?? LoadText(6);
        public static string GetText7() => cachedTexts[7] ?? LoadText(7);
        public static string GetText8() => cachedTexts[8] ?? LoadText(8);
        public static string GetText9() => cachedTexts[9] ?? LoadText(9);
        public static string GetText10() => cachedTexts[10] ?? LoadText(10);
        public static string GetText11() => cachedTexts[11] ?? LoadText(11);
        public static string GetText12() => cachedTexts[12] ?? LoadText(12);
        public static string GetText13() => cachedTexts[13] ?? LoadText(13);
        public static string GetText14() => cachedTexts[14] ?? LoadText(14);
        public static string GetText15() => cachedTexts[15] ?? LoadText(15);
        public static string GetText16() => cachedTexts[16] ?? LoadText(16);
        public static string GetText17() => cachedTexts[17] ?? LoadText(17);
        public static string GetText18() => cachedTexts[18] ?? LoadText(18);
        public static string GetText19() => cachedTexts[19] ?? LoadText(19);
        public static string GetText20() => cachedTexts[20] ?? LoadText(20);
        public static string GetText21() => cachedTexts[21] ?? LoadText(21);
        public static string GetText22() => cachedTexts[22] ?? LoadText(22);
        public static string GetText23() => cachedTexts[23] ?? LoadText(23);
        public static string GetText24() => cachedTexts[24] ?? LoadText(24);
        public static string GetText25() => cachedTexts[25] ?? LoadText(25);
        public static string GetText26() => cachedTexts[26] ?? LoadText(26);
        public static string GetText27() => cachedTexts[27] ?? LoadText(27);
        public static string GetText28() => cachedTexts[28] ?? LoadText(28);
        public static string GetText29() => cachedTexts[29] ?? LoadText(29);
        public static string GetText30() => cachedTexts[30] ?? LoadText(30);
        public static string GetText31() => cachedTexts[31] ?? LoadText(31);
        public static string GetText32() => cachedTexts[32] ?? LoadText(32);
        public static string GetText33() => cachedTexts[33] ?? LoadText(33);
        public static string GetText34() => cachedTexts[34] ?? LoadText(34);
        public static string GetText35() => cachedTexts[35] ?? LoadText(35);
        public static string GetText36() => cachedTexts[36] ?? LoadText(36);
        public static string GetText37() => cachedTexts[37] ?? LoadText(37);
        public static string GetText38() => cachedTexts[38] ?? LoadText(38);
        public static string GetText39() => cachedTexts[39] ?? LoadText(39);
        public static string GetText40() => cachedTexts[40] ?? LoadText(40);
        public static string GetText41() => cachedTexts[41] ?? LoadText(41);
        public static string GetText42() => cachedTexts[42] ?? LoadText(42);
        public static string GetText43() => cachedTexts[43] ?? LoadText(43);
        public static string GetText44() => cachedTexts[44] ?? LoadText(44);
        public static string GetText45() => cachedTexts[45] ?? LoadText(45);
        public static string GetText46() => cachedTexts[46] ?? LoadText(46);
        public static string GetText47() => cachedTexts[47] ?? LoadText(47);
        public static string GetText48() => cachedTexts[48] ?? LoadText(48);
        public static string GetText49() => cachedTexts[49] ?? LoadText(49);
        public static string GetText50() => cachedTexts[50] ?? LoadText(50);
        public static string GetText51() => cachedTexts[51] ?? LoadText(51);
        public static string GetText52() => cachedTexts[52] ?? LoadText(52);
        public static string GetText53() => cachedTexts[53] ?? LoadText(53);
        public static string GetText54() => cachedTexts[54] ?? LoadText(54);
        public static string GetText55() => cachedTexts[55] ?? LoadText(55);
        public static string GetText56() => cachedTexts[56] ?? LoadText(56);
        public static string GetText57() => cachedTexts[57] ?? LoadText(57);
        public static string GetText58() => cachedTexts[58] ?? LoadText(58);
        public static string GetText59() => cachedTexts[59] ?? LoadText(59);
        public static string GetText60() => cachedTexts[60] ?? LoadText(60);
        public static string GetText61() => cachedTexts[61] ?? LoadText(61);
        public static string GetText62() => cachedTexts[62] ?? LoadText(62);
        public static string GetText63() => cachedTexts[63] ?? LoadText(63);
        public static string GetText64() => cachedTexts[64] ?? LoadText(64);
        public static string GetText65() => cachedTexts[65] ?? LoadText(65);
        public static string GetText66() => cachedTexts[66] ?? LoadText(66);
        public static string GetText67() => cachedTexts[67] ?? LoadText(67);
        public static string GetText68() => cachedTexts[68] ?? LoadText(68);
        public static string GetText69() => cachedTexts[69] ?? LoadText(69);
        public static string GetText70() => cachedTexts[70] ?? LoadText(70);
        public static string GetText71() => cachedTexts[71] ?? LoadText(71);
        public static string GetText72() => cachedTexts[72] ?? LoadText(72);
        public static string GetText73() => cachedTexts[73] ?? LoadText(73);
        public static string GetText74() => cachedTexts[74] ?? LoadText(74);
        public static string GetText75() => cachedTexts[75] ?? LoadText(75);
        /// <summary>
        /// This is the last valid slot: 76 is the highest index of the 77-entry array, so any
        /// further getter needs the array enlarged first.
        /// </summary>
        public static string GetText76() => cachedTexts[76] ?? LoadText(76);
    }
}
