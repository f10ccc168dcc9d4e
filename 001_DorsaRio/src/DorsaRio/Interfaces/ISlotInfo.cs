using DorsaRio.Enums;

namespace DorsaRio.Interfaces;

/// <summary>
/// Slot'a ait bilgileri verir. Bu nesne üzerinden Token'a yeni sertifika ekleyebiliriz.
/// </summary>
public interface ISlotInfo
{
    /// <summary>
    /// Token label
    /// </summary>
    string TokenLabel { get; }

    /// <summary>
    /// Token modeli
    /// </summary>
    string TokenModel { get; }

    /// <summary>
    /// Contains the Token serial number programmed by the manufacturer.
    /// </summary>
    string TokenSerialNumber { get; }

    /// <summary>
    /// Slot id
    /// </summary>
    ulong SlotId { get; }

    /// <summary>
    /// Slot açıklaması
    /// </summary>
    string SlotDescription { get; }

    /// <summary>
    /// Slot'u oluşturan
    /// </summary>
    string ManufacturerId { get; }

    /// <summary>
    /// Slot üzerindeki sessiyonu açar
    /// </summary>
    /// <returns></returns>
    ICymeLorSigner OpenSession();

    /// <summary>
    /// thread desteği
    /// </summary>
    ThreadType ThreadType { get; }

    /// <summary>
    /// Aktif sessiyonu sonlandırır
    /// </summary>
    public void CloseSession();

    /// <summary>
    /// Geridon imzacısı alanında mevcut imzacı döndürülür. İmzacı henüz oluştuılmadıysa OpenSession ile oluşturup
    /// </summary>
    public ICymeLorSigner CurrentSigner
    {
        get;
    }
}
