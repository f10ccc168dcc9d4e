/*
 * Declares two enums whose members carry explicit, gap-free integer values starting at zero.
 */
namespace CymeLorApp.Types;

public enum PaketDurumuEnum
{
    /// <summary>
    /// Zero is the default of any unassigned field of this type, so such a field reads as Yok.
    /// </summary>
    Yok = 0,
    YeniOlusturuldu = 1,
    Kapali = 2,
    ParafEklendi = 3,
    ImzaEklendi = 4,
    MuhurEklendi = 5,
    OkumaModundaAcildi = 6,
}
public enum AksiyonEnum
{
    PaketOlustur = 0,
    Kapat = 1,
    ParafEkle = 2,
    ImzaEkle = 3,
    MuhurEkle = 4,
    AcGuncellemeModunda = 5,
    ParafImzaCikar = 6,
    AcOkumaModunda = 7,
    Sifrele = 8,
    Ac = 9,
    IcerikCikart = 10,
}
