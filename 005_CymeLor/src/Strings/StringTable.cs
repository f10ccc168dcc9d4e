/*
 * Supplies the fixed strings used by DigestAlgorithm and TimeStamp from one byte array that the
 * static constructor transforms in place. Each getter returns its cached entry in DecodedStrings
 * if one exists. Otherwise it decodes its own slice of EncodedBytes as UTF-8 and stores the result
 * at its index, so later calls return the stored string. The static constructor runs before any
 * getter touches the arrays, so the transformed bytes are always in place first.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace Strings
{
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal class StringTable
    {
        /// <summary>
        /// Holds the transformed bytes once the static constructor has run. The fifteen slices read
        /// by the getters lie end to end, from offset 0 up to 173, which is the array's length.
        /// </summary>
        internal static byte[] EncodedBytes;
        /// <summary>
        /// One cache slot per getter, indexed 0 to 14. A null slot means that slice has not been
        /// decoded yet.
        /// </summary>
        internal static string[] DecodedStrings;

        /// <summary>
        /// Length counts bytes, not characters, because the slice goes through UTF-8. The
        /// assignment expression both caches and returns the string. There is no locking, so two
        /// threads may decode the same slice at once; each stores an equal string.
        /// </summary>
        private static string Decode(int index, int offset, int length)
        {
            string value = Encoding.UTF8.GetString(EncodedBytes, offset, length);
            return (DecodedStrings[index] = value);
        }

        /// <summary>
        /// Each getter pairs a fixed cache index with a fixed offset and length. The index must be
        /// unique, and the offset must equal the previous slice's offset plus its length: index 0
        /// covers bytes 0 to 4, so index 1 starts at 0 + 5 = 5.
        /// </summary>
        public static string GetSha1Name()
        {
            return DecodedStrings[0] ?? Decode(0, 0, 5);
        }

        public static string GetSha1XmlId()
        {
            return DecodedStrings[1] ?? Decode(1, 5, 4);
        }

        public static string GetSha256Name()
        {
            // This slice starts at 9 = 5 + 4, right after the four bytes read for index 1.
            return DecodedStrings[2] ?? Decode(2, 9, 7);
        }

        public static string GetSha384Name()
        {
            return DecodedStrings[3] ?? Decode(3, 16, 7);
        }

        public static string GetSha512Name()
        {
            return DecodedStrings[4] ?? Decode(4, 23, 7);
        }

        public static string GetSha256XmlId()
        {
            return DecodedStrings[5] ?? Decode(5, 30, 6);
        }

        public static string GetSha384XmlId()
        {
            return DecodedStrings[6] ?? Decode(6, 36, 6);
        }

        public static string GetSha512XmlId()
        {
            return DecodedStrings[7] ?? Decode(7, 42, 6);
        }

        public static string GetUnknownAlgorithmMessage()
        {
            // This is the longest slice: 26 bytes from offset 48, ending at 74, where index 9
            // begins.
            return DecodedStrings[8] ?? Decode(8, 48, 26);
        }

        public static string GetSha1Oid()
        {
            return DecodedStrings[9] ?? Decode(9, 74, 13);
        }

        public static string GetSha256Oid()
        {
            return DecodedStrings[10] ?? Decode(10, 87, 22);
        }

        public static string GetSha512Oid()
        {
            return DecodedStrings[11] ?? Decode(11, 109, 22);
        }

        public static string GetSha384Oid()
        {
            return DecodedStrings[12] ?? Decode(12, 131, 22);
        }

        public static string GetHostArgumentName()
        {
            return DecodedStrings[13] ?? Decode(13, 153, 4);
        }

        public static string GetCustomerPasswordArgumentName()
        {
            // This is the last slice: 16 bytes from offset 157, ending at 173, exactly the array
            // length, so every byte belongs to exactly one slice.
            return DecodedStrings[14] ?? Decode(14, 157, 16);
        }

        static StringTable()
        {
            // Sized 15 to match the indices 0 to 14 used by the getters. All entries start null.
            DecodedStrings = new string[15];
            EncodedBytes = new byte[]
            {
                249,
                227,
                233,
                132,
                159,
                252,
                228,
                236,
                147,
                240,
                232,
                224,
                139,
                149,
                145,
                147,
                233,
                243,
                249,
                148,
                141,
                135,
                136,
                238,
                250,
                242,
                157,
                132,
                135,
                133,
                231,
                253,
                203,
                185,
                189,
                191,
                221,
                199,
                205,
                190,
                186,
                183,
                211,
                201,
                199,
                178,
                181,
                183,
                222,
                254,
                235,
                237,
                251,
                244,
                240,
                248,
                252,
                254,
                245,
                232,
                243,
                249,
                180,
                244,
                134,
                140,
                135,
                155,
                135,
                155,
                129,
                140,
                216,
                195,
                209,
                207,
                213,
                201,
                213,
                209,
                212,
                200,
                214,
                203,
                208,
                205,
                202,
                207,
                220,
                194,
                198,
                223,
                206,
                195,
                196,
                219,
                251,
                229,
                249,
                249,
                255,
                225,
                255,
                227,
                246,
                237,
                242,
                239,
                247,
                245,
                234,
                244,
                236,
                245,
                224,
                237,
                238,
                241,
                237,
                243,
                227,
                227,
                225,
                255,
                229,
                249,
                224,
                251,
                24,
                5,
                27,
                27,
                0,
                30,
                26,
                3,
                26,
                23,
                16,
                15,
                23,
                9,
                21,
                21,
                11,
                21,
                11,
                23,
                10,
                17,
                14,
                19,
                0,
                91,
                95,
                66,
                66,
                84,
                65,
                70,
                126,
                100,
                101,
                108,
                124,
                95,
                109,
                126,
                113,
                116,
                111,
                115,
                98
            };
            for (int index = 0; index < EncodedBytes.Length; index++)
            {
                // Each byte is XORed with its own position and with 170. Casting the int result
                // back to byte keeps only the low eight bits, so a position above 255 would
                // contribute only its low byte. Getters must not read the array before this loop
                // finishes, and running it in the static constructor guarantees that.
                EncodedBytes[index] = (byte)(EncodedBytes[index] ^ index ^ 170);
            }
        }
    }
}
