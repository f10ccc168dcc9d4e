/*
 * The shared cache and the loaders that the accessors of the partial StringTable call. The packed
 * store that the offsets point into is not in the repository, so a loader fills the slot with a
 * placeholder that names the table and the slot, keeping distinct entries distinct.
 */
namespace Resources.Strings
{
    internal partial class StringTable
    {
        internal static readonly string[] CachedStrings = new string[3403];

        internal static string LoadString(int index, int offset, int length) => CachedStrings[index] = "StringTable[" + index + "]";

        private static string gkw(int index, int offset, int length) => LoadString(index, offset, length);

        private static string DecodeString(int index, int offset, int length) => LoadString(index, offset, length);
    }
}
