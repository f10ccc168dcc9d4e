using System;
using System.Collections.Generic;

namespace DorsaRio.Interfaces;

/// <summary>
/// Pkcs#11 token ve slot yönetimi için kullanılan arayüz
/// </summary>
public interface IPkcs11Manager : IDisposable
{
    /// <summary>
    /// Kurulu tüm token/slot'ları verir
    /// </summary>
    /// <returns>Slot listesi</returns>
    List<ISlotInfo> Slots();

    /// <summary>
    /// belirtilen seri numaralı tokenin slot'unu verir
    /// </summary>
    /// <param name="tokenSerialNumber">Token seri numarası</param>
    /// <returns>Slot</returns>
    ISlotInfo? FindSlot(string tokenSerialNumber);

    /// <summary>
    /// belirtilen id numaralı slotu verir
    /// </summary>
    /// <param name="slotId">Slot numarası</param>
    /// <returns>Slot</returns>
    ISlotInfo? FindSlot(ulong slotId);

    /// <summary>
    /// belirtilen id ve seri numaralı slotu verir
    /// </summary>
    /// <param name="slotId">Slot numarası</param>
    /// <param name="tokenSerialNumber">Token seri numarası</param>
    /// <returns>Slot</returns>
    ISlotInfo? FindSlot(ulong slotId, string tokenSerialNumber);

    /// <summary>
    /// Belirtilen PKCS#11 kütüphanesini yükler. Unix sistemlerinde kullanılır.
    /// </summary>
    /// <param name="pkcsLibraryFilePath">.so veya .pkcs uzantılı kütüphane yolu</param>
    /// <returns>Slot listesi</returns>
    List<ISlotInfo> LoadLibrary(string pkcsLibraryFilePath);
}
