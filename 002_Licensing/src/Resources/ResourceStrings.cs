/*
 * Supplies the message and field-name strings used across licensing from one byte table. The
 * static constructor rewrites that table in place once. Each GetStringN accessor then decodes its
 * own UTF-8 slice on first use and caches the result in decodedStrings. The runtime runs the
 * static constructor before any static member is used, so accessors always see the rewritten
 * table. Each accessor owns a fixed index, offset and byte count, and the slices follow one
 * another, each offset being the previous offset plus its count.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace Resources
{
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal class ResourceStrings
    {
        /// <summary>
        /// Holds the stored bytes until the static constructor rewrites them. Decode reads only the
        /// rewritten form.
        /// </summary>
        internal static byte[] encodedStrings;
        /// <summary>
        /// One slot per accessor, 42 in all. A null slot means the string has not been decoded yet.
        /// </summary>
        internal static string[] decodedStrings;
        /// <summary>
        /// Reads count bytes from offset as UTF-8 and stores the result at index, so later calls
        /// return the cached string. Count is in bytes, not characters, so a slice containing
        /// multibyte characters yields fewer characters than its count. Two threads racing on the
        /// same slot decode the same bytes and store equal strings.
        /// </summary>
        private static string Decode(int index, int offset, int count)
        { string value = Encoding.UTF8.GetString(encodedStrings, offset, count); decodedStrings[index] = value; return value; }
        /// <summary>
        /// The ?? fallback decodes only while the slot is null. Index 0 covers bytes 0 to 26, and
        /// the next accessor starts at 27, which is this offset plus count.
        /// </summary>
        public static string GetString0() => decodedStrings[0] ?? Decode(0, 0, 27);
        public static string GetString1() => decodedStrings[1] ?? Decode(1, 27, 21);
        public static string GetString2() => decodedStrings[2] ?? Decode(2, 48, 10);
        public static string GetString3() => decodedStrings[3] ?? Decode(3, 58, 27);
        public static string GetString4() => decodedStrings[4] ?? Decode(4, 85, 6);
        public static string GetString5() => decodedStrings[5] ?? Decode(5, 91, 18);
        public static string GetString6() => decodedStrings[6] ?? Decode(6, 109, 1);
        public static string GetString7() => decodedStrings[7] ?? Decode(7, 110, 1);
        public static string GetString8() => decodedStrings[8] ?? Decode(8, 111, 38);
        public static string GetString9() => decodedStrings[9] ?? Decode(9, 149, 0);
        public static string GetString10() => decodedStrings[10] ?? Decode(10, 149, 17);
        public static string GetString11() => decodedStrings[11] ?? Decode(11, 166, 12);
        public static string GetString12() => decodedStrings[12] ?? Decode(12, 178, 13);
        public static string GetString13() => decodedStrings[13] ?? Decode(13, 191, 9);
        public static string GetString14() => decodedStrings[14] ?? Decode(14, 200, 9);
        public static string GetString15() => decodedStrings[15] ?? Decode(15, 209, 6);
        public static string GetString16() => decodedStrings[16] ?? Decode(16, 215, 7);
        public static string GetString17() => decodedStrings[17] ?? Decode(17, 222, 12);
        public static string GetString18() => decodedStrings[18] ?? Decode(18, 234, 13);
        public static string GetString19() => decodedStrings[19] ?? Decode(19, 247, 14);
        public static string GetString20() => decodedStrings[20] ?? Decode(20, 261, 23);
        public static string GetString21() => decodedStrings[21] ?? Decode(21, 284, 6);
        public static string GetString22() => decodedStrings[22] ?? Decode(22, 290, 14);
        public static string GetString23() => decodedStrings[23] ?? Decode(23, 304, 29);
        public static string GetString24() => decodedStrings[24] ?? Decode(24, 333, 27);
        public static string GetString25() => decodedStrings[25] ?? Decode(25, 360, 28);
        public static string GetString26() => decodedStrings[26] ?? Decode(26, 388, 29);
        public static string GetString27() => decodedStrings[27] ?? Decode(27, 417, 34);
        public static string GetString28() => decodedStrings[28] ?? Decode(28, 451, 15);
        public static string GetString29() => decodedStrings[29] ?? Decode(29, 466, 33);
        public static string GetString30() => decodedStrings[30] ?? Decode(30, 499, 75);
        public static string GetString31() => decodedStrings[31] ?? Decode(31, 574, 34);
        public static string GetString32() => decodedStrings[32] ?? Decode(32, 608, 27);
        public static string GetString33() => decodedStrings[33] ?? Decode(33, 635, 10);
        public static string GetString34() => decodedStrings[34] ?? Decode(34, 645, 8);
        public static string GetString35() => decodedStrings[35] ?? Decode(35, 653, 1);
        public static string GetString36() => decodedStrings[36] ?? Decode(36, 654, 11);
        public static string GetString37() => decodedStrings[37] ?? Decode(37, 665, 19);
        public static string GetString38() => decodedStrings[38] ?? Decode(38, 684, 9);
        public static string GetString39() => decodedStrings[39] ?? Decode(39, 693, 14);
        public static string GetString40() => decodedStrings[40] ?? Decode(40, 707, 15);
        public static string GetString41() => decodedStrings[41] ?? Decode(41, 722, 16);

        /// <summary>
        /// Runs once, before any member is first used: it allocates the cache and then rewrites the
        /// table.
        /// </summary>
        static ResourceStrings()
        {
            decodedStrings = new string[42];
            encodedStrings = [230, 194, 203, 204, 192, 204, 201, 239, 215, 202, 204, 197, 195, 213, 132, 138, 154, 252, 221, 205, 242, 214, 223, 216, 220, 192, 213, 253, 223, 196, 213, 219, 249, 171, 201, 231, 239, 231, 248, 236, 240, 71, 49, 161, 196, 232, 65, 26, 214, 242, 251, 252, 240, 236, 249, 214, 247, 234, 220, 248, 229, 246, 250, 230, 202, 170, 134, 136, 134, 155, 141, 159, 171, 195, 162, 142, 35, 120, 196, 170, 150, 154, 149, 152, 132, 183, 153, 133, 185, 150, 137, 185, 147, 143, 191, 144, 179, 235, 138, 166, 11, 80, 236, 130, 174, 162, 173, 160, 188, 235, 234, 179, 187, 183, 173, 188, 254, 155, 185, 25, 77, 182, 162, 184, 246, 181, 189, 167, 10, 79, 71, 92, 76, 67, 73, 13, 70, 70, 228, 190, 67, 85, 4, 65, 95, 255, 167, 80, 82, 118, 112, 84, 65, 71, 16, 83, 89, 242, 171, 21, 101, 103, 105, 100, 111, 117, 111, 120, 113, 119, 111, 108, 99, 117, 74, 100, 119, 126, 123, 108, 109, 107, 115, 112, 119, 97, 85, 124, 119, 126, 120, 89, 3, 8, 13, 7, 29, 10, 37, 9, 49, 23, 1, 19, 18, 51, 13, 8, 31, 41, 17, 30, 22, 11, 15, 56, 28, 23, 36, 24, 27, 18, 55, 0, 57, 63, 39, 36, 43, 61, 2, 44, 47, 38, 3, 52, 53, 51, 43, 40, 63, 41, 29, 52, 63, 54, 48, 17, 59, 48, 53, 63, 37, 50, 48, 26, 216, 194, 207, 192, 192, 236, 222, 200, 195, 215, 197, 232, 200, 212, 208, 196, 212, 216, 221, 153, 145, 159, 238, 212, 213, 219, 196, 194, 228, 222, 211, 221, 254, 171, 168, 224, 253, 175, 226, 226, 246, 163, 246, 224, 234, 238, 224, 171, 206, 250, 245, 254, 255, 218, 207, 222, 253, 225, 245, 197, 255, 244, 255, 240, 158, 203, 199, 201, 189, 155, 141, 159, 150, 183, 137, 140, 131, 179, 133, 136, 157, 154, 189, 170, 189, 144, 142, 152, 166, 154, 147, 154, 147, 131, 212, 218, 234, 142, 166, 173, 154, 166, 161, 168, 129, 182, 179, 181, 169, 170, 161, 183, 148, 186, 181, 188, 254, 188, 189, 179, 188, 188, 164, 241, 180, 178, 244, 187, 95, 71, 68, 7, 109, 90, 95, 89, 77, 78, 69, 83, 99, 74, 69, 76, 86, 27, 91, 88, 80, 81, 83, 73, 18, 81, 85, 17, 88, 66, 88, 89, 36, 103, 97, 106, 107, 97, 127, 104, 64, 118, 105, 109, 98, 98, 118, 37, 53, 59, 92, 124, 125, 109, 101, 109, 102, 127, 121, 114, 115, 121, 103, 112, 33, 14, 17, 32, 29, 38, 2, 63, 7, 21, 15, 10, 3, 3, 40, 12, 9, 15, 42, 28, 8, 16, 23, 24, 22, 83, 60, 24, 5, 3, 84, 49, 37, 56, 49, 40, 61, 139, 253, 109, 0, 54, 44, 52, 40, 38, 41, 36, 62, 159, 233, 13, 63, 50, 59, 60, 23, 0, 112, 34, 63, 45, 49, 117, 194, 206, 218, 137, 212, 206, 193, 204, 204, 131, 217, 196, 200, 206, 132, 199, 211, 201, 152, 213, 215, 204, 221, 211, 193, 147, 198, 212, 196, 218, 209, 204, 239, 171, 224, 232, 244, 75, 61, 255, 230, 71, 49, 243, 168, 167, 221, 224, 238, 254, 234, 242, 247, 191, 245, 238, 230, 246, 233, 248, 248, 185, 216, 252, 153, 138, 134, 154, 206, 142, 130, 133, 131, 151, 129, 147, 34, 86, 196, 140, 138, 143, 153, 149, 222, 147, 149, 142, 134, 150, 131, 152, 152, 147, 145, 213, 152, 174, 190, 166, 165, 170, 168, 237, 142, 170, 179, 181, 230, 131, 171, 182, 163, 186, 171, 29, 111, 255, 158, 178, 168, 166, 187, 157, 191, 180, 177, 187, 89, 78, 97, 77, 10, 12, 126, 68, 69, 75, 84, 82, 2, 91, 7, 118, 78, 90, 74, 77, 106, 86, 81, 88, 22, 74, 73, 72, 79, 26, 121, 120, 39, 111, 108, 93, 70, 71, 54, 96, 111, 57, 115, 114, 37, 66, 106, 97, 78, 114, 117, 124, 58, 60, 95, 104, 97, 103, 127, 124, 115, 101, 90, 116, 7, 14, 76, 74, 45, 26, 31, 25, 13, 14, 5, 19, 35, 10, 5, 12, 22, 95, 91, 53, 23, 28, 25, 19, 1, 22, 20, 62, 4, 30, 19, 28, 36, 111];
            // Each byte is XORed with its index and 0xAA, and the cast keeps the low eight bits,
            // so from index 256 on only the index's low byte matters. For example, a stored 0x00
            // at index 1 becomes 0xAB. Applying the same XOR again restores the stored value.
            for (int i = 0; i < encodedStrings.Length; i++) encodedStrings[i] = (byte)(encodedStrings[i] ^ i ^ 0xAA);
        }
    }
}
