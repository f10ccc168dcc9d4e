using System;

namespace ZalnoVan.PaketDTO
{
    /// <summary>
    /// Paket özetlerine girecek bir paket bileşeninin adresi ve özetlenme modu.
    /// </summary>
    public sealed record Bilesen(Uri Uri, SummaryMode OzetModu);
}
