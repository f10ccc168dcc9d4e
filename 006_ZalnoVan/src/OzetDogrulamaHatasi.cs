using System;
using CymeLor.Globals;

namespace ZalnoVan
{
    /// <summary>
    /// OzetDogrulamaHatasi
    /// </summary>
    public class OzetDogrulamaHatasi
    {
        /// <summary>
        /// URI
        /// </summary>
        public string Uri { get; set; }
        /// <summary>
        /// Hata
        /// </summary>
        public string Hata { get; set; }
        /// <summary>
        /// HataKodu
        /// </summary>
        public CymeLorErrorCodes HataKodu { get; set; }
        /// <summary>
        /// InnerException
        /// </summary>
        public Exception InnerException { get; set; }
    }
}
