namespace CymeLor.Globals.Properties
{
    /// <summary>
    /// DorsaRio'nun kaynak metinleri (resx sınıfı).
    /// </summary>
    internal static class DorsaRioResources
    {
        public static string UNSUPPORT_FORMAT => "Desteklenmeyen format";
    }
}
