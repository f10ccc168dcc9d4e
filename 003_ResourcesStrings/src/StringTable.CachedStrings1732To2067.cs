/*
 * Serves indexed strings 1732 through 2067, with one static accessor per index, all members of the
 * partial StringTable. Each accessor reads its own slot of the shared CachedStrings collection and
 * returns that value when it is non-null. Only when the slot is null does it call gkw with the
 * index and two numbers. Those two numbers form back-to-back spans: each entry's second argument
 * equals the previous entry's second plus third argument, so the spans run without gap from 35175
 * to 41765. The accessors keep no state of their own, can be called in any order, and none of them
 * writes to CachedStrings.
 */
namespace Resources.Strings;

internal partial class StringTable
{
    public static string CachedString1732()
    {
        // The ?? operator calls gkw only when slot 1732 is null, so a cached non-null value comes
        // back without any call. The span starts at 35175 and covers 5 positions, ending just
        // before 35180, where 1733 begins.
        return CachedStrings[1732] ?? gkw(1732, 35175, 5);
    }

    public static string CachedString1733()
    {
        // Index 1733 appears twice, once as the slot that is read and once as gkw's first
        // argument. If the two disagreed, the null check would test one slot while gkw received a
        // different index, so both must change together.
        return CachedStrings[1733] ?? gkw(1733, 35180, 5);
    }

    public static string CachedString1734()
    {
        // This is another 5-wide span: 35185 + 5 = 35190, which is the start that 1735 passes.
        return CachedStrings[1734] ?? gkw(1734, 35185, 5);
    }

    public static string CachedString1735()
    {
        return CachedStrings[1735] ?? gkw(1735, 35190, 5);
    }

    public static string CachedString1736()
    {
        return CachedStrings[1736] ?? gkw(1736, 35195, 5);
    }

    public static string CachedString1737()
    {
        return CachedStrings[1737] ?? gkw(1737, 35200, 5);
    }

    public static string CachedString1738()
    {
        // The span narrows to 3 here: 35205 + 3 = 35208, exactly 1739's start. Changing any one
        // length therefore shifts every later second argument by the same difference.
        return CachedStrings[1738] ?? gkw(1738, 35205, 3);
    }

    public static string CachedString1739()
    {
        return CachedStrings[1739] ?? gkw(1739, 35208, 5);
    }

    public static string CachedString1740()
    {
        return CachedStrings[1740] ?? gkw(1740, 35213, 5);
    }

    public static string CachedString1741()
    {
        // The length rises to 7 at 35218, and 35218 + 7 = 35225 feeds 1742. From here the lengths
        // vary, so each start has to be found by summing the lengths rather than by stepping a
        // fixed stride.
        return CachedStrings[1741] ?? gkw(1741, 35218, 7);
    }

    public static string CachedString1742()
    {
        // The 12-wide span gives 35225 + 12 = 35237 for 1743, and the 13 that follows gives 35237
        // + 13 = 35250 for 1744.
        return CachedStrings[1742] ?? gkw(1742, 35225, 12);
    }

    public static string CachedString1743()
    {
        return CachedStrings[1743] ?? gkw(1743, 35237, 13);
    }

    public static string CachedString1744()
    {
        // The single 18-wide span ends at 35250 + 18 = 35268, where the run of 20s begins.
        return CachedStrings[1744] ?? gkw(1744, 35250, 18);
    }

    public static string CachedString1745()
    {
        // Five 20-wide spans cover 1745 to 1749: 35268 + 5 × 20 = 35368, the start that 1750 uses.
        return CachedStrings[1745] ?? gkw(1745, 35268, 20);
    }

    public static string CachedString1746()
    {
        return CachedStrings[1746] ?? gkw(1746, 35288, 20);
    }

    public static string CachedString1747()
    {
        return CachedStrings[1747] ?? gkw(1747, 35308, 20);
    }

    public static string CachedString1748()
    {
        return CachedStrings[1748] ?? gkw(1748, 35328, 20);
    }

    public static string CachedString1749()
    {
        return CachedStrings[1749] ?? gkw(1749, 35348, 20);
    }

    public static string CachedString1750()
    {
        // Four 21-wide spans follow: 35368 + 4 × 21 = 35452, where 1754 opens a run of 18s.
        return CachedStrings[1750] ?? gkw(1750, 35368, 21);
    }

    public static string CachedString1751()
    {
        return CachedStrings[1751] ?? gkw(1751, 35389, 21);
    }

    public static string CachedString1752()
    {
        return CachedStrings[1752] ?? gkw(1752, 35410, 21);
    }

    public static string CachedString1753()
    {
        return CachedStrings[1753] ?? gkw(1753, 35431, 21);
    }

    public static string CachedString1754()
    {
        // Eight spans of 18 start at 35452: 35452 + 8 × 18 = 35596, which matches 1762's second
        // argument.
        return CachedStrings[1754] ?? gkw(1754, 35452, 18);
    }

    public static string CachedString1755()
    {
        return CachedStrings[1755] ?? gkw(1755, 35470, 18);
    }

    public static string CachedString1756()
    {
        return CachedStrings[1756] ?? gkw(1756, 35488, 18);
    }

    public static string CachedString1757()
    {
        return CachedStrings[1757] ?? gkw(1757, 35506, 18);
    }

    public static string CachedString1758()
    {
        return CachedStrings[1758] ?? gkw(1758, 35524, 18);
    }

    public static string CachedString1759()
    {
        return CachedStrings[1759] ?? gkw(1759, 35542, 18);
    }

    public static string CachedString1760()
    {
        return CachedStrings[1760] ?? gkw(1760, 35560, 18);
    }

    public static string CachedString1761()
    {
        return CachedStrings[1761] ?? gkw(1761, 35578, 18);
    }

    public static string CachedString1762()
    {
        // Two 19-wide spans, 1762 and 1763, reach 35596 + 2 × 19 = 35634, the start of 1764.
        return CachedStrings[1762] ?? gkw(1762, 35596, 19);
    }

    public static string CachedString1763()
    {
        return CachedStrings[1763] ?? gkw(1763, 35615, 19);
    }

    public static string CachedString1764()
    {
        // Fifteen spans of 20 run from 1764 to 1778: 35634 + 15 × 20 = 35934, which is 1779's
        // start. In a long uniform run like this one, that product check quickly shows whether any
        // start is off.
        return CachedStrings[1764] ?? gkw(1764, 35634, 20);
    }

    public static string CachedString1765()
    {
        return CachedStrings[1765] ?? gkw(1765, 35654, 20);
    }

    public static string CachedString1766()
    {
        return CachedStrings[1766] ?? gkw(1766, 35674, 20);
    }

    public static string CachedString1767()
    {
        return CachedStrings[1767] ?? gkw(1767, 35694, 20);
    }

    public static string CachedString1768()
    {
        return CachedStrings[1768] ?? gkw(1768, 35714, 20);
    }

    public static string CachedString1769()
    {
        return CachedStrings[1769] ?? gkw(1769, 35734, 20);
    }

    public static string CachedString1770()
    {
        return CachedStrings[1770] ?? gkw(1770, 35754, 20);
    }

    public static string CachedString1771()
    {
        return CachedStrings[1771] ?? gkw(1771, 35774, 20);
    }

    public static string CachedString1772()
    {
        return CachedStrings[1772] ?? gkw(1772, 35794, 20);
    }

    public static string CachedString1773()
    {
        return CachedStrings[1773] ?? gkw(1773, 35814, 20);
    }

    public static string CachedString1774()
    {
        return CachedStrings[1774] ?? gkw(1774, 35834, 20);
    }

    public static string CachedString1775()
    {
        return CachedStrings[1775] ?? gkw(1775, 35854, 20);
    }

    public static string CachedString1776()
    {
        return CachedStrings[1776] ?? gkw(1776, 35874, 20);
    }

    public static string CachedString1777()
    {
        return CachedStrings[1777] ?? gkw(1777, 35894, 20);
    }

    public static string CachedString1778()
    {
        return CachedStrings[1778] ?? gkw(1778, 35914, 20);
    }

    public static string CachedString1779()
    {
        // Six 21-wide spans run from 1779 to 1784: 35934 + 6 × 21 = 36060, where the three 23-wide
        // spans start.
        return CachedStrings[1779] ?? gkw(1779, 35934, 21);
    }

    public static string CachedString1780()
    {
        return CachedStrings[1780] ?? gkw(1780, 35955, 21);
    }

    public static string CachedString1781()
    {
        return CachedStrings[1781] ?? gkw(1781, 35976, 21);
    }

    public static string CachedString1782()
    {
        return CachedStrings[1782] ?? gkw(1782, 35997, 21);
    }

    public static string CachedString1783()
    {
        return CachedStrings[1783] ?? gkw(1783, 36018, 21);
    }

    public static string CachedString1784()
    {
        return CachedStrings[1784] ?? gkw(1784, 36039, 21);
    }

    public static string CachedString1785()
    {
        // 36060 + 3 × 23 = 36129, which is the start of 1788. 1788 then takes 21 and ends at
        // 36150.
        return CachedStrings[1785] ?? gkw(1785, 36060, 23);
    }

    public static string CachedString1786()
    {
        return CachedStrings[1786] ?? gkw(1786, 36083, 23);
    }

    public static string CachedString1787()
    {
        return CachedStrings[1787] ?? gkw(1787, 36106, 23);
    }

    public static string CachedString1788()
    {
        return CachedStrings[1788] ?? gkw(1788, 36129, 21);
    }

    public static string CachedString1789()
    {
        // Three spans of 25 give 36150 + 75 = 36225, two spans of 26 then reach 36277, and six
        // more 25s reach 36427 at 1800.
        return CachedStrings[1789] ?? gkw(1789, 36150, 25);
    }

    public static string CachedString1790()
    {
        return CachedStrings[1790] ?? gkw(1790, 36175, 25);
    }

    public static string CachedString1791()
    {
        return CachedStrings[1791] ?? gkw(1791, 36200, 25);
    }

    public static string CachedString1792()
    {
        return CachedStrings[1792] ?? gkw(1792, 36225, 26);
    }

    public static string CachedString1793()
    {
        return CachedStrings[1793] ?? gkw(1793, 36251, 26);
    }

    public static string CachedString1794()
    {
        return CachedStrings[1794] ?? gkw(1794, 36277, 25);
    }

    public static string CachedString1795()
    {
        return CachedStrings[1795] ?? gkw(1795, 36302, 25);
    }

    public static string CachedString1796()
    {
        return CachedStrings[1796] ?? gkw(1796, 36327, 25);
    }

    public static string CachedString1797()
    {
        return CachedStrings[1797] ?? gkw(1797, 36352, 25);
    }

    public static string CachedString1798()
    {
        return CachedStrings[1798] ?? gkw(1798, 36377, 25);
    }

    public static string CachedString1799()
    {
        return CachedStrings[1799] ?? gkw(1799, 36402, 25);
    }

    public static string CachedString1800()
    {
        // A lone 23-wide span, 36427 + 23 = 36450, sits between runs of 25 and leads into 1801.
        return CachedStrings[1800] ?? gkw(1800, 36427, 23);
    }

    public static string CachedString1801()
    {
        return CachedStrings[1801] ?? gkw(1801, 36450, 25);
    }

    public static string CachedString1802()
    {
        return CachedStrings[1802] ?? gkw(1802, 36475, 25);
    }

    public static string CachedString1803()
    {
        // Four 26-wide spans from 36500 reach 36604. The single 25 at 1807 then brings the start
        // to 36629.
        return CachedStrings[1803] ?? gkw(1803, 36500, 26);
    }

    public static string CachedString1804()
    {
        return CachedStrings[1804] ?? gkw(1804, 36526, 26);
    }

    public static string CachedString1805()
    {
        return CachedStrings[1805] ?? gkw(1805, 36552, 26);
    }

    public static string CachedString1806()
    {
        return CachedStrings[1806] ?? gkw(1806, 36578, 26);
    }

    public static string CachedString1807()
    {
        return CachedStrings[1807] ?? gkw(1807, 36604, 25);
    }

    public static string CachedString1808()
    {
        // Fifteen spans of 26 cover 1808 to 1822: 36629 + 15 × 26 = 37019, the start of the 2-wide
        // run.
        return CachedStrings[1808] ?? gkw(1808, 36629, 26);
    }

    public static string CachedString1809()
    {
        return CachedStrings[1809] ?? gkw(1809, 36655, 26);
    }

    public static string CachedString1810()
    {
        return CachedStrings[1810] ?? gkw(1810, 36681, 26);
    }

    public static string CachedString1811()
    {
        return CachedStrings[1811] ?? gkw(1811, 36707, 26);
    }

    public static string CachedString1812()
    {
        return CachedStrings[1812] ?? gkw(1812, 36733, 26);
    }

    public static string CachedString1813()
    {
        return CachedStrings[1813] ?? gkw(1813, 36759, 26);
    }

    public static string CachedString1814()
    {
        return CachedStrings[1814] ?? gkw(1814, 36785, 26);
    }

    public static string CachedString1815()
    {
        return CachedStrings[1815] ?? gkw(1815, 36811, 26);
    }

    public static string CachedString1816()
    {
        return CachedStrings[1816] ?? gkw(1816, 36837, 26);
    }

    public static string CachedString1817()
    {
        return CachedStrings[1817] ?? gkw(1817, 36863, 26);
    }

    public static string CachedString1818()
    {
        return CachedStrings[1818] ?? gkw(1818, 36889, 26);
    }

    public static string CachedString1819()
    {
        return CachedStrings[1819] ?? gkw(1819, 36915, 26);
    }

    public static string CachedString1820()
    {
        return CachedStrings[1820] ?? gkw(1820, 36941, 26);
    }

    public static string CachedString1821()
    {
        return CachedStrings[1821] ?? gkw(1821, 36967, 26);
    }

    public static string CachedString1822()
    {
        return CachedStrings[1822] ?? gkw(1822, 36993, 26);
    }

    public static string CachedString1823()
    {
        // Five 2-wide spans, 1823 to 1827, each advance the start by only 2: 37019 + 10 = 37029.
        return CachedStrings[1823] ?? gkw(1823, 37019, 2);
    }

    public static string CachedString1824()
    {
        return CachedStrings[1824] ?? gkw(1824, 37021, 2);
    }

    public static string CachedString1825()
    {
        return CachedStrings[1825] ?? gkw(1825, 37023, 2);
    }

    public static string CachedString1826()
    {
        return CachedStrings[1826] ?? gkw(1826, 37025, 2);
    }

    public static string CachedString1827()
    {
        return CachedStrings[1827] ?? gkw(1827, 37027, 2);
    }

    public static string CachedString1828()
    {
        // Two 25s take 37029 to 37079. Six 26s from 1830 to 1835 then reach 37079 + 156 = 37235.
        return CachedStrings[1828] ?? gkw(1828, 37029, 25);
    }

    public static string CachedString1829()
    {
        return CachedStrings[1829] ?? gkw(1829, 37054, 25);
    }

    public static string CachedString1830()
    {
        return CachedStrings[1830] ?? gkw(1830, 37079, 26);
    }

    public static string CachedString1831()
    {
        return CachedStrings[1831] ?? gkw(1831, 37105, 26);
    }

    public static string CachedString1832()
    {
        return CachedStrings[1832] ?? gkw(1832, 37131, 26);
    }

    public static string CachedString1833()
    {
        return CachedStrings[1833] ?? gkw(1833, 37157, 26);
    }

    public static string CachedString1834()
    {
        return CachedStrings[1834] ?? gkw(1834, 37183, 26);
    }

    public static string CachedString1835()
    {
        return CachedStrings[1835] ?? gkw(1835, 37209, 26);
    }

    public static string CachedString1836()
    {
        // Six 23-wide spans, 1836 to 1841: 37235 + 6 × 23 = 37373.
        return CachedStrings[1836] ?? gkw(1836, 37235, 23);
    }

    public static string CachedString1837()
    {
        return CachedStrings[1837] ?? gkw(1837, 37258, 23);
    }

    public static string CachedString1838()
    {
        return CachedStrings[1838] ?? gkw(1838, 37281, 23);
    }

    public static string CachedString1839()
    {
        return CachedStrings[1839] ?? gkw(1839, 37304, 23);
    }

    public static string CachedString1840()
    {
        return CachedStrings[1840] ?? gkw(1840, 37327, 23);
    }

    public static string CachedString1841()
    {
        return CachedStrings[1841] ?? gkw(1841, 37350, 23);
    }

    public static string CachedString1842()
    {
        // Seven 12-wide spans, 1842 to 1848, end at 37373 + 84 = 37457, where three 13s begin.
        return CachedStrings[1842] ?? gkw(1842, 37373, 12);
    }

    public static string CachedString1843()
    {
        return CachedStrings[1843] ?? gkw(1843, 37385, 12);
    }

    public static string CachedString1844()
    {
        return CachedStrings[1844] ?? gkw(1844, 37397, 12);
    }

    public static string CachedString1845()
    {
        return CachedStrings[1845] ?? gkw(1845, 37409, 12);
    }

    public static string CachedString1846()
    {
        return CachedStrings[1846] ?? gkw(1846, 37421, 12);
    }

    public static string CachedString1847()
    {
        return CachedStrings[1847] ?? gkw(1847, 37433, 12);
    }

    public static string CachedString1848()
    {
        return CachedStrings[1848] ?? gkw(1848, 37445, 12);
    }

    public static string CachedString1849()
    {
        // Three 13-wide spans reach 37457 + 39 = 37496. The following 14, 18 and 20 reach 37510,
        // 37528 and 37548 in turn.
        return CachedStrings[1849] ?? gkw(1849, 37457, 13);
    }

    public static string CachedString1850()
    {
        return CachedStrings[1850] ?? gkw(1850, 37470, 13);
    }

    public static string CachedString1851()
    {
        return CachedStrings[1851] ?? gkw(1851, 37483, 13);
    }

    public static string CachedString1852()
    {
        return CachedStrings[1852] ?? gkw(1852, 37496, 14);
    }

    public static string CachedString1853()
    {
        return CachedStrings[1853] ?? gkw(1853, 37510, 18);
    }

    public static string CachedString1854()
    {
        return CachedStrings[1854] ?? gkw(1854, 37528, 20);
    }

    public static string CachedString1855()
    {
        // Six 25-wide spans, 1855 to 1860: 37548 + 150 = 37698. The 14 at 1861 then reaches 37712.
        return CachedStrings[1855] ?? gkw(1855, 37548, 25);
    }

    public static string CachedString1856()
    {
        return CachedStrings[1856] ?? gkw(1856, 37573, 25);
    }

    public static string CachedString1857()
    {
        return CachedStrings[1857] ?? gkw(1857, 37598, 25);
    }

    public static string CachedString1858()
    {
        return CachedStrings[1858] ?? gkw(1858, 37623, 25);
    }

    public static string CachedString1859()
    {
        return CachedStrings[1859] ?? gkw(1859, 37648, 25);
    }

    public static string CachedString1860()
    {
        return CachedStrings[1860] ?? gkw(1860, 37673, 25);
    }

    public static string CachedString1861()
    {
        return CachedStrings[1861] ?? gkw(1861, 37698, 14);
    }

    public static string CachedString1862()
    {
        // Fourteen 2-wide spans, 1862 to 1875, run from 37712 to 37712 + 28 = 37740.
        return CachedStrings[1862] ?? gkw(1862, 37712, 2);
    }

    public static string CachedString1863()
    {
        return CachedStrings[1863] ?? gkw(1863, 37714, 2);
    }

    public static string CachedString1864()
    {
        return CachedStrings[1864] ?? gkw(1864, 37716, 2);
    }

    public static string CachedString1865()
    {
        return CachedStrings[1865] ?? gkw(1865, 37718, 2);
    }

    public static string CachedString1866()
    {
        return CachedStrings[1866] ?? gkw(1866, 37720, 2);
    }

    public static string CachedString1867()
    {
        return CachedStrings[1867] ?? gkw(1867, 37722, 2);
    }

    public static string CachedString1868()
    {
        return CachedStrings[1868] ?? gkw(1868, 37724, 2);
    }

    public static string CachedString1869()
    {
        return CachedStrings[1869] ?? gkw(1869, 37726, 2);
    }

    public static string CachedString1870()
    {
        return CachedStrings[1870] ?? gkw(1870, 37728, 2);
    }

    public static string CachedString1871()
    {
        return CachedStrings[1871] ?? gkw(1871, 37730, 2);
    }

    public static string CachedString1872()
    {
        return CachedStrings[1872] ?? gkw(1872, 37732, 2);
    }

    public static string CachedString1873()
    {
        return CachedStrings[1873] ?? gkw(1873, 37734, 2);
    }

    public static string CachedString1874()
    {
        return CachedStrings[1874] ?? gkw(1874, 37736, 2);
    }

    public static string CachedString1875()
    {
        return CachedStrings[1875] ?? gkw(1875, 37738, 2);
    }

    public static string CachedString1876()
    {
        // The single 18-wide span here, 37740 + 18 = 37758, separates two runs of 2-wide spans, so
        // the second run does not continue the first run's starts.
        return CachedStrings[1876] ?? gkw(1876, 37740, 18);
    }

    public static string CachedString1877()
    {
        // Ten 2-wide spans, 1877 to 1886: 37758 + 20 = 37778.
        return CachedStrings[1877] ?? gkw(1877, 37758, 2);
    }

    public static string CachedString1878()
    {
        return CachedStrings[1878] ?? gkw(1878, 37760, 2);
    }

    public static string CachedString1879()
    {
        return CachedStrings[1879] ?? gkw(1879, 37762, 2);
    }

    public static string CachedString1880()
    {
        return CachedStrings[1880] ?? gkw(1880, 37764, 2);
    }

    public static string CachedString1881()
    {
        return CachedStrings[1881] ?? gkw(1881, 37766, 2);
    }

    public static string CachedString1882()
    {
        return CachedStrings[1882] ?? gkw(1882, 37768, 2);
    }

    public static string CachedString1883()
    {
        return CachedStrings[1883] ?? gkw(1883, 37770, 2);
    }

    public static string CachedString1884()
    {
        return CachedStrings[1884] ?? gkw(1884, 37772, 2);
    }

    public static string CachedString1885()
    {
        return CachedStrings[1885] ?? gkw(1885, 37774, 2);
    }

    public static string CachedString1886()
    {
        return CachedStrings[1886] ?? gkw(1886, 37776, 2);
    }

    public static string CachedString1887()
    {
        // Two 19-wide spans reach 37816. The next pair of 3s reaches 37822.
        return CachedStrings[1887] ?? gkw(1887, 37778, 19);
    }

    public static string CachedString1888()
    {
        return CachedStrings[1888] ?? gkw(1888, 37797, 19);
    }

    public static string CachedString1889()
    {
        return CachedStrings[1889] ?? gkw(1889, 37816, 3);
    }

    public static string CachedString1890()
    {
        return CachedStrings[1890] ?? gkw(1890, 37819, 3);
    }

    public static string CachedString1891()
    {
        // Three 4-wide spans, 1891 to 1893, reach 37834. The 3 at 1894 then ends at 37837.
        return CachedStrings[1891] ?? gkw(1891, 37822, 4);
    }

    public static string CachedString1892()
    {
        return CachedStrings[1892] ?? gkw(1892, 37826, 4);
    }

    public static string CachedString1893()
    {
        return CachedStrings[1893] ?? gkw(1893, 37830, 4);
    }

    public static string CachedString1894()
    {
        return CachedStrings[1894] ?? gkw(1894, 37834, 3);
    }

    public static string CachedString1895()
    {
        // The widths change at every entry here. 17, 7, 16, 4, 5, 17 and 16 take 37837 through
        // 37854, 37861, 37877, 37881, 37886 and 37903 to 37919.
        return CachedStrings[1895] ?? gkw(1895, 37837, 17);
    }

    public static string CachedString1896()
    {
        return CachedStrings[1896] ?? gkw(1896, 37854, 7);
    }

    public static string CachedString1897()
    {
        return CachedStrings[1897] ?? gkw(1897, 37861, 16);
    }

    public static string CachedString1898()
    {
        return CachedStrings[1898] ?? gkw(1898, 37877, 4);
    }

    public static string CachedString1899()
    {
        return CachedStrings[1899] ?? gkw(1899, 37881, 5);
    }

    public static string CachedString1900()
    {
        return CachedStrings[1900] ?? gkw(1900, 37886, 17);
    }

    public static string CachedString1901()
    {
        return CachedStrings[1901] ?? gkw(1901, 37903, 16);
    }

    public static string CachedString1902()
    {
        // Four 3-wide spans from 37919 end at 37931. The 21 at 1906 then reaches 37952.
        return CachedStrings[1902] ?? gkw(1902, 37919, 3);
    }

    public static string CachedString1903()
    {
        return CachedStrings[1903] ?? gkw(1903, 37922, 3);
    }

    public static string CachedString1904()
    {
        return CachedStrings[1904] ?? gkw(1904, 37925, 3);
    }

    public static string CachedString1905()
    {
        return CachedStrings[1905] ?? gkw(1905, 37928, 3);
    }

    public static string CachedString1906()
    {
        return CachedStrings[1906] ?? gkw(1906, 37931, 21);
    }

    public static string CachedString1907()
    {
        // Two 3s take the start to 37958 and two 4s to 37966. Four more 3s, 1911 to 1914, reach
        // 37978.
        return CachedStrings[1907] ?? gkw(1907, 37952, 3);
    }

    public static string CachedString1908()
    {
        return CachedStrings[1908] ?? gkw(1908, 37955, 3);
    }

    public static string CachedString1909()
    {
        return CachedStrings[1909] ?? gkw(1909, 37958, 4);
    }

    public static string CachedString1910()
    {
        return CachedStrings[1910] ?? gkw(1910, 37962, 4);
    }

    public static string CachedString1911()
    {
        return CachedStrings[1911] ?? gkw(1911, 37966, 3);
    }

    public static string CachedString1912()
    {
        return CachedStrings[1912] ?? gkw(1912, 37969, 3);
    }

    public static string CachedString1913()
    {
        return CachedStrings[1913] ?? gkw(1913, 37972, 3);
    }

    public static string CachedString1914()
    {
        return CachedStrings[1914] ?? gkw(1914, 37975, 3);
    }

    public static string CachedString1915()
    {
        // More mixed widths follow. 22, 21, 24, 28 and 18 step 37978 to 38000, 38021, 38045, 38073
        // and 38091.
        return CachedStrings[1915] ?? gkw(1915, 37978, 22);
    }

    public static string CachedString1916()
    {
        return CachedStrings[1916] ?? gkw(1916, 38000, 21);
    }

    public static string CachedString1917()
    {
        return CachedStrings[1917] ?? gkw(1917, 38021, 24);
    }

    public static string CachedString1918()
    {
        return CachedStrings[1918] ?? gkw(1918, 38045, 28);
    }

    public static string CachedString1919()
    {
        return CachedStrings[1919] ?? gkw(1919, 38073, 18);
    }

    public static string CachedString1920()
    {
        return CachedStrings[1920] ?? gkw(1920, 38091, 22);
    }

    public static string CachedString1921()
    {
        // Two 23-wide spans from 38113 reach 38159. The 15 at 1923 then reaches 38174.
        return CachedStrings[1921] ?? gkw(1921, 38113, 23);
    }

    public static string CachedString1922()
    {
        return CachedStrings[1922] ?? gkw(1922, 38136, 23);
    }

    public static string CachedString1923()
    {
        return CachedStrings[1923] ?? gkw(1923, 38159, 15);
    }

    public static string CachedString1924()
    {
        // Two 19s reach 38212. The 21 and 23 that follow give 38233 and 38256.
        return CachedStrings[1924] ?? gkw(1924, 38174, 19);
    }

    public static string CachedString1925()
    {
        return CachedStrings[1925] ?? gkw(1925, 38193, 19);
    }

    public static string CachedString1926()
    {
        return CachedStrings[1926] ?? gkw(1926, 38212, 21);
    }

    public static string CachedString1927()
    {
        return CachedStrings[1927] ?? gkw(1927, 38233, 23);
    }

    public static string CachedString1928()
    {
        // Alternating widths of 19, 20, 22, 20 and 22 carry 38256 to 38359, where the run of 24s
        // starts.
        return CachedStrings[1928] ?? gkw(1928, 38256, 19);
    }

    public static string CachedString1929()
    {
        return CachedStrings[1929] ?? gkw(1929, 38275, 20);
    }

    public static string CachedString1930()
    {
        return CachedStrings[1930] ?? gkw(1930, 38295, 22);
    }

    public static string CachedString1931()
    {
        return CachedStrings[1931] ?? gkw(1931, 38317, 20);
    }

    public static string CachedString1932()
    {
        return CachedStrings[1932] ?? gkw(1932, 38337, 22);
    }

    public static string CachedString1933()
    {
        // Four 24-wide spans, 1933 to 1936, reach 38359 + 96 = 38455.
        return CachedStrings[1933] ?? gkw(1933, 38359, 24);
    }

    public static string CachedString1934()
    {
        return CachedStrings[1934] ?? gkw(1934, 38383, 24);
    }

    public static string CachedString1935()
    {
        return CachedStrings[1935] ?? gkw(1935, 38407, 24);
    }

    public static string CachedString1936()
    {
        return CachedStrings[1936] ?? gkw(1936, 38431, 24);
    }

    public static string CachedString1937()
    {
        // Eight 25-wide spans, 1937 to 1944: 38455 + 200 = 38655.
        return CachedStrings[1937] ?? gkw(1937, 38455, 25);
    }

    public static string CachedString1938()
    {
        return CachedStrings[1938] ?? gkw(1938, 38480, 25);
    }

    public static string CachedString1939()
    {
        return CachedStrings[1939] ?? gkw(1939, 38505, 25);
    }

    public static string CachedString1940()
    {
        return CachedStrings[1940] ?? gkw(1940, 38530, 25);
    }

    public static string CachedString1941()
    {
        return CachedStrings[1941] ?? gkw(1941, 38555, 25);
    }

    public static string CachedString1942()
    {
        return CachedStrings[1942] ?? gkw(1942, 38580, 25);
    }

    public static string CachedString1943()
    {
        return CachedStrings[1943] ?? gkw(1943, 38605, 25);
    }

    public static string CachedString1944()
    {
        return CachedStrings[1944] ?? gkw(1944, 38630, 25);
    }

    public static string CachedString1945()
    {
        // Widths of 20, 22 and 20 step 38655 to 38675, 38697 and 38717.
        return CachedStrings[1945] ?? gkw(1945, 38655, 20);
    }

    public static string CachedString1946()
    {
        return CachedStrings[1946] ?? gkw(1946, 38675, 22);
    }

    public static string CachedString1947()
    {
        return CachedStrings[1947] ?? gkw(1947, 38697, 20);
    }

    public static string CachedString1948()
    {
        // Widths of 10, 9 and 15 at 1948 to 1950 reach 38727, 38736 and 38751.
        return CachedStrings[1948] ?? gkw(1948, 38717, 10);
    }

    public static string CachedString1949()
    {
        return CachedStrings[1949] ?? gkw(1949, 38727, 9);
    }

    public static string CachedString1950()
    {
        return CachedStrings[1950] ?? gkw(1950, 38736, 15);
    }

    public static string CachedString1951()
    {
        // Twenty-five 5-wide spans run from 1951 to 1975: 38751 + 125 = 38876, the start of 1976.
        return CachedStrings[1951] ?? gkw(1951, 38751, 5);
    }

    public static string CachedString1952()
    {
        return CachedStrings[1952] ?? gkw(1952, 38756, 5);
    }

    public static string CachedString1953()
    {
        return CachedStrings[1953] ?? gkw(1953, 38761, 5);
    }

    public static string CachedString1954()
    {
        return CachedStrings[1954] ?? gkw(1954, 38766, 5);
    }

    public static string CachedString1955()
    {
        return CachedStrings[1955] ?? gkw(1955, 38771, 5);
    }

    public static string CachedString1956()
    {
        return CachedStrings[1956] ?? gkw(1956, 38776, 5);
    }

    public static string CachedString1957()
    {
        return CachedStrings[1957] ?? gkw(1957, 38781, 5);
    }

    public static string CachedString1958()
    {
        return CachedStrings[1958] ?? gkw(1958, 38786, 5);
    }

    public static string CachedString1959()
    {
        return CachedStrings[1959] ?? gkw(1959, 38791, 5);
    }

    public static string CachedString1960()
    {
        return CachedStrings[1960] ?? gkw(1960, 38796, 5);
    }

    public static string CachedString1961()
    {
        return CachedStrings[1961] ?? gkw(1961, 38801, 5);
    }

    public static string CachedString1962()
    {
        return CachedStrings[1962] ?? gkw(1962, 38806, 5);
    }

    public static string CachedString1963()
    {
        return CachedStrings[1963] ?? gkw(1963, 38811, 5);
    }

    public static string CachedString1964()
    {
        return CachedStrings[1964] ?? gkw(1964, 38816, 5);
    }

    public static string CachedString1965()
    {
        return CachedStrings[1965] ?? gkw(1965, 38821, 5);
    }

    public static string CachedString1966()
    {
        return CachedStrings[1966] ?? gkw(1966, 38826, 5);
    }

    public static string CachedString1967()
    {
        return CachedStrings[1967] ?? gkw(1967, 38831, 5);
    }

    public static string CachedString1968()
    {
        return CachedStrings[1968] ?? gkw(1968, 38836, 5);
    }

    public static string CachedString1969()
    {
        return CachedStrings[1969] ?? gkw(1969, 38841, 5);
    }

    public static string CachedString1970()
    {
        return CachedStrings[1970] ?? gkw(1970, 38846, 5);
    }

    public static string CachedString1971()
    {
        return CachedStrings[1971] ?? gkw(1971, 38851, 5);
    }

    public static string CachedString1972()
    {
        return CachedStrings[1972] ?? gkw(1972, 38856, 5);
    }

    public static string CachedString1973()
    {
        return CachedStrings[1973] ?? gkw(1973, 38861, 5);
    }

    public static string CachedString1974()
    {
        return CachedStrings[1974] ?? gkw(1974, 38866, 5);
    }

    public static string CachedString1975()
    {
        return CachedStrings[1975] ?? gkw(1975, 38871, 5);
    }

    public static string CachedString1976()
    {
        // Three 6-wide spans reach 38894. The 7 at 1979 then ends at 38901.
        return CachedStrings[1976] ?? gkw(1976, 38876, 6);
    }

    public static string CachedString1977()
    {
        return CachedStrings[1977] ?? gkw(1977, 38882, 6);
    }

    public static string CachedString1978()
    {
        return CachedStrings[1978] ?? gkw(1978, 38888, 6);
    }

    public static string CachedString1979()
    {
        return CachedStrings[1979] ?? gkw(1979, 38894, 7);
    }

    public static string CachedString1980()
    {
        // Two 3s reach 38907 and three 5s reach 38922. The 7 at 1985 ends at 38929.
        return CachedStrings[1980] ?? gkw(1980, 38901, 3);
    }

    public static string CachedString1981()
    {
        return CachedStrings[1981] ?? gkw(1981, 38904, 3);
    }

    public static string CachedString1982()
    {
        return CachedStrings[1982] ?? gkw(1982, 38907, 5);
    }

    public static string CachedString1983()
    {
        return CachedStrings[1983] ?? gkw(1983, 38912, 5);
    }

    public static string CachedString1984()
    {
        return CachedStrings[1984] ?? gkw(1984, 38917, 5);
    }

    public static string CachedString1985()
    {
        return CachedStrings[1985] ?? gkw(1985, 38922, 7);
    }

    public static string CachedString1986()
    {
        // Widths of 19 and 21 step 38929 to 38948 and then 38969.
        return CachedStrings[1986] ?? gkw(1986, 38929, 19);
    }

    public static string CachedString1987()
    {
        return CachedStrings[1987] ?? gkw(1987, 38948, 21);
    }

    public static string CachedString1988()
    {
        // Three 3s reach 38978 and two 4s reach 38986. A single 3 then reaches 38989.
        return CachedStrings[1988] ?? gkw(1988, 38969, 3);
    }

    public static string CachedString1989()
    {
        return CachedStrings[1989] ?? gkw(1989, 38972, 3);
    }

    public static string CachedString1990()
    {
        return CachedStrings[1990] ?? gkw(1990, 38975, 3);
    }

    public static string CachedString1991()
    {
        return CachedStrings[1991] ?? gkw(1991, 38978, 4);
    }

    public static string CachedString1992()
    {
        return CachedStrings[1992] ?? gkw(1992, 38982, 4);
    }

    public static string CachedString1993()
    {
        return CachedStrings[1993] ?? gkw(1993, 38986, 3);
    }

    public static string CachedString1994()
    {
        // Three 5-wide spans, 1994 to 1996: 38989 + 15 = 39004.
        return CachedStrings[1994] ?? gkw(1994, 38989, 5);
    }

    public static string CachedString1995()
    {
        return CachedStrings[1995] ?? gkw(1995, 38994, 5);
    }

    public static string CachedString1996()
    {
        return CachedStrings[1996] ?? gkw(1996, 38999, 5);
    }

    public static string CachedString1997()
    {
        // Eleven 3-wide spans, 1997 to 2007: 39004 + 33 = 39037.
        return CachedStrings[1997] ?? gkw(1997, 39004, 3);
    }

    public static string CachedString1998()
    {
        return CachedStrings[1998] ?? gkw(1998, 39007, 3);
    }

    public static string CachedString1999()
    {
        return CachedStrings[1999] ?? gkw(1999, 39010, 3);
    }

    public static string CachedString2000()
    {
        return CachedStrings[2000] ?? gkw(2000, 39013, 3);
    }

    public static string CachedString2001()
    {
        return CachedStrings[2001] ?? gkw(2001, 39016, 3);
    }

    public static string CachedString2002()
    {
        return CachedStrings[2002] ?? gkw(2002, 39019, 3);
    }

    public static string CachedString2003()
    {
        return CachedStrings[2003] ?? gkw(2003, 39022, 3);
    }

    public static string CachedString2004()
    {
        return CachedStrings[2004] ?? gkw(2004, 39025, 3);
    }

    public static string CachedString2005()
    {
        return CachedStrings[2005] ?? gkw(2005, 39028, 3);
    }

    public static string CachedString2006()
    {
        return CachedStrings[2006] ?? gkw(2006, 39031, 3);
    }

    public static string CachedString2007()
    {
        return CachedStrings[2007] ?? gkw(2007, 39034, 3);
    }

    public static string CachedString2008()
    {
        // The 7 at 2008 reaches 39044. Four 3s, 2009 to 2012, then reach 39056.
        return CachedStrings[2008] ?? gkw(2008, 39037, 7);
    }

    public static string CachedString2009()
    {
        return CachedStrings[2009] ?? gkw(2009, 39044, 3);
    }

    public static string CachedString2010()
    {
        return CachedStrings[2010] ?? gkw(2010, 39047, 3);
    }

    public static string CachedString2011()
    {
        return CachedStrings[2011] ?? gkw(2011, 39050, 3);
    }

    public static string CachedString2012()
    {
        return CachedStrings[2012] ?? gkw(2012, 39053, 3);
    }

    public static string CachedString2013()
    {
        // The 13 reaches 39069, three 6s reach 39087, and the 11 at 2017 reaches 39098.
        return CachedStrings[2013] ?? gkw(2013, 39056, 13);
    }

    public static string CachedString2014()
    {
        return CachedStrings[2014] ?? gkw(2014, 39069, 6);
    }

    public static string CachedString2015()
    {
        return CachedStrings[2015] ?? gkw(2015, 39075, 6);
    }

    public static string CachedString2016()
    {
        return CachedStrings[2016] ?? gkw(2016, 39081, 6);
    }

    public static string CachedString2017()
    {
        return CachedStrings[2017] ?? gkw(2017, 39087, 11);
    }

    public static string CachedString2018()
    {
        // Twenty 4-wide spans, 2018 to 2037: 39098 + 80 = 39178.
        return CachedStrings[2018] ?? gkw(2018, 39098, 4);
    }

    public static string CachedString2019()
    {
        return CachedStrings[2019] ?? gkw(2019, 39102, 4);
    }

    public static string CachedString2020()
    {
        return CachedStrings[2020] ?? gkw(2020, 39106, 4);
    }

    public static string CachedString2021()
    {
        return CachedStrings[2021] ?? gkw(2021, 39110, 4);
    }

    public static string CachedString2022()
    {
        return CachedStrings[2022] ?? gkw(2022, 39114, 4);
    }

    public static string CachedString2023()
    {
        return CachedStrings[2023] ?? gkw(2023, 39118, 4);
    }

    public static string CachedString2024()
    {
        return CachedStrings[2024] ?? gkw(2024, 39122, 4);
    }

    public static string CachedString2025()
    {
        return CachedStrings[2025] ?? gkw(2025, 39126, 4);
    }

    public static string CachedString2026()
    {
        return CachedStrings[2026] ?? gkw(2026, 39130, 4);
    }

    public static string CachedString2027()
    {
        return CachedStrings[2027] ?? gkw(2027, 39134, 4);
    }

    public static string CachedString2028()
    {
        return CachedStrings[2028] ?? gkw(2028, 39138, 4);
    }

    public static string CachedString2029()
    {
        return CachedStrings[2029] ?? gkw(2029, 39142, 4);
    }

    public static string CachedString2030()
    {
        return CachedStrings[2030] ?? gkw(2030, 39146, 4);
    }

    public static string CachedString2031()
    {
        return CachedStrings[2031] ?? gkw(2031, 39150, 4);
    }

    public static string CachedString2032()
    {
        return CachedStrings[2032] ?? gkw(2032, 39154, 4);
    }

    public static string CachedString2033()
    {
        return CachedStrings[2033] ?? gkw(2033, 39158, 4);
    }

    public static string CachedString2034()
    {
        return CachedStrings[2034] ?? gkw(2034, 39162, 4);
    }

    public static string CachedString2035()
    {
        return CachedStrings[2035] ?? gkw(2035, 39166, 4);
    }

    public static string CachedString2036()
    {
        return CachedStrings[2036] ?? gkw(2036, 39170, 4);
    }

    public static string CachedString2037()
    {
        return CachedStrings[2037] ?? gkw(2037, 39174, 4);
    }

    public static string CachedString2038()
    {
        // Two 2-wide spans, 2038 and 2039, bring the start to 39182.
        return CachedStrings[2038] ?? gkw(2038, 39178, 2);
    }

    public static string CachedString2039()
    {
        return CachedStrings[2039] ?? gkw(2039, 39180, 2);
    }

    public static string CachedString2040()
    {
        // Three 26s reach 39260 and two 29s reach 39318. Four 31s, 2045 to 2048, then reach 39442.
        return CachedStrings[2040] ?? gkw(2040, 39182, 26);
    }

    public static string CachedString2041()
    {
        return CachedStrings[2041] ?? gkw(2041, 39208, 26);
    }

    public static string CachedString2042()
    {
        return CachedStrings[2042] ?? gkw(2042, 39234, 26);
    }

    public static string CachedString2043()
    {
        return CachedStrings[2043] ?? gkw(2043, 39260, 29);
    }

    public static string CachedString2044()
    {
        return CachedStrings[2044] ?? gkw(2044, 39289, 29);
    }

    public static string CachedString2045()
    {
        return CachedStrings[2045] ?? gkw(2045, 39318, 31);
    }

    public static string CachedString2046()
    {
        return CachedStrings[2046] ?? gkw(2046, 39349, 31);
    }

    public static string CachedString2047()
    {
        return CachedStrings[2047] ?? gkw(2047, 39380, 31);
    }

    public static string CachedString2048()
    {
        return CachedStrings[2048] ?? gkw(2048, 39411, 31);
    }

    public static string CachedString2049()
    {
        // This span is far wider than its neighbours, with a third argument of 309: 39442 + 309 =
        // 39751. The two numbers are handled like any other entry, so width alone changes nothing
        // in this accessor.
        return CachedStrings[2049] ?? gkw(2049, 39442, 309);
    }

    public static string CachedString2050()
    {
        // A 77-wide span, 39751 + 77 = 39828, sits between 309-wide spans. The pattern 309, 77,
        // 309, 309, 77 repeats from 2049 to 2053.
        return CachedStrings[2050] ?? gkw(2050, 39751, 77);
    }

    public static string CachedString2051()
    {
        return CachedStrings[2051] ?? gkw(2051, 39828, 309);
    }

    public static string CachedString2052()
    {
        // 40137 + 309 = 40446. The 77 at 2053 then reaches 40523.
        return CachedStrings[2052] ?? gkw(2052, 40137, 309);
    }

    public static string CachedString2053()
    {
        return CachedStrings[2053] ?? gkw(2053, 40446, 77);
    }

    public static string CachedString2054()
    {
        // This span is 308 wide, one less than the 309s around it: 40523 + 308 = 40831. Every
        // later start, from 2055 on, depends on that exact value.
        return CachedStrings[2054] ?? gkw(2054, 40523, 308);
    }

    public static string CachedString2055()
    {
        // 40831 + 309 = 41140, then the 77 at 2056 gives 41217 and the 309 at 2057 gives 41526.
        return CachedStrings[2055] ?? gkw(2055, 40831, 309);
    }

    public static string CachedString2056()
    {
        return CachedStrings[2056] ?? gkw(2056, 41140, 77);
    }

    public static string CachedString2057()
    {
        return CachedStrings[2057] ?? gkw(2057, 41217, 309);
    }

    public static string CachedString2058()
    {
        // Two 24s reach 41574, the 27 reaches 41601, the 16 reaches 41617 and the 15 reaches
        // 41632.
        return CachedStrings[2058] ?? gkw(2058, 41526, 24);
    }

    public static string CachedString2059()
    {
        return CachedStrings[2059] ?? gkw(2059, 41550, 24);
    }

    public static string CachedString2060()
    {
        return CachedStrings[2060] ?? gkw(2060, 41574, 27);
    }

    public static string CachedString2061()
    {
        return CachedStrings[2061] ?? gkw(2061, 41601, 16);
    }

    public static string CachedString2062()
    {
        return CachedStrings[2062] ?? gkw(2062, 41617, 15);
    }

    public static string CachedString2063()
    {
        // The lone 2-wide span at 2063 moves the start from 41632 to 41634.
        return CachedStrings[2063] ?? gkw(2063, 41632, 2);
    }

    public static string CachedString2064()
    {
        // Widths of 24, 28 and 31 step 41634 to 41658, 41686 and 41717.
        return CachedStrings[2064] ?? gkw(2064, 41634, 24);
    }

    public static string CachedString2065()
    {
        return CachedStrings[2065] ?? gkw(2065, 41658, 28);
    }

    public static string CachedString2066()
    {
        return CachedStrings[2066] ?? gkw(2066, 41686, 31);
    }

    public static string CachedString2067()
    {
        // 2067 is the highest index used here, so CachedStrings must hold a slot at 2067 or the
        // read fails before gkw is reached. The final span ends at 41717 + 48 = 41765.
        return CachedStrings[2067] ?? gkw(2067, 41717, 48);
    }
}
