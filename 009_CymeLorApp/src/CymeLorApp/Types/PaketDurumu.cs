/*
 * Pairs a package state with the optional list of actions possible in it.
 */
using System.Collections.Generic;

namespace CymeLorApp.Types;

public class PaketDurumu
{
    public PaketDurumuEnum PaketDurumuEnum { get; init; }
    public List<AksiyonEnum>? OlasiAksiyonlar { get; set;  }
    
}
