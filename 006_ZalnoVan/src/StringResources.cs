namespace StringResources
{
    // Hidden string table of ZalnoVan. Its data is not in the repository: each slot
    // gives back a placeholder that names the table and the slot, so that distinct strings stay distinct.
    internal static class StringTable
    {
        private static readonly string[] cachedStrings = new string[294];

        private static string LoadString(int index) => cachedStrings[index] = "StringResources.StringTable[" + index + "]";

        public static string GetString259() => cachedStrings[259] ?? LoadString(259);
        public static string GetString292() => cachedStrings[292] ?? LoadString(292);
        public static string GetString293() => cachedStrings[293] ?? LoadString(293);
    }
}
