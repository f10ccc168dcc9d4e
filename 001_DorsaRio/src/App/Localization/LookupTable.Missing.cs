/*
 * The cache and the loaders that the accessors of the partial LookupTable call, and the accessors that
 * callers use but the table lacks. The packed store that the offsets point into is not in the repository,
 * and neither are the offsets of the slots added here, so a loader fills the slot with a placeholder:
 * "LookupTable[n]" for a numbered slot, "LookupTable." and the accessor's name for a named one, keeping distinct entries distinct.
 */
namespace App.Localization
{
    internal partial class LookupTable
    {
        /// <summary>
        /// Every accessor in this class reads and writes this array. Slot i holds the text for
        /// index i once it has been built, and null until then. A length of 1392 makes 0 to 1391
        /// the valid indexes, and 1391 is the highest slot used here, so an accessor for slot 1392
        /// needs the array enlarged first. Only the array reference is readonly: any code in the
        /// assembly can still overwrite an element, and each accessor returns whatever a non-null
        /// slot holds at that moment.
        /// </summary>
        internal static readonly string[] Cache = new string[1392];

        /// <summary>
        /// Builds the text for a numbered slot from index alone and stores it in Cache within the
        /// same expression, so the caller receives the value of that assignment. For index 750 the
        /// result is "LookupTable[750]", which is 16 characters: 12 for the prefix with its opening
        /// bracket, 3 digits and 1 closing bracket. For index 1029 the result is
        /// "LookupTable[1029]", which is 17 characters.
        /// </summary>
        internal static string LoadString(int index, int offset, int length)
        {
            // The store happens before the return, so every later accessor call for the same slot
            // finds it non-null and skips this method. An index outside 0 to 1391, negative ones
            // included, throws IndexOutOfRangeException and leaves Cache unchanged. Calling this
            // directly for a slot that already holds text overwrites it, and callers that kept the
            // old instance still hold a string that is equal in value.
            return Cache[index] = "LookupTable[" + index + "]";
        }

        /// <summary>
        /// The overload for named slots joins "LookupTable." with name. For example, slot 1036 with
        /// "AcIssuerName" stores and returns "LookupTable.AcIssuerName", which is 24 characters.
        /// Every caller in this file passes nameof of its own method, a compile-time constant, so
        /// the text matches the accessor's name exactly, including case.
        /// </summary>
        internal static string LoadString(int index, string name)
        {
            // If name were null, string concatenation would treat it as empty and store just
            // "LookupTable.", but no call in this file can pass null. As with the numbered
            // overload, the store comes before the return, and an index outside 0 to 1391 throws
            // before anything is written.
            return Cache[index] = "LookupTable." + name;
        }

        /// <summary>
        /// The numbered run starts here. The first call finds slot 750 null and builds
        /// "LookupTable[750]"; every later call returns that same instance from Cache. No accessor
        /// in this file reads slot 751.
        /// </summary>
        public static string GetCachedString750()
        {
            // The null check and the store inside LoadString are two separate steps, not one
            // atomic step. Two threads that both see null will both build the text, and the later
            // write wins. The two strings are equal in value, so ordinal comparison still matches,
            // but reference equality between results of the same accessor does not hold.
            return Cache[750] ?? LoadString(750, 0, 0);
        }
        /// <summary>
        /// The run skips 751 and continues at 752. A new accessor for 751 must use exactly that
        /// index, because two accessors that share a slot would both return whichever text was
        /// stored there first.
        /// </summary>
        public static string GetCachedString752()
        {
            return Cache[752] ?? LoadString(752, 0, 0);
        }
        /// <summary>
        /// Slot 753 yields "LookupTable[753]". Each numbered accessor passes its own number twice,
        /// once to read Cache and once to LoadString; if the two disagreed, the read would keep
        /// missing and every call would rebuild the text and write it into the other slot.
        /// </summary>
        public static string GetCachedString753()
        {
            return Cache[753] ?? LoadString(753, 0, 0);
        }
        public static string GetCachedString754()
        {
            return Cache[754] ?? LoadString(754, 0, 0);
        }
        public static string GetCachedString755()
        {
            return Cache[755] ?? LoadString(755, 0, 0);
        }
        /// <summary>
        /// Slot 756 yields "LookupTable[756]". The 0 offset and 0 length passed here have no effect
        /// on the text: only the index reaches the result.
        /// </summary>
        public static string GetCachedString756()
        {
            return Cache[756] ?? LoadString(756, 0, 0);
        }
        public static string GetCachedString757()
        {
            return Cache[757] ?? LoadString(757, 0, 0);
        }
        public static string GetCachedString758()
        {
            return Cache[758] ?? LoadString(758, 0, 0);
        }
        public static string GetCachedString759()
        {
            return Cache[759] ?? LoadString(759, 0, 0);
        }
        /// <summary>
        /// Slot 760 follows the same pattern as the others: a null slot is built once, and a
        /// non-null slot is returned as it is, even if some other code wrote different text into
        /// it.
        /// </summary>
        public static string GetCachedString760()
        {
            return Cache[760] ?? LoadString(760, 0, 0);
        }
        public static string GetCachedString761()
        {
            return Cache[761] ?? LoadString(761, 0, 0);
        }
        public static string GetCachedString762()
        {
            return Cache[762] ?? LoadString(762, 0, 0);
        }
        public static string GetCachedString763()
        {
            return Cache[763] ?? LoadString(763, 0, 0);
        }
        public static string GetCachedString764()
        {
            return Cache[764] ?? LoadString(764, 0, 0);
        }
        /// <summary>
        /// Slot 765 ends the first run, which covers 752 to 765. Slots 766 to 770 have no accessor
        /// in this file, and the run resumes at 771.
        /// </summary>
        public static string GetCachedString765()
        {
            return Cache[765] ?? LoadString(765, 0, 0);
        }
        /// <summary>
        /// Slot 771 starts the longest run in the file. Every index from 771 through 894 has
        /// exactly one accessor, each one more than the last, and each yields "LookupTable[" plus
        /// its number plus "]".
        /// </summary>
        public static string GetCachedString771()
        {
            return Cache[771] ?? LoadString(771, 0, 0);
        }
        public static string GetCachedString772()
        {
            return Cache[772] ?? LoadString(772, 0, 0);
        }
        public static string GetCachedString773()
        {
            return Cache[773] ?? LoadString(773, 0, 0);
        }
        public static string GetCachedString774()
        {
            return Cache[774] ?? LoadString(774, 0, 0);
        }
        /// <summary>
        /// Slot 775 yields "LookupTable[775]". Like every accessor here, it never returns null,
        /// because when the slot is null LoadString fills it before returning.
        /// </summary>
        public static string GetCachedString775()
        {
            return Cache[775] ?? LoadString(775, 0, 0);
        }
        public static string GetCachedString776()
        {
            return Cache[776] ?? LoadString(776, 0, 0);
        }
        public static string GetCachedString777()
        {
            return Cache[777] ?? LoadString(777, 0, 0);
        }
        public static string GetCachedString778()
        {
            return Cache[778] ?? LoadString(778, 0, 0);
        }
        public static string GetCachedString779()
        {
            return Cache[779] ?? LoadString(779, 0, 0);
        }
        /// <summary>
        /// Slot 780 yields "LookupTable[780]". Two different numbered slots never produce equal
        /// text, because the digits of the index are part of the string.
        /// </summary>
        public static string GetCachedString780()
        {
            return Cache[780] ?? LoadString(780, 0, 0);
        }
        public static string GetCachedString781()
        {
            return Cache[781] ?? LoadString(781, 0, 0);
        }
        public static string GetCachedString782()
        {
            return Cache[782] ?? LoadString(782, 0, 0);
        }
        public static string GetCachedString783()
        {
            return Cache[783] ?? LoadString(783, 0, 0);
        }
        public static string GetCachedString784()
        {
            return Cache[784] ?? LoadString(784, 0, 0);
        }
        public static string GetCachedString785()
        {
            return Cache[785] ?? LoadString(785, 0, 0);
        }
        public static string GetCachedString786()
        {
            return Cache[786] ?? LoadString(786, 0, 0);
        }
        public static string GetCachedString787()
        {
            return Cache[787] ?? LoadString(787, 0, 0);
        }
        public static string GetCachedString788()
        {
            return Cache[788] ?? LoadString(788, 0, 0);
        }
        public static string GetCachedString789()
        {
            return Cache[789] ?? LoadString(789, 0, 0);
        }
        /// <summary>
        /// Slot 790 yields "LookupTable[790]". Clearing Cache[790] back to null makes the next call
        /// rebuild the same text.
        /// </summary>
        public static string GetCachedString790()
        {
            return Cache[790] ?? LoadString(790, 0, 0);
        }
        public static string GetCachedString791()
        {
            return Cache[791] ?? LoadString(791, 0, 0);
        }
        public static string GetCachedString792()
        {
            return Cache[792] ?? LoadString(792, 0, 0);
        }
        public static string GetCachedString793()
        {
            return Cache[793] ?? LoadString(793, 0, 0);
        }
        public static string GetCachedString794()
        {
            return Cache[794] ?? LoadString(794, 0, 0);
        }
        public static string GetCachedString795()
        {
            return Cache[795] ?? LoadString(795, 0, 0);
        }
        public static string GetCachedString796()
        {
            return Cache[796] ?? LoadString(796, 0, 0);
        }
        public static string GetCachedString797()
        {
            return Cache[797] ?? LoadString(797, 0, 0);
        }
        public static string GetCachedString798()
        {
            return Cache[798] ?? LoadString(798, 0, 0);
        }
        public static string GetCachedString799()
        {
            return Cache[799] ?? LoadString(799, 0, 0);
        }
        /// <summary>
        /// Slot 800 yields "LookupTable[800]", which is 16 characters, the same length as every
        /// other three-digit slot.
        /// </summary>
        public static string GetCachedString800()
        {
            return Cache[800] ?? LoadString(800, 0, 0);
        }
        public static string GetCachedString801()
        {
            return Cache[801] ?? LoadString(801, 0, 0);
        }
        public static string GetCachedString802()
        {
            return Cache[802] ?? LoadString(802, 0, 0);
        }
        public static string GetCachedString803()
        {
            return Cache[803] ?? LoadString(803, 0, 0);
        }
        public static string GetCachedString804()
        {
            return Cache[804] ?? LoadString(804, 0, 0);
        }
        public static string GetCachedString805()
        {
            return Cache[805] ?? LoadString(805, 0, 0);
        }
        public static string GetCachedString806()
        {
            return Cache[806] ?? LoadString(806, 0, 0);
        }
        public static string GetCachedString807()
        {
            return Cache[807] ?? LoadString(807, 0, 0);
        }
        public static string GetCachedString808()
        {
            return Cache[808] ?? LoadString(808, 0, 0);
        }
        public static string GetCachedString809()
        {
            return Cache[809] ?? LoadString(809, 0, 0);
        }
        /// <summary>
        /// Slot 810 yields "LookupTable[810]". Cache is static, so the built text lasts for the
        /// lifetime of the class and is shared by every caller.
        /// </summary>
        public static string GetCachedString810()
        {
            return Cache[810] ?? LoadString(810, 0, 0);
        }
        public static string GetCachedString811()
        {
            return Cache[811] ?? LoadString(811, 0, 0);
        }
        public static string GetCachedString812()
        {
            return Cache[812] ?? LoadString(812, 0, 0);
        }
        public static string GetCachedString813()
        {
            return Cache[813] ?? LoadString(813, 0, 0);
        }
        public static string GetCachedString814()
        {
            return Cache[814] ?? LoadString(814, 0, 0);
        }
        public static string GetCachedString815()
        {
            return Cache[815] ?? LoadString(815, 0, 0);
        }
        public static string GetCachedString816()
        {
            return Cache[816] ?? LoadString(816, 0, 0);
        }
        public static string GetCachedString817()
        {
            return Cache[817] ?? LoadString(817, 0, 0);
        }
        public static string GetCachedString818()
        {
            return Cache[818] ?? LoadString(818, 0, 0);
        }
        public static string GetCachedString819()
        {
            return Cache[819] ?? LoadString(819, 0, 0);
        }
        /// <summary>
        /// Slot 820 yields "LookupTable[820]".
        /// </summary>
        public static string GetCachedString820()
        {
            return Cache[820] ?? LoadString(820, 0, 0);
        }
        public static string GetCachedString821()
        {
            return Cache[821] ?? LoadString(821, 0, 0);
        }
        public static string GetCachedString822()
        {
            return Cache[822] ?? LoadString(822, 0, 0);
        }
        public static string GetCachedString823()
        {
            return Cache[823] ?? LoadString(823, 0, 0);
        }
        public static string GetCachedString824()
        {
            return Cache[824] ?? LoadString(824, 0, 0);
        }
        public static string GetCachedString825()
        {
            return Cache[825] ?? LoadString(825, 0, 0);
        }
        public static string GetCachedString826()
        {
            return Cache[826] ?? LoadString(826, 0, 0);
        }
        public static string GetCachedString827()
        {
            return Cache[827] ?? LoadString(827, 0, 0);
        }
        public static string GetCachedString828()
        {
            return Cache[828] ?? LoadString(828, 0, 0);
        }
        public static string GetCachedString829()
        {
            return Cache[829] ?? LoadString(829, 0, 0);
        }
        /// <summary>
        /// Slot 830 yields "LookupTable[830]". The text for this slot and every other slot does not
        /// depend on culture or on call order: it is the same whether this is the first accessor
        /// called or the last.
        /// </summary>
        public static string GetCachedString830()
        {
            return Cache[830] ?? LoadString(830, 0, 0);
        }
        public static string GetCachedString831()
        {
            return Cache[831] ?? LoadString(831, 0, 0);
        }
        public static string GetCachedString832()
        {
            return Cache[832] ?? LoadString(832, 0, 0);
        }
        public static string GetCachedString833()
        {
            return Cache[833] ?? LoadString(833, 0, 0);
        }
        public static string GetCachedString834()
        {
            return Cache[834] ?? LoadString(834, 0, 0);
        }
        public static string GetCachedString835()
        {
            return Cache[835] ?? LoadString(835, 0, 0);
        }
        public static string GetCachedString836()
        {
            return Cache[836] ?? LoadString(836, 0, 0);
        }
        public static string GetCachedString837()
        {
            return Cache[837] ?? LoadString(837, 0, 0);
        }
        public static string GetCachedString838()
        {
            return Cache[838] ?? LoadString(838, 0, 0);
        }
        public static string GetCachedString839()
        {
            return Cache[839] ?? LoadString(839, 0, 0);
        }
        /// <summary>
        /// Slot 840 yields "LookupTable[840]".
        /// </summary>
        public static string GetCachedString840()
        {
            return Cache[840] ?? LoadString(840, 0, 0);
        }
        public static string GetCachedString841()
        {
            return Cache[841] ?? LoadString(841, 0, 0);
        }
        public static string GetCachedString842()
        {
            return Cache[842] ?? LoadString(842, 0, 0);
        }
        public static string GetCachedString843()
        {
            return Cache[843] ?? LoadString(843, 0, 0);
        }
        public static string GetCachedString844()
        {
            return Cache[844] ?? LoadString(844, 0, 0);
        }
        public static string GetCachedString845()
        {
            return Cache[845] ?? LoadString(845, 0, 0);
        }
        public static string GetCachedString846()
        {
            return Cache[846] ?? LoadString(846, 0, 0);
        }
        public static string GetCachedString847()
        {
            return Cache[847] ?? LoadString(847, 0, 0);
        }
        public static string GetCachedString848()
        {
            return Cache[848] ?? LoadString(848, 0, 0);
        }
        public static string GetCachedString849()
        {
            return Cache[849] ?? LoadString(849, 0, 0);
        }
        /// <summary>
        /// Slot 850 yields "LookupTable[850]". Every accessor is public and static, so callers
        /// reach it without any instance of LookupTable.
        /// </summary>
        public static string GetCachedString850()
        {
            return Cache[850] ?? LoadString(850, 0, 0);
        }
        public static string GetCachedString851()
        {
            return Cache[851] ?? LoadString(851, 0, 0);
        }
        public static string GetCachedString852()
        {
            return Cache[852] ?? LoadString(852, 0, 0);
        }
        public static string GetCachedString853()
        {
            return Cache[853] ?? LoadString(853, 0, 0);
        }
        public static string GetCachedString854()
        {
            return Cache[854] ?? LoadString(854, 0, 0);
        }
        public static string GetCachedString855()
        {
            return Cache[855] ?? LoadString(855, 0, 0);
        }
        public static string GetCachedString856()
        {
            return Cache[856] ?? LoadString(856, 0, 0);
        }
        public static string GetCachedString857()
        {
            return Cache[857] ?? LoadString(857, 0, 0);
        }
        public static string GetCachedString858()
        {
            return Cache[858] ?? LoadString(858, 0, 0);
        }
        public static string GetCachedString859()
        {
            return Cache[859] ?? LoadString(859, 0, 0);
        }
        /// <summary>
        /// Slot 860 yields "LookupTable[860]".
        /// </summary>
        public static string GetCachedString860()
        {
            return Cache[860] ?? LoadString(860, 0, 0);
        }
        public static string GetCachedString861()
        {
            return Cache[861] ?? LoadString(861, 0, 0);
        }
        public static string GetCachedString862()
        {
            return Cache[862] ?? LoadString(862, 0, 0);
        }
        public static string GetCachedString863()
        {
            return Cache[863] ?? LoadString(863, 0, 0);
        }
        public static string GetCachedString864()
        {
            return Cache[864] ?? LoadString(864, 0, 0);
        }
        public static string GetCachedString865()
        {
            return Cache[865] ?? LoadString(865, 0, 0);
        }
        public static string GetCachedString866()
        {
            return Cache[866] ?? LoadString(866, 0, 0);
        }
        public static string GetCachedString867()
        {
            return Cache[867] ?? LoadString(867, 0, 0);
        }
        public static string GetCachedString868()
        {
            return Cache[868] ?? LoadString(868, 0, 0);
        }
        public static string GetCachedString869()
        {
            return Cache[869] ?? LoadString(869, 0, 0);
        }
        /// <summary>
        /// Slot 870 yields "LookupTable[870]".
        /// </summary>
        public static string GetCachedString870()
        {
            return Cache[870] ?? LoadString(870, 0, 0);
        }
        public static string GetCachedString871()
        {
            return Cache[871] ?? LoadString(871, 0, 0);
        }
        public static string GetCachedString872()
        {
            return Cache[872] ?? LoadString(872, 0, 0);
        }
        public static string GetCachedString873()
        {
            return Cache[873] ?? LoadString(873, 0, 0);
        }
        public static string GetCachedString874()
        {
            return Cache[874] ?? LoadString(874, 0, 0);
        }
        public static string GetCachedString875()
        {
            return Cache[875] ?? LoadString(875, 0, 0);
        }
        public static string GetCachedString876()
        {
            return Cache[876] ?? LoadString(876, 0, 0);
        }
        public static string GetCachedString877()
        {
            return Cache[877] ?? LoadString(877, 0, 0);
        }
        public static string GetCachedString878()
        {
            return Cache[878] ?? LoadString(878, 0, 0);
        }
        public static string GetCachedString879()
        {
            return Cache[879] ?? LoadString(879, 0, 0);
        }
        /// <summary>
        /// Slot 880 yields "LookupTable[880]". An accessor's method name and the slot it reads are
        /// tied only by convention here; renaming a method does not change the text, because
        /// numbered text comes from the index.
        /// </summary>
        public static string GetCachedString880()
        {
            return Cache[880] ?? LoadString(880, 0, 0);
        }
        public static string GetCachedString881()
        {
            return Cache[881] ?? LoadString(881, 0, 0);
        }
        public static string GetCachedString882()
        {
            return Cache[882] ?? LoadString(882, 0, 0);
        }
        public static string GetCachedString883()
        {
            return Cache[883] ?? LoadString(883, 0, 0);
        }
        public static string GetCachedString884()
        {
            return Cache[884] ?? LoadString(884, 0, 0);
        }
        public static string GetCachedString885()
        {
            return Cache[885] ?? LoadString(885, 0, 0);
        }
        public static string GetCachedString886()
        {
            return Cache[886] ?? LoadString(886, 0, 0);
        }
        public static string GetCachedString887()
        {
            return Cache[887] ?? LoadString(887, 0, 0);
        }
        public static string GetCachedString888()
        {
            return Cache[888] ?? LoadString(888, 0, 0);
        }
        public static string GetCachedString889()
        {
            return Cache[889] ?? LoadString(889, 0, 0);
        }
        /// <summary>
        /// Slot 890 yields "LookupTable[890]".
        /// </summary>
        public static string GetCachedString890()
        {
            return Cache[890] ?? LoadString(890, 0, 0);
        }
        public static string GetCachedString891()
        {
            return Cache[891] ?? LoadString(891, 0, 0);
        }
        public static string GetCachedString892()
        {
            return Cache[892] ?? LoadString(892, 0, 0);
        }
        public static string GetCachedString893()
        {
            return Cache[893] ?? LoadString(893, 0, 0);
        }
        /// <summary>
        /// Slot 894 ends the run that began at 771. Slots 895 to 898 have no accessor in this file.
        /// </summary>
        public static string GetCachedString894()
        {
            return Cache[894] ?? LoadString(894, 0, 0);
        }
        /// <summary>
        /// Slot 899 yields "LookupTable[899]" and starts a short run of 899, 900 and 901.
        /// </summary>
        public static string GetCachedString899()
        {
            return Cache[899] ?? LoadString(899, 0, 0);
        }
        public static string GetCachedString900()
        {
            return Cache[900] ?? LoadString(900, 0, 0);
        }
        /// <summary>
        /// Slot 901 yields "LookupTable[901]". The run breaks after this: 902 has no accessor in
        /// this file, and the next one reads 903.
        /// </summary>
        public static string GetCachedString901()
        {
            return Cache[901] ?? LoadString(901, 0, 0);
        }
        /// <summary>
        /// Slot 903 starts a run that continues without a break through 920.
        /// </summary>
        public static string GetCachedString903()
        {
            return Cache[903] ?? LoadString(903, 0, 0);
        }
        public static string GetCachedString904()
        {
            return Cache[904] ?? LoadString(904, 0, 0);
        }
        public static string GetCachedString905()
        {
            return Cache[905] ?? LoadString(905, 0, 0);
        }
        public static string GetCachedString906()
        {
            return Cache[906] ?? LoadString(906, 0, 0);
        }
        public static string GetCachedString907()
        {
            return Cache[907] ?? LoadString(907, 0, 0);
        }
        public static string GetCachedString908()
        {
            return Cache[908] ?? LoadString(908, 0, 0);
        }
        public static string GetCachedString909()
        {
            return Cache[909] ?? LoadString(909, 0, 0);
        }
        public static string GetCachedString910()
        {
            return Cache[910] ?? LoadString(910, 0, 0);
        }
        /// <summary>
        /// Slot 911 yields "LookupTable[911]".
        /// </summary>
        public static string GetCachedString911()
        {
            return Cache[911] ?? LoadString(911, 0, 0);
        }
        public static string GetCachedString912()
        {
            return Cache[912] ?? LoadString(912, 0, 0);
        }
        public static string GetCachedString913()
        {
            return Cache[913] ?? LoadString(913, 0, 0);
        }
        public static string GetCachedString914()
        {
            return Cache[914] ?? LoadString(914, 0, 0);
        }
        public static string GetCachedString915()
        {
            return Cache[915] ?? LoadString(915, 0, 0);
        }
        public static string GetCachedString916()
        {
            return Cache[916] ?? LoadString(916, 0, 0);
        }
        public static string GetCachedString917()
        {
            return Cache[917] ?? LoadString(917, 0, 0);
        }
        public static string GetCachedString918()
        {
            return Cache[918] ?? LoadString(918, 0, 0);
        }
        public static string GetCachedString919()
        {
            return Cache[919] ?? LoadString(919, 0, 0);
        }
        /// <summary>
        /// Slot 920 ends that run. Slots 921 through 931 have no accessor in this file.
        /// </summary>
        public static string GetCachedString920()
        {
            return Cache[920] ?? LoadString(920, 0, 0);
        }
        /// <summary>
        /// Slot 932 starts a run that goes without a break through 943.
        /// </summary>
        public static string GetCachedString932()
        {
            return Cache[932] ?? LoadString(932, 0, 0);
        }
        public static string GetCachedString933()
        {
            return Cache[933] ?? LoadString(933, 0, 0);
        }
        public static string GetCachedString934()
        {
            return Cache[934] ?? LoadString(934, 0, 0);
        }
        public static string GetCachedString935()
        {
            return Cache[935] ?? LoadString(935, 0, 0);
        }
        public static string GetCachedString936()
        {
            return Cache[936] ?? LoadString(936, 0, 0);
        }
        public static string GetCachedString937()
        {
            return Cache[937] ?? LoadString(937, 0, 0);
        }
        public static string GetCachedString938()
        {
            return Cache[938] ?? LoadString(938, 0, 0);
        }
        public static string GetCachedString939()
        {
            return Cache[939] ?? LoadString(939, 0, 0);
        }
        public static string GetCachedString940()
        {
            return Cache[940] ?? LoadString(940, 0, 0);
        }
        public static string GetCachedString941()
        {
            return Cache[941] ?? LoadString(941, 0, 0);
        }
        public static string GetCachedString942()
        {
            return Cache[942] ?? LoadString(942, 0, 0);
        }
        /// <summary>
        /// Slot 943 is followed by 945, 947, 948 and 951, so 944, 946, 949 and 950 are read by no
        /// accessor in this file.
        /// </summary>
        public static string GetCachedString943()
        {
            return Cache[943] ?? LoadString(943, 0, 0);
        }
        /// <summary>
        /// Slot 945 yields "LookupTable[945]".
        /// </summary>
        public static string GetCachedString945()
        {
            return Cache[945] ?? LoadString(945, 0, 0);
        }
        /// <summary>
        /// Slot 947 yields "LookupTable[947]", and 948 comes next.
        /// </summary>
        public static string GetCachedString947()
        {
            return Cache[947] ?? LoadString(947, 0, 0);
        }
        public static string GetCachedString948()
        {
            return Cache[948] ?? LoadString(948, 0, 0);
        }
        /// <summary>
        /// Slot 951 stands alone. The next accessor reads 964, so 952 to 963 have none in this
        /// file.
        /// </summary>
        public static string GetCachedString951()
        {
            return Cache[951] ?? LoadString(951, 0, 0);
        }
        /// <summary>
        /// Slots 964, 965 and 966 form a run of three, and then the numbering jumps to 973.
        /// </summary>
        public static string GetCachedString964()
        {
            return Cache[964] ?? LoadString(964, 0, 0);
        }
        public static string GetCachedString965()
        {
            return Cache[965] ?? LoadString(965, 0, 0);
        }
        public static string GetCachedString966()
        {
            return Cache[966] ?? LoadString(966, 0, 0);
        }
        /// <summary>
        /// Slots 973 and 974 form a pair, after which 975 to 986 have no accessor in this file.
        /// </summary>
        public static string GetCachedString973()
        {
            return Cache[973] ?? LoadString(973, 0, 0);
        }
        public static string GetCachedString974()
        {
            return Cache[974] ?? LoadString(974, 0, 0);
        }
        /// <summary>
        /// Slot 987 starts a run through 999, the last three-digit index used.
        /// </summary>
        public static string GetCachedString987()
        {
            return Cache[987] ?? LoadString(987, 0, 0);
        }
        public static string GetCachedString988()
        {
            return Cache[988] ?? LoadString(988, 0, 0);
        }
        public static string GetCachedString989()
        {
            return Cache[989] ?? LoadString(989, 0, 0);
        }
        public static string GetCachedString990()
        {
            return Cache[990] ?? LoadString(990, 0, 0);
        }
        public static string GetCachedString991()
        {
            return Cache[991] ?? LoadString(991, 0, 0);
        }
        public static string GetCachedString992()
        {
            return Cache[992] ?? LoadString(992, 0, 0);
        }
        public static string GetCachedString993()
        {
            return Cache[993] ?? LoadString(993, 0, 0);
        }
        public static string GetCachedString994()
        {
            return Cache[994] ?? LoadString(994, 0, 0);
        }
        public static string GetCachedString995()
        {
            return Cache[995] ?? LoadString(995, 0, 0);
        }
        public static string GetCachedString996()
        {
            return Cache[996] ?? LoadString(996, 0, 0);
        }
        public static string GetCachedString997()
        {
            return Cache[997] ?? LoadString(997, 0, 0);
        }
        public static string GetCachedString998()
        {
            return Cache[998] ?? LoadString(998, 0, 0);
        }
        /// <summary>
        /// Slot 999 yields "LookupTable[999]", the last numbered text that is 16 characters long.
        /// </summary>
        public static string GetCachedString999()
        {
            return Cache[999] ?? LoadString(999, 0, 0);
        }
        /// <summary>
        /// Slot 1002 yields "LookupTable[1002]", which is 17 characters because the index has four
        /// digits. Slots 1000 and 1001 have no accessor in this file.
        /// </summary>
        public static string GetCachedString1002()
        {
            return Cache[1002] ?? LoadString(1002, 0, 0);
        }
        /// <summary>
        /// Slots 1013, 1014 and 1015 form a run; 1003 to 1012 have no accessor in this file.
        /// </summary>
        public static string GetCachedString1013()
        {
            return Cache[1013] ?? LoadString(1013, 0, 0);
        }
        public static string GetCachedString1014()
        {
            return Cache[1014] ?? LoadString(1014, 0, 0);
        }
        public static string GetCachedString1015()
        {
            return Cache[1015] ?? LoadString(1015, 0, 0);
        }
        /// <summary>
        /// Slot 1020 stands alone between 1015 and 1027.
        /// </summary>
        public static string GetCachedString1020()
        {
            return Cache[1020] ?? LoadString(1020, 0, 0);
        }
        /// <summary>
        /// Slots 1027, 1028 and 1029 close the numbered part of the class.
        /// </summary>
        public static string GetCachedString1027()
        {
            return Cache[1027] ?? LoadString(1027, 0, 0);
        }
        public static string GetCachedString1028()
        {
            return Cache[1028] ?? LoadString(1028, 0, 0);
        }
        /// <summary>
        /// Slot 1029 is the last one that LoadString fills with bracketed digits. From 1030 on,
        /// every accessor uses the named overload.
        /// </summary>
        public static string GetCachedString1029()
        {
            return Cache[1029] ?? LoadString(1029, 0, 0);
        }
        /// <summary>
        /// The named run starts here at slot 1030. From here to the end of the class, each accessor
        /// reads one slot more than the one before it, so slot s is read by the accessor whose
        /// declaration sits 4 lines per slot after this one, and 1030 through 1391 are each covered
        /// exactly once. This accessor yields "LookupTable.aA", which is 14 characters.
        /// </summary>
        public static string aA()
        {
            return Cache[1030] ?? LoadString(1030, nameof(aA));
        }
        /// <summary>
        /// Slot 1031 yields "LookupTable.aa". It differs from the text of aA only in letter case,
        /// so an ordinal comparison keeps the two apart, while a case-insensitive comparison or
        /// dictionary key would treat them as the same.
        /// </summary>
        public static string aa()
        {
            return Cache[1031] ?? LoadString(1031, nameof(aa));
        }
        /// <summary>
        /// Slot 1032 yields "LookupTable.aB". Each pair of accessors that differ only by case, like
        /// aB and ab, has its own slot, so caching one never affects the other.
        /// </summary>
        public static string aB()
        {
            return Cache[1032] ?? LoadString(1032, nameof(aB));
        }
        public static string ab()
        {
            return Cache[1033] ?? LoadString(1033, nameof(ab));
        }
        /// <summary>
        /// Slot 1034 yields "LookupTable.aC".
        /// </summary>
        public static string aC()
        {
            return Cache[1034] ?? LoadString(1034, nameof(aC));
        }
        public static string ac()
        {
            return Cache[1035] ?? LoadString(1035, nameof(ac));
        }
        /// <summary>
        /// Slot 1036 sits between ac and aD, so the slot order follows the order of the
        /// declarations rather than name length. The text is "LookupTable.AcIssuerName", 24
        /// characters.
        /// </summary>
        public static string AcIssuerName()
        {
            return Cache[1036] ?? LoadString(1036, nameof(AcIssuerName));
        }
        public static string aD()
        {
            return Cache[1037] ?? LoadString(1037, nameof(aD));
        }
        public static string ad()
        {
            return Cache[1038] ?? LoadString(1038, nameof(ad));
        }
        /// <summary>
        /// Slot 1039 yields "LookupTable.aE".
        /// </summary>
        public static string aE()
        {
            return Cache[1039] ?? LoadString(1039, nameof(aE));
        }
        public static string ae()
        {
            return Cache[1040] ?? LoadString(1040, nameof(ae));
        }
        public static string aF()
        {
            return Cache[1041] ?? LoadString(1041, nameof(aF));
        }
        public static string af()
        {
            return Cache[1042] ?? LoadString(1042, nameof(af));
        }
        public static string aG()
        {
            return Cache[1043] ?? LoadString(1043, nameof(aG));
        }
        public static string ag()
        {
            return Cache[1044] ?? LoadString(1044, nameof(ag));
        }
        public static string aH()
        {
            return Cache[1045] ?? LoadString(1045, nameof(aH));
        }
        public static string ah()
        {
            return Cache[1046] ?? LoadString(1046, nameof(ah));
        }
        /// <summary>
        /// Slot 1047 yields "LookupTable.aI".
        /// </summary>
        public static string aI()
        {
            return Cache[1047] ?? LoadString(1047, nameof(aI));
        }
        public static string ai()
        {
            return Cache[1048] ?? LoadString(1048, nameof(ai));
        }
        public static string aJ()
        {
            return Cache[1049] ?? LoadString(1049, nameof(aJ));
        }
        public static string aj()
        {
            return Cache[1050] ?? LoadString(1050, nameof(aj));
        }
        public static string aK()
        {
            return Cache[1051] ?? LoadString(1051, nameof(aK));
        }
        public static string ak()
        {
            return Cache[1052] ?? LoadString(1052, nameof(ak));
        }
        public static string aL()
        {
            return Cache[1053] ?? LoadString(1053, nameof(aL));
        }
        public static string al()
        {
            return Cache[1054] ?? LoadString(1054, nameof(al));
        }
        /// <summary>
        /// Slot 1055 yields "LookupTable.aM".
        /// </summary>
        public static string aM()
        {
            return Cache[1055] ?? LoadString(1055, nameof(aM));
        }
        public static string am()
        {
            return Cache[1056] ?? LoadString(1056, nameof(am));
        }
        public static string aN()
        {
            return Cache[1057] ?? LoadString(1057, nameof(aN));
        }
        public static string an()
        {
            return Cache[1058] ?? LoadString(1058, nameof(an));
        }
        public static string aO()
        {
            return Cache[1059] ?? LoadString(1059, nameof(aO));
        }
        public static string ao()
        {
            return Cache[1060] ?? LoadString(1060, nameof(ao));
        }
        public static string aP()
        {
            return Cache[1061] ?? LoadString(1061, nameof(aP));
        }
        public static string ap()
        {
            return Cache[1062] ?? LoadString(1062, nameof(ap));
        }
        /// <summary>
        /// Slot 1063 yields "LookupTable.AppInnerError". Because nameof is evaluated at compile
        /// time, renaming this method changes the text it produces but not the slot it uses.
        /// </summary>
        public static string AppInnerError()
        {
            return Cache[1063] ?? LoadString(1063, nameof(AppInnerError));
        }
        public static string aQ()
        {
            return Cache[1064] ?? LoadString(1064, nameof(aQ));
        }
        public static string aq()
        {
            return Cache[1065] ?? LoadString(1065, nameof(aq));
        }
        public static string aR()
        {
            return Cache[1066] ?? LoadString(1066, nameof(aR));
        }
        public static string ar()
        {
            return Cache[1067] ?? LoadString(1067, nameof(ar));
        }
        /// <summary>
        /// Slots 1068, 1069 and 1070 belong to three accessors whose names share a prefix. Each
        /// still gets its own text, for example "LookupTable.ArchiveTimestampsMessage" for 1069, so
        /// a caller can tell them apart.
        /// </summary>
        public static string ArchiveTimestampElement()
        {
            return Cache[1068] ?? LoadString(1068, nameof(ArchiveTimestampElement));
        }
        public static string ArchiveTimestampsMessage()
        {
            return Cache[1069] ?? LoadString(1069, nameof(ArchiveTimestampsMessage));
        }
        public static string ArchiveTimestampsSource()
        {
            return Cache[1070] ?? LoadString(1070, nameof(ArchiveTimestampsSource));
        }
        public static string aS()
        {
            return Cache[1071] ?? LoadString(1071, nameof(aS));
        }
        public static string aT()
        {
            return Cache[1072] ?? LoadString(1072, nameof(aT));
        }
        public static string at()
        {
            return Cache[1073] ?? LoadString(1073, nameof(at));
        }
        public static string aU()
        {
            return Cache[1074] ?? LoadString(1074, nameof(aU));
        }
        public static string au()
        {
            return Cache[1075] ?? LoadString(1075, nameof(au));
        }
        public static string aV()
        {
            return Cache[1076] ?? LoadString(1076, nameof(aV));
        }
        public static string av()
        {
            return Cache[1077] ?? LoadString(1077, nameof(av));
        }
        public static string aW()
        {
            return Cache[1078] ?? LoadString(1078, nameof(aW));
        }
        public static string aw()
        {
            return Cache[1079] ?? LoadString(1079, nameof(aw));
        }
        public static string aX()
        {
            return Cache[1080] ?? LoadString(1080, nameof(aX));
        }
        public static string ax()
        {
            return Cache[1081] ?? LoadString(1081, nameof(ax));
        }
        public static string aY()
        {
            return Cache[1082] ?? LoadString(1082, nameof(aY));
        }
        public static string ay()
        {
            return Cache[1083] ?? LoadString(1083, nameof(ay));
        }
        public static string aZ()
        {
            return Cache[1084] ?? LoadString(1084, nameof(aZ));
        }
        /// <summary>
        /// Slot 1085 yields "LookupTable.az" and ends the run of accessors whose names begin with
        /// a; BA at 1086 follows directly.
        /// </summary>
        public static string az()
        {
            return Cache[1085] ?? LoadString(1085, nameof(az));
        }
        public static string BA()
        {
            return Cache[1086] ?? LoadString(1086, nameof(BA));
        }
        public static string Ba()
        {
            return Cache[1087] ?? LoadString(1087, nameof(Ba));
        }
        /// <summary>
        /// Slot 1088 yields "LookupTable.Base64Encoding", which is 26 characters. This text is not
        /// a valid Base64 string, so passing it to Convert.FromBase64String would throw
        /// FormatException.
        /// </summary>
        public static string Base64Encoding()
        {
            return Cache[1088] ?? LoadString(1088, nameof(Base64Encoding));
        }
        public static string BB()
        {
            return Cache[1089] ?? LoadString(1089, nameof(BB));
        }
        public static string Bb()
        {
            return Cache[1090] ?? LoadString(1090, nameof(Bb));
        }
        public static string BC()
        {
            return Cache[1091] ?? LoadString(1091, nameof(BC));
        }
        public static string Bc()
        {
            return Cache[1092] ?? LoadString(1092, nameof(Bc));
        }
        /// <summary>
        /// Slot 1093 yields "LookupTable.bC". Its neighbour Bc at 1092 differs only in the case of
        /// the first letter, and the two texts stay distinct under ordinal comparison.
        /// </summary>
        public static string bC()
        {
            return Cache[1093] ?? LoadString(1093, nameof(bC));
        }
        public static string BD()
        {
            return Cache[1094] ?? LoadString(1094, nameof(BD));
        }
        public static string Bd()
        {
            return Cache[1095] ?? LoadString(1095, nameof(Bd));
        }
        public static string BE()
        {
            return Cache[1096] ?? LoadString(1096, nameof(BE));
        }
        public static string Be()
        {
            return Cache[1097] ?? LoadString(1097, nameof(Be));
        }
        /// <summary>
        /// Slot 1098 yields "LookupTable.be", which is distinct from Be at 1097.
        /// </summary>
        public static string be()
        {
            return Cache[1098] ?? LoadString(1098, nameof(be));
        }
        public static string BF()
        {
            return Cache[1099] ?? LoadString(1099, nameof(BF));
        }
        public static string Bf()
        {
            return Cache[1100] ?? LoadString(1100, nameof(Bf));
        }
        public static string bF()
        {
            return Cache[1101] ?? LoadString(1101, nameof(bF));
        }
        public static string BG()
        {
            return Cache[1102] ?? LoadString(1102, nameof(BG));
        }
        public static string Bg()
        {
            return Cache[1103] ?? LoadString(1103, nameof(Bg));
        }
        public static string BH()
        {
            return Cache[1104] ?? LoadString(1104, nameof(BH));
        }
        public static string Bh()
        {
            return Cache[1105] ?? LoadString(1105, nameof(Bh));
        }
        public static string BI()
        {
            return Cache[1106] ?? LoadString(1106, nameof(BI));
        }
        public static string Bi()
        {
            return Cache[1107] ?? LoadString(1107, nameof(Bi));
        }
        public static string BJ()
        {
            return Cache[1108] ?? LoadString(1108, nameof(BJ));
        }
        public static string Bj()
        {
            return Cache[1109] ?? LoadString(1109, nameof(Bj));
        }
        /// <summary>
        /// Slot 1110 yields "LookupTable.BM". Its slot follows Bj at 1109 directly, so slot numbers
        /// here do not skip even where the names do.
        /// </summary>
        public static string BM()
        {
            return Cache[1110] ?? LoadString(1110, nameof(BM));
        }
        public static string Bn()
        {
            return Cache[1111] ?? LoadString(1111, nameof(Bn));
        }
        public static string BP()
        {
            return Cache[1112] ?? LoadString(1112, nameof(BP));
        }
        public static string bq()
        {
            return Cache[1113] ?? LoadString(1113, nameof(bq));
        }
        public static string Bs()
        {
            return Cache[1114] ?? LoadString(1114, nameof(Bs));
        }
        public static string bu()
        {
            return Cache[1115] ?? LoadString(1115, nameof(bu));
        }
        /// <summary>
        /// Slot 1116 yields "LookupTable.bZ", and bz at 1117 follows it.
        /// </summary>
        public static string bZ()
        {
            return Cache[1116] ?? LoadString(1116, nameof(bZ));
        }
        public static string bz()
        {
            return Cache[1117] ?? LoadString(1117, nameof(bz));
        }
        /// <summary>
        /// Slot 1118 yields "LookupTable.CandidateCertificateLog". It opens a group of accessors
        /// that run through slot 1129 and each return their own name after the prefix.
        /// </summary>
        public static string CandidateCertificateLog()
        {
            return Cache[1118] ?? LoadString(1118, nameof(CandidateCertificateLog));
        }
        public static string CandidateLogPrefix()
        {
            return Cache[1119] ?? LoadString(1119, nameof(CandidateLogPrefix));
        }
        public static string CertificateLogPrefix()
        {
            return Cache[1120] ?? LoadString(1120, nameof(CertificateLogPrefix));
        }
        public static string CertificateMismatchLog()
        {
            return Cache[1121] ?? LoadString(1121, nameof(CertificateMismatchLog));
        }
        /// <summary>
        /// Slot 1122 yields "LookupTable.CertificateProviderIsNull". The text is never null, so a
        /// caller can pass it as a message without checking it first.
        /// </summary>
        public static string CertificateProviderIsNull()
        {
            return Cache[1122] ?? LoadString(1122, nameof(CertificateProviderIsNull));
        }
        public static string CertificateRefsLogPrefix()
        {
            return Cache[1123] ?? LoadString(1123, nameof(CertificateRefsLogPrefix));
        }
        public static string CertificateRefsStatus()
        {
            return Cache[1124] ?? LoadString(1124, nameof(CertificateRefsStatus));
        }
        public static string CertificateResultLogPrefix()
        {
            return Cache[1125] ?? LoadString(1125, nameof(CertificateResultLogPrefix));
        }
        public static string CertificateSearchResultLog()
        {
            return Cache[1126] ?? LoadString(1126, nameof(CertificateSearchResultLog));
        }
        public static string CertificateValuesLogPrefix()
        {
            return Cache[1127] ?? LoadString(1127, nameof(CertificateValuesLogPrefix));
        }
        public static string CertificateValuesRefsConsistency()
        {
            return Cache[1128] ?? LoadString(1128, nameof(CertificateValuesRefsConsistency));
        }
        public static string CertificateValuesStatusLog()
        {
            return Cache[1129] ?? LoadString(1129, nameof(CertificateValuesStatusLog));
        }
        /// <summary>
        /// Slots 1130 and 1131 yield "LookupTable.cH" and "LookupTable.ch", again a pair that
        /// differs only in case.
        /// </summary>
        public static string cH()
        {
            return Cache[1130] ?? LoadString(1130, nameof(cH));
        }
        public static string ch()
        {
            return Cache[1131] ?? LoadString(1131, nameof(ch));
        }
        public static string CheckArgumentNull()
        {
            return Cache[1132] ?? LoadString(1132, nameof(CheckArgumentNull));
        }
        public static string cI()
        {
            return Cache[1133] ?? LoadString(1133, nameof(cI));
        }
        public static string ci()
        {
            return Cache[1134] ?? LoadString(1134, nameof(ci));
        }
        public static string cJ()
        {
            return Cache[1135] ?? LoadString(1135, nameof(cJ));
        }
        public static string cj()
        {
            return Cache[1136] ?? LoadString(1136, nameof(cj));
        }
        public static string cM()
        {
            return Cache[1137] ?? LoadString(1137, nameof(cM));
        }
        /// <summary>
        /// Slot 1138 yields "LookupTable.ContextNullMessage".
        /// </summary>
        public static string ContextNullMessage()
        {
            return Cache[1138] ?? LoadString(1138, nameof(ContextNullMessage));
        }
        public static string ContextParameterName()
        {
            return Cache[1139] ?? LoadString(1139, nameof(ContextParameterName));
        }
        public static string CouldNotCreateContext()
        {
            return Cache[1140] ?? LoadString(1140, nameof(CouldNotCreateContext));
        }
        /// <summary>
        /// Slots 1141 and 1142 hold texts whose names end in End and Start, yet the End accessor
        /// comes first in slot order. Any code that joins them decides the order itself, and each
        /// text is simply the prefix plus its own name.
        /// </summary>
        public static string CounterSignatureXPathEnd()
        {
            return Cache[1141] ?? LoadString(1141, nameof(CounterSignatureXPathEnd));
        }
        public static string CounterSignatureXPathStart()
        {
            return Cache[1142] ?? LoadString(1142, nameof(CounterSignatureXPathStart));
        }
        public static string CrlFoundText()
        {
            return Cache[1143] ?? LoadString(1143, nameof(CrlFoundText));
        }
        public static string CrlLog()
        {
            return Cache[1144] ?? LoadString(1144, nameof(CrlLog));
        }
        public static string CrlLogSuffix()
        {
            return Cache[1145] ?? LoadString(1145, nameof(CrlLogSuffix));
        }
        public static string CrlNotFoundText()
        {
            return Cache[1146] ?? LoadString(1146, nameof(CrlNotFoundText));
        }
        /// <summary>
        /// Slot 1147 yields "LookupTable.CrlValuesElement".
        /// </summary>
        public static string CrlValuesElement()
        {
            return Cache[1147] ?? LoadString(1147, nameof(CrlValuesElement));
        }
        public static string CS()
        {
            return Cache[1148] ?? LoadString(1148, nameof(CS));
        }
        public static string Cs()
        {
            return Cache[1149] ?? LoadString(1149, nameof(Cs));
        }
        public static string CT()
        {
            return Cache[1150] ?? LoadString(1150, nameof(CT));
        }
        public static string cY()
        {
            return Cache[1151] ?? LoadString(1151, nameof(cY));
        }
        public static string Da()
        {
            return Cache[1152] ?? LoadString(1152, nameof(Da));
        }
        public static string DataQualifyingPropertiesName()
        {
            return Cache[1153] ?? LoadString(1153, nameof(DataQualifyingPropertiesName));
        }
        /// <summary>
        /// Slot 1154 yields "LookupTable.DataXmlns".
        /// </summary>
        public static string DataXmlns()
        {
            return Cache[1154] ?? LoadString(1154, nameof(DataXmlns));
        }
        public static string Db()
        {
            return Cache[1155] ?? LoadString(1155, nameof(Db));
        }
        public static string DC()
        {
            return Cache[1156] ?? LoadString(1156, nameof(DC));
        }
        public static string Dc()
        {
            return Cache[1157] ?? LoadString(1157, nameof(Dc));
        }
        public static string DD()
        {
            return Cache[1158] ?? LoadString(1158, nameof(DD));
        }
        public static string DefaultOrigin()
        {
            return Cache[1159] ?? LoadString(1159, nameof(DefaultOrigin));
        }
        public static string DN()
        {
            return Cache[1160] ?? LoadString(1160, nameof(DN));
        }
        public static string DocumentArgumentNotNull()
        {
            return Cache[1161] ?? LoadString(1161, nameof(DocumentArgumentNotNull));
        }
        public static string DocumentHasNoSignature()
        {
            return Cache[1162] ?? LoadString(1162, nameof(DocumentHasNoSignature));
        }
        public static string DocumentParameterName()
        {
            return Cache[1163] ?? LoadString(1163, nameof(DocumentParameterName));
        }
        /// <summary>
        /// Slot 1164 yields "LookupTable.DsNamespace".
        /// </summary>
        public static string DsNamespace()
        {
            return Cache[1164] ?? LoadString(1164, nameof(DsNamespace));
        }
        /// <summary>
        /// Slots 1165 to 1170 cover six accessors whose names share one prefix. Each caches
        /// independently, so calling one leaves the other five slots null until they are called.
        /// </summary>
        public static string EFaturaNoSignaturePlaceFound()
        {
            return Cache[1165] ?? LoadString(1165, nameof(EFaturaNoSignaturePlaceFound));
        }
        public static string EFaturaSignatureClaimedRoles()
        {
            return Cache[1166] ?? LoadString(1166, nameof(EFaturaSignatureClaimedRoles));
        }
        public static string EFaturaSignatureElement()
        {
            return Cache[1167] ?? LoadString(1167, nameof(EFaturaSignatureElement));
        }
        public static string EFaturaSignatureError()
        {
            return Cache[1168] ?? LoadString(1168, nameof(EFaturaSignatureError));
        }
        public static string EFaturaSignatureParameters()
        {
            return Cache[1169] ?? LoadString(1169, nameof(EFaturaSignatureParameters));
        }
        public static string EFaturaSignatureXpath()
        {
            return Cache[1170] ?? LoadString(1170, nameof(EFaturaSignatureXpath));
        }
        public static string EmbeddedObject()
        {
            return Cache[1171] ?? LoadString(1171, nameof(EmbeddedObject));
        }
        /// <summary>
        /// Slot 1172 yields "LookupTable.EmptyString", which is 23 characters long.
        /// string.IsNullOrEmpty on this result returns false.
        /// </summary>
        public static string EmptyString()
        {
            return Cache[1172] ?? LoadString(1172, nameof(EmptyString));
        }
        public static string EncodingAttributeName()
        {
            return Cache[1173] ?? LoadString(1173, nameof(EncodingAttributeName));
        }
        public static string EndEntityIssuerName()
        {
            return Cache[1174] ?? LoadString(1174, nameof(EndEntityIssuerName));
        }
        public static string ESArgumentNull()
        {
            return Cache[1175] ?? LoadString(1175, nameof(ESArgumentNull));
        }
        /// <summary>
        /// Slot 1176 yields "LookupTable.EtsiXAdESNamespaceUri".
        /// </summary>
        public static string EtsiXAdESNamespaceUri()
        {
            return Cache[1176] ?? LoadString(1176, nameof(EtsiXAdESNamespaceUri));
        }
        public static string ExternalContentMissing()
        {
            return Cache[1177] ?? LoadString(1177, nameof(ExternalContentMissing));
        }
        /// <summary>
        /// Slot 1178 yields "LookupTable.F", which is 13 characters.
        /// </summary>
        public static string F()
        {
            return Cache[1178] ?? LoadString(1178, nameof(F));
        }
        /// <summary>
        /// Slot 1179 yields "LookupTable.FalseText". bool.Parse would throw FormatException on this
        /// text, and bool.TryParse would return false, just as it would for TrueText at 1363.
        /// </summary>
        public static string FalseText()
        {
            return Cache[1179] ?? LoadString(1179, nameof(FalseText));
        }
        public static string FileTypesMimeTypeNotNull()
        {
            return Cache[1180] ?? LoadString(1180, nameof(FileTypesMimeTypeNotNull));
        }
        /// <summary>
        /// Slot 1181 yields "LookupTable.FirstExpectedName", and SecondExpectedName uses slot 1324.
        /// </summary>
        public static string FirstExpectedName()
        {
            return Cache[1181] ?? LoadString(1181, nameof(FirstExpectedName));
        }
        /// <summary>
        /// The warning-key accessors are spread out by slot order: First at 1182, Fourth at 1184,
        /// Second at 1325 and Third at 1361. As texts they are four distinct strings, so using them
        /// as dictionary keys gives four entries.
        /// </summary>
        public static string FirstWarningKey()
        {
            return Cache[1182] ?? LoadString(1182, nameof(FirstWarningKey));
        }
        public static string FoundText()
        {
            return Cache[1183] ?? LoadString(1183, nameof(FoundText));
        }
        public static string FourthWarningKey()
        {
            return Cache[1184] ?? LoadString(1184, nameof(FourthWarningKey));
        }
        /// <summary>
        /// Slot 1185 starts a long run of accessors whose names begin with Get, covering 1185
        /// through 1226. Each returns "LookupTable." followed by its full name, including the Get
        /// part.
        /// </summary>
        public static string GetCertificateValuesErrorTitle()
        {
            return Cache[1185] ?? LoadString(1185, nameof(GetCertificateValuesErrorTitle));
        }
        /// <summary>
        /// Slot 1186 yields "LookupTable.GetClosingDelimiter", which is 31 characters, not a single
        /// delimiter character.
        /// </summary>
        public static string GetClosingDelimiter()
        {
            return Cache[1186] ?? LoadString(1186, nameof(GetClosingDelimiter));
        }
        /// <summary>
        /// Slot 1187 yields "LookupTable.GetCultureName". Passing this text to
        /// CultureInfo.GetCultureInfo would fail with CultureNotFoundException, because it is not a
        /// culture name.
        /// </summary>
        public static string GetCultureName()
        {
            return Cache[1187] ?? LoadString(1187, nameof(GetCultureName));
        }
        /// <summary>
        /// Slot 1188 yields "LookupTable.GetDefaultDigestOid". It is plain text, not a dotted
        /// numeric identifier.
        /// </summary>
        public static string GetDefaultDigestOid()
        {
            return Cache[1188] ?? LoadString(1188, nameof(GetDefaultDigestOid));
        }
        public static string GetDefaultIssuerName()
        {
            return Cache[1189] ?? LoadString(1189, nameof(GetDefaultIssuerName));
        }
        public static string GetDefaultMessage()
        {
            return Cache[1190] ?? LoadString(1190, nameof(GetDefaultMessage));
        }
        public static string GetDefaultText()
        {
            return Cache[1191] ?? LoadString(1191, nameof(GetDefaultText));
        }
        public static string GetDerEncoding()
        {
            return Cache[1192] ?? LoadString(1192, nameof(GetDerEncoding));
        }
        public static string GetDiagnosticPrefix()
        {
            return Cache[1193] ?? LoadString(1193, nameof(GetDiagnosticPrefix));
        }
        public static string GetDiagnosticSuffix()
        {
            return Cache[1194] ?? LoadString(1194, nameof(GetDiagnosticSuffix));
        }
        public static string GetDigestErrorDetail()
        {
            return Cache[1195] ?? LoadString(1195, nameof(GetDigestErrorDetail));
        }
        public static string GetDigestErrorMessage()
        {
            return Cache[1196] ?? LoadString(1196, nameof(GetDigestErrorMessage));
        }
        public static string GetDigestErrorTitle()
        {
            return Cache[1197] ?? LoadString(1197, nameof(GetDigestErrorTitle));
        }
        /// <summary>
        /// Slot 1198 yields "LookupTable.GetEmptyText", which is not empty, just like EmptyString
        /// at 1172.
        /// </summary>
        public static string GetEmptyText()
        {
            return Cache[1198] ?? LoadString(1198, nameof(GetEmptyText));
        }
        public static string GetEncodingErrorDetail()
        {
            return Cache[1199] ?? LoadString(1199, nameof(GetEncodingErrorDetail));
        }
        public static string GetEncodingErrorTitle()
        {
            return Cache[1200] ?? LoadString(1200, nameof(GetEncodingErrorTitle));
        }
        public static string GetFallbackText()
        {
            return Cache[1201] ?? LoadString(1201, nameof(GetFallbackText));
        }
        /// <summary>
        /// Slot 1202 yields "LookupTable.GetFractionSeparator".
        /// </summary>
        public static string GetFractionSeparator()
        {
            return Cache[1202] ?? LoadString(1202, nameof(GetFractionSeparator));
        }
        public static string GetHexPadding()
        {
            return Cache[1203] ?? LoadString(1203, nameof(GetHexPadding));
        }
        /// <summary>
        /// Slots 1203 and 1204 yield "LookupTable.GetHexPadding" and "LookupTable.GetHexPrefix".
        /// Both are multi-character strings, so any code that joins them with hex digits gets
        /// longer output than a one- or two-character prefix would give.
        /// </summary>
        public static string GetHexPrefix()
        {
            return Cache[1204] ?? LoadString(1204, nameof(GetHexPrefix));
        }
        public static string GetIssuerLabel()
        {
            return Cache[1205] ?? LoadString(1205, nameof(GetIssuerLabel));
        }
        public static string GetNoneText()
        {
            return Cache[1206] ?? LoadString(1206, nameof(GetNoneText));
        }
        public static string GetNoSignerText()
        {
            return Cache[1207] ?? LoadString(1207, nameof(GetNoSignerText));
        }
        public static string GetNoSigningCertificateText()
        {
            return Cache[1208] ?? LoadString(1208, nameof(GetNoSigningCertificateText));
        }
        public static string GetNotAfterLabel()
        {
            return Cache[1209] ?? LoadString(1209, nameof(GetNotAfterLabel));
        }
        public static string GetNotBeforeLabel()
        {
            return Cache[1210] ?? LoadString(1210, nameof(GetNotBeforeLabel));
        }
        /// <summary>
        /// Slot 1211 yields "LookupTable.GetNullPlaceholder". It is an ordinary non-null string
        /// like all the others.
        /// </summary>
        public static string GetNullPlaceholder()
        {
            return Cache[1211] ?? LoadString(1211, nameof(GetNullPlaceholder));
        }
        public static string GetOcspErrorText()
        {
            return Cache[1212] ?? LoadString(1212, nameof(GetOcspErrorText));
        }
        public static string GetOcspValuesErrorTitle()
        {
            return Cache[1213] ?? LoadString(1213, nameof(GetOcspValuesErrorTitle));
        }
        public static string GetParametersName()
        {
            return Cache[1214] ?? LoadString(1214, nameof(GetParametersName));
        }
        public static string GetParseErrorPrefix()
        {
            return Cache[1215] ?? LoadString(1215, nameof(GetParseErrorPrefix));
        }
        /// <summary>
        /// Slots 1216 and 1217 yield the message text and the parameter-name text. Passing them to
        /// an ArgumentNullException would show "LookupTable.GetPrefixParamName" as the parameter
        /// name.
        /// </summary>
        public static string GetPrefixNullMessage()
        {
            return Cache[1216] ?? LoadString(1216, nameof(GetPrefixNullMessage));
        }
        public static string GetPrefixParamName()
        {
            return Cache[1217] ?? LoadString(1217, nameof(GetPrefixParamName));
        }
        public static string GetSerialLabel()
        {
            return Cache[1218] ?? LoadString(1218, nameof(GetSerialLabel));
        }
        public static string GetSignatureException()
        {
            return Cache[1219] ?? LoadString(1219, nameof(GetSignatureException));
        }
        public static string GetSubjectLabel()
        {
            return Cache[1220] ?? LoadString(1220, nameof(GetSubjectLabel));
        }
        public static string GetTimestampTypeMissing()
        {
            return Cache[1221] ?? LoadString(1221, nameof(GetTimestampTypeMissing));
        }
        public static string GetTimestampTypePrefix()
        {
            return Cache[1222] ?? LoadString(1222, nameof(GetTimestampTypePrefix));
        }
        public static string GetTimestampTypeSuffix()
        {
            return Cache[1223] ?? LoadString(1223, nameof(GetTimestampTypeSuffix));
        }
        /// <summary>
        /// Slot 1224 yields "LookupTable.GetValueNullMessage".
        /// </summary>
        public static string GetValueNullMessage()
        {
            return Cache[1224] ?? LoadString(1224, nameof(GetValueNullMessage));
        }
        public static string GetValueParamName()
        {
            return Cache[1225] ?? LoadString(1225, nameof(GetValueParamName));
        }
        /// <summary>
        /// Slot 1226 ends the run of Get-prefixed names. IdAttributeName takes 1227 next.
        /// </summary>
        public static string GetValueSeparator()
        {
            return Cache[1226] ?? LoadString(1226, nameof(GetValueSeparator));
        }
        public static string IdAttributeName()
        {
            return Cache[1227] ?? LoadString(1227, nameof(IdAttributeName));
        }
        /// <summary>
        /// Slots 1228 and 1229 hold the end and start texts. Joining IdQueryStart(), an id such as
        /// "x1" and IdQueryEnd() gives "LookupTable.IdQueryStartx1LookupTable.IdQueryEnd".
        /// </summary>
        public static string IdQueryEnd()
        {
            return Cache[1228] ?? LoadString(1228, nameof(IdQueryEnd));
        }
        public static string IdQueryStart()
        {
            return Cache[1229] ?? LoadString(1229, nameof(IdQueryStart));
        }
        public static string InvalidOriginWarning()
        {
            return Cache[1230] ?? LoadString(1230, nameof(InvalidOriginWarning));
        }
        public static string InvalidParameterValue()
        {
            return Cache[1231] ?? LoadString(1231, nameof(InvalidParameterValue));
        }
        public static string InvalidTSDocument()
        {
            return Cache[1232] ?? LoadString(1232, nameof(InvalidTSDocument));
        }
        public static string InvalidTSFormat()
        {
            return Cache[1233] ?? LoadString(1233, nameof(InvalidTSFormat));
        }
        public static string InvoiceSignatureErrorSource()
        {
            return Cache[1234] ?? LoadString(1234, nameof(InvoiceSignatureErrorSource));
        }
        public static string IsChainElementFound()
        {
            return Cache[1235] ?? LoadString(1235, nameof(IsChainElementFound));
        }
        public static string IsLookingForCrlInRefs()
        {
            return Cache[1236] ?? LoadString(1236, nameof(IsLookingForCrlInRefs));
        }
        public static string IsLookingForInRefs()
        {
            return Cache[1237] ?? LoadString(1237, nameof(IsLookingForInRefs));
        }
        /// <summary>
        /// Slots 1238 and 1239 yield "LookupTable.K" and "LookupTable.k". These are 13 characters
        /// each and differ only in case.
        /// </summary>
        public static string K()
        {
            return Cache[1238] ?? LoadString(1238, nameof(K));
        }
        public static string k()
        {
            return Cache[1239] ?? LoadString(1239, nameof(k));
        }
        /// <summary>
        /// Slots 1240 and 1241 yield the prefix and separator texts, each the full accessor name
        /// after "LookupTable.".
        /// </summary>
        public static string KeyInfoReferenceIdPrefix()
        {
            return Cache[1240] ?? LoadString(1240, nameof(KeyInfoReferenceIdPrefix));
        }
        public static string KeyInfoReferenceIdSeparator()
        {
            return Cache[1241] ?? LoadString(1241, nameof(KeyInfoReferenceIdSeparator));
        }
        public static string L()
        {
            return Cache[1242] ?? LoadString(1242, nameof(L));
        }
        /// <summary>
        /// Slots 1243 to 1249 cover seven accessors whose names begin with License. Each returns
        /// its own text after the shared prefix, and none of them affects any other slot.
        /// </summary>
        public static string LicenseCheckSource()
        {
            return Cache[1243] ?? LoadString(1243, nameof(LicenseCheckSource));
        }
        public static string LicenseErrorSource()
        {
            return Cache[1244] ?? LoadString(1244, nameof(LicenseErrorSource));
        }
        public static string LicenseExpiredMessage()
        {
            return Cache[1245] ?? LoadString(1245, nameof(LicenseExpiredMessage));
        }
        public static string LicenseFileUnreadableMessage()
        {
            return Cache[1246] ?? LoadString(1246, nameof(LicenseFileUnreadableMessage));
        }
        public static string LicenseRequiredDetail()
        {
            return Cache[1247] ?? LoadString(1247, nameof(LicenseRequiredDetail));
        }
        public static string LicenseRequiredMessage()
        {
            return Cache[1248] ?? LoadString(1248, nameof(LicenseRequiredMessage));
        }
        public static string LicenseValidMessage()
        {
            return Cache[1249] ?? LoadString(1249, nameof(LicenseValidMessage));
        }
        /// <summary>
        /// Slot 1250 yields "LookupTable.ListNullMessage".
        /// </summary>
        public static string ListNullMessage()
        {
            return Cache[1250] ?? LoadString(1250, nameof(ListNullMessage));
        }
        public static string LocalUriPrefix()
        {
            return Cache[1251] ?? LoadString(1251, nameof(LocalUriPrefix));
        }
        /// <summary>
        /// The numbered message accessors follow the rule slot = 1251 + NN for MessageTextNN. Here
        /// NN is 01, which gives slot 1252. MessageText10 therefore reads 1261 and yields
        /// "LookupTable.MessageText10", which is 25 characters.
        /// </summary>
        public static string MessageText01()
        {
            return Cache[1252] ?? LoadString(1252, nameof(MessageText01));
        }
        public static string MessageText02()
        {
            return Cache[1253] ?? LoadString(1253, nameof(MessageText02));
        }
        public static string MessageText03()
        {
            return Cache[1254] ?? LoadString(1254, nameof(MessageText03));
        }
        public static string MessageText04()
        {
            return Cache[1255] ?? LoadString(1255, nameof(MessageText04));
        }
        public static string MessageText05()
        {
            return Cache[1256] ?? LoadString(1256, nameof(MessageText05));
        }
        public static string MessageText06()
        {
            return Cache[1257] ?? LoadString(1257, nameof(MessageText06));
        }
        public static string MessageText07()
        {
            return Cache[1258] ?? LoadString(1258, nameof(MessageText07));
        }
        public static string MessageText08()
        {
            return Cache[1259] ?? LoadString(1259, nameof(MessageText08));
        }
        public static string MessageText09()
        {
            return Cache[1260] ?? LoadString(1260, nameof(MessageText09));
        }
        /// <summary>
        /// Slot 1261 is MessageText10. The leading zero in names such as MessageText01 is part of
        /// the text, so that one yields "LookupTable.MessageText01", not "...MessageText1".
        /// </summary>
        public static string MessageText10()
        {
            return Cache[1261] ?? LoadString(1261, nameof(MessageText10));
        }
        public static string MessageText11()
        {
            return Cache[1262] ?? LoadString(1262, nameof(MessageText11));
        }
        public static string MessageText12()
        {
            return Cache[1263] ?? LoadString(1263, nameof(MessageText12));
        }
        public static string MessageText13()
        {
            return Cache[1264] ?? LoadString(1264, nameof(MessageText13));
        }
        public static string MessageText14()
        {
            return Cache[1265] ?? LoadString(1265, nameof(MessageText14));
        }
        public static string MessageText15()
        {
            return Cache[1266] ?? LoadString(1266, nameof(MessageText15));
        }
        public static string MessageText16()
        {
            return Cache[1267] ?? LoadString(1267, nameof(MessageText16));
        }
        public static string MessageText17()
        {
            return Cache[1268] ?? LoadString(1268, nameof(MessageText17));
        }
        public static string MessageText18()
        {
            return Cache[1269] ?? LoadString(1269, nameof(MessageText18));
        }
        public static string MessageText19()
        {
            return Cache[1270] ?? LoadString(1270, nameof(MessageText19));
        }
        public static string MessageText20()
        {
            return Cache[1271] ?? LoadString(1271, nameof(MessageText20));
        }
        public static string MessageText21()
        {
            return Cache[1272] ?? LoadString(1272, nameof(MessageText21));
        }
        public static string MessageText22()
        {
            return Cache[1273] ?? LoadString(1273, nameof(MessageText22));
        }
        /// <summary>
        /// Slot 1274 is MessageText23, the last of the run, and MimeType takes 1275 next.
        /// </summary>
        public static string MessageText23()
        {
            return Cache[1274] ?? LoadString(1274, nameof(MessageText23));
        }
        /// <summary>
        /// Slot 1275 yields "LookupTable.MimeType", which has no slash and so does not have the
        /// type/subtype form.
        /// </summary>
        public static string MimeType()
        {
            return Cache[1275] ?? LoadString(1275, nameof(MimeType));
        }
        public static string MimeTypeAttributeName()
        {
            return Cache[1276] ?? LoadString(1276, nameof(MimeTypeAttributeName));
        }
        public static string MissingCertificateValuesMessage()
        {
            return Cache[1277] ?? LoadString(1277, nameof(MissingCertificateValuesMessage));
        }
        public static string MissingParameterValue()
        {
            return Cache[1278] ?? LoadString(1278, nameof(MissingParameterValue));
        }
        public static string MissingSigningCertificateMessage()
        {
            return Cache[1279] ?? LoadString(1279, nameof(MissingSigningCertificateMessage));
        }
        /// <summary>
        /// Slot 1280 yields "LookupTable.n". This is the only accessor named n, so no case twin
        /// shares its text.
        /// </summary>
        public static string n()
        {
            return Cache[1280] ?? LoadString(1280, nameof(n));
        }
        public static string NameSpace()
        {
            return Cache[1281] ?? LoadString(1281, nameof(NameSpace));
        }
        public static string NoCertificateValues()
        {
            return Cache[1282] ?? LoadString(1282, nameof(NoCertificateValues));
        }
        public static string NoCertificateValuesLog()
        {
            return Cache[1283] ?? LoadString(1283, nameof(NoCertificateValuesLog));
        }
        public static string NoData()
        {
            return Cache[1284] ?? LoadString(1284, nameof(NoData));
        }
        public static string NoSignatureCheckYourData()
        {
            return Cache[1285] ?? LoadString(1285, nameof(NoSignatureCheckYourData));
        }
        public static string NoSignedElementFound()
        {
            return Cache[1286] ?? LoadString(1286, nameof(NoSignedElementFound));
        }
        public static string NotFoundText()
        {
            return Cache[1287] ?? LoadString(1287, nameof(NotFoundText));
        }
        public static string NotLicensedSuffix()
        {
            return Cache[1288] ?? LoadString(1288, nameof(NotLicensedSuffix));
        }
        public static string NotTSFormat()
        {
            return Cache[1289] ?? LoadString(1289, nameof(NotTSFormat));
        }
        /// <summary>
        /// Slot 1290 yields "LookupTable.NullOrEmptyMessage".
        /// </summary>
        public static string NullOrEmptyMessage()
        {
            return Cache[1290] ?? LoadString(1290, nameof(NullOrEmptyMessage));
        }
        public static string NullValueText()
        {
            return Cache[1291] ?? LoadString(1291, nameof(NullValueText));
        }
        /// <summary>
        /// Slot 1292 yields "LookupTable.O".
        /// </summary>
        public static string O()
        {
            return Cache[1292] ?? LoadString(1292, nameof(O));
        }
        public static string ObjectReferenceType()
        {
            return Cache[1293] ?? LoadString(1293, nameof(ObjectReferenceType));
        }
        public static string OcspLogSuffix()
        {
            return Cache[1294] ?? LoadString(1294, nameof(OcspLogSuffix));
        }
        public static string OcspReferencesSource()
        {
            return Cache[1295] ?? LoadString(1295, nameof(OcspReferencesSource));
        }
        public static string OcspResponseLog()
        {
            return Cache[1296] ?? LoadString(1296, nameof(OcspResponseLog));
        }
        public static string OcspSearchDoneLog()
        {
            return Cache[1297] ?? LoadString(1297, nameof(OcspSearchDoneLog));
        }
        public static string OcspValuesElement()
        {
            return Cache[1298] ?? LoadString(1298, nameof(OcspValuesElement));
        }
        /// <summary>
        /// Slot 1299 yields "LookupTable.OctetStreamMimeType"; compare XmlMimeType at 1383.
        /// </summary>
        public static string OctetStreamMimeType()
        {
            return Cache[1299] ?? LoadString(1299, nameof(OctetStreamMimeType));
        }
        public static string OidStatementsKey()
        {
            return Cache[1300] ?? LoadString(1300, nameof(OidStatementsKey));
        }
        public static string OriginalDataIsNull()
        {
            return Cache[1301] ?? LoadString(1301, nameof(OriginalDataIsNull));
        }
        public static string PackagingElementName()
        {
            return Cache[1302] ?? LoadString(1302, nameof(PackagingElementName));
        }
        /// <summary>
        /// Slot 1303 yields "LookupTable.PairFormat", which contains no braces. So
        /// string.Format(PairFormat(), a, b) returns that text unchanged and ignores both
        /// arguments. The same holds for ValuePairFormat at 1371.
        /// </summary>
        public static string PairFormat()
        {
            return Cache[1303] ?? LoadString(1303, nameof(PairFormat));
        }
        public static string ParentElementName()
        {
            return Cache[1304] ?? LoadString(1304, nameof(ParentElementName));
        }
        public static string ParentNamespace()
        {
            return Cache[1305] ?? LoadString(1305, nameof(ParentNamespace));
        }
        public static string PdfFilterSubtype()
        {
            return Cache[1306] ?? LoadString(1306, nameof(PdfFilterSubtype));
        }
        public static string Pkcs11ManagerSource()
        {
            return Cache[1307] ?? LoadString(1307, nameof(Pkcs11ManagerSource));
        }
        public static string Pkcs11NotLicensedPrefix()
        {
            return Cache[1308] ?? LoadString(1308, nameof(Pkcs11NotLicensedPrefix));
        }
        public static string PolicyConstraintsKey()
        {
            return Cache[1309] ?? LoadString(1309, nameof(PolicyConstraintsKey));
        }
        public static string PolicyParameterName()
        {
            return Cache[1310] ?? LoadString(1310, nameof(PolicyParameterName));
        }
        /// <summary>
        /// Slot 1311 yields "LookupTable.Properties".
        /// </summary>
        public static string Properties()
        {
            return Cache[1311] ?? LoadString(1311, nameof(Properties));
        }
        public static string QcStatementsKey()
        {
            return Cache[1312] ?? LoadString(1312, nameof(QcStatementsKey));
        }
        public static string QcTypeKey()
        {
            return Cache[1313] ?? LoadString(1313, nameof(QcTypeKey));
        }
        /// <summary>
        /// Slots 1314 and 1315 yield "LookupTable.QualifyingProperties" and
        /// "LookupTable.QualifyingPropertiesName". Neither text is a prefix match problem for
        /// ordinal equality, though the first is a prefix of the second, so StartsWith would match
        /// both.
        /// </summary>
        public static string QualifyingProperties()
        {
            return Cache[1314] ?? LoadString(1314, nameof(QualifyingProperties));
        }
        public static string QualifyingPropertiesName()
        {
            return Cache[1315] ?? LoadString(1315, nameof(QualifyingPropertiesName));
        }
        public static string ReferenceElementName()
        {
            return Cache[1316] ?? LoadString(1316, nameof(ReferenceElementName));
        }
        public static string ReferenceListIsNull()
        {
            return Cache[1317] ?? LoadString(1317, nameof(ReferenceListIsNull));
        }
        public static string ReferenceResultLogPrefix()
        {
            return Cache[1318] ?? LoadString(1318, nameof(ReferenceResultLogPrefix));
        }
        /// <summary>
        /// Slot 1319 yields "LookupTable.References", while the ReferencesParameterName accessor
        /// uses 1320.
        /// </summary>
        public static string References()
        {
            return Cache[1319] ?? LoadString(1319, nameof(References));
        }
        public static string ReferencesParameterName()
        {
            return Cache[1320] ?? LoadString(1320, nameof(ReferencesParameterName));
        }
        public static string RefsCertStatus()
        {
            return Cache[1321] ?? LoadString(1321, nameof(RefsCertStatus));
        }
        public static string RevocationReferencesSource()
        {
            return Cache[1322] ?? LoadString(1322, nameof(RevocationReferencesSource));
        }
        public static string RevocationSearchResultLog()
        {
            return Cache[1323] ?? LoadString(1323, nameof(RevocationSearchResultLog));
        }
        public static string SecondExpectedName()
        {
            return Cache[1324] ?? LoadString(1324, nameof(SecondExpectedName));
        }
        public static string SecondWarningKey()
        {
            return Cache[1325] ?? LoadString(1325, nameof(SecondWarningKey));
        }
        /// <summary>
        /// Slots 1326 and 1327 have names that differ only by a trailing word. Each has its own
        /// text, and the longer one is "LookupTable.SigAndRefsTimeStampVerificationErrorOccurred".
        /// </summary>
        public static string SigAndRefsTimeStampVerificationError()
        {
            return Cache[1326] ?? LoadString(1326, nameof(SigAndRefsTimeStampVerificationError));
        }
        public static string SigAndRefsTimeStampVerificationErrorOccurred()
        {
            return Cache[1327] ?? LoadString(1327, nameof(SigAndRefsTimeStampVerificationErrorOccurred));
        }
        /// <summary>
        /// Slot 1328 starts a run of accessors whose names begin with Signature, covering 1328
        /// through 1349. Their texts share the prefix "LookupTable.Signature", so only the
        /// remaining part of the name tells them apart.
        /// </summary>
        public static string SignatureElementName()
        {
            return Cache[1328] ?? LoadString(1328, nameof(SignatureElementName));
        }
        public static string SignatureError()
        {
            return Cache[1329] ?? LoadString(1329, nameof(SignatureError));
        }
        public static string SignatureIdIsNull()
        {
            return Cache[1330] ?? LoadString(1330, nameof(SignatureIdIsNull));
        }
        public static string SignatureIdPrefix()
        {
            return Cache[1331] ?? LoadString(1331, nameof(SignatureIdPrefix));
        }
        public static string SignatureInfo()
        {
            return Cache[1332] ?? LoadString(1332, nameof(SignatureInfo));
        }
        public static string SignatureInfoUri()
        {
            return Cache[1333] ?? LoadString(1333, nameof(SignatureInfoUri));
        }
        /// <summary>
        /// Slots 1334 to 1337 are four separate accessors, SignatureIsNull and three variants with
        /// longer names. Each one caches only its own slot.
        /// </summary>
        public static string SignatureIsNull()
        {
            return Cache[1334] ?? LoadString(1334, nameof(SignatureIsNull));
        }
        public static string SignatureIsNullForArchive()
        {
            return Cache[1335] ?? LoadString(1335, nameof(SignatureIsNullForArchive));
        }
        public static string SignatureIsNullForRefs()
        {
            return Cache[1336] ?? LoadString(1336, nameof(SignatureIsNullForRefs));
        }
        public static string SignatureIsNullForTimestamps()
        {
            return Cache[1337] ?? LoadString(1337, nameof(SignatureIsNullForTimestamps));
        }
        /// <summary>
        /// Slot 1338 yields "LookupTable.SignatureNamespace".
        /// </summary>
        public static string SignatureNamespace()
        {
            return Cache[1338] ?? LoadString(1338, nameof(SignatureNamespace));
        }
        public static string SignatureNullMessage()
        {
            return Cache[1339] ?? LoadString(1339, nameof(SignatureNullMessage));
        }
        public static string SignatureObjectName()
        {
            return Cache[1340] ?? LoadString(1340, nameof(SignatureObjectName));
        }
        public static string SignatureObjectReference()
        {
            return Cache[1341] ?? LoadString(1341, nameof(SignatureObjectReference));
        }
        public static string SignatureParameterName()
        {
            return Cache[1342] ?? LoadString(1342, nameof(SignatureParameterName));
        }
        public static string SignatureParametersNotNull()
        {
            return Cache[1343] ?? LoadString(1343, nameof(SignatureParametersNotNull));
        }
        public static string SignaturePlaceNotFound()
        {
            return Cache[1344] ?? LoadString(1344, nameof(SignaturePlaceNotFound));
        }
        public static string SignatureProperties()
        {
            return Cache[1345] ?? LoadString(1345, nameof(SignatureProperties));
        }
        public static string SignatureReference()
        {
            return Cache[1346] ?? LoadString(1346, nameof(SignatureReference));
        }
        public static string SignaturesNotFound()
        {
            return Cache[1347] ?? LoadString(1347, nameof(SignaturesNotFound));
        }
        public static string SignatureTimestamp()
        {
            return Cache[1348] ?? LoadString(1348, nameof(SignatureTimestamp));
        }
        /// <summary>
        /// Slot 1349 ends the Signature-prefixed run, and SignedDocumentIsFullyNull takes 1350.
        /// </summary>
        public static string SignatureValueIdPrefix()
        {
            return Cache[1349] ?? LoadString(1349, nameof(SignatureValueIdPrefix));
        }
        /// <summary>
        /// Slots 1350, 1351 and 1352 have related names but hold three distinct texts.
        /// </summary>
        public static string SignedDocumentIsFullyNull()
        {
            return Cache[1350] ?? LoadString(1350, nameof(SignedDocumentIsFullyNull));
        }
        public static string SignedDocumentIsNull()
        {
            return Cache[1351] ?? LoadString(1351, nameof(SignedDocumentIsNull));
        }
        public static string SignedDocumentMissing()
        {
            return Cache[1352] ?? LoadString(1352, nameof(SignedDocumentMissing));
        }
        public static string SigningCertificateNotNull()
        {
            return Cache[1353] ?? LoadString(1353, nameof(SigningCertificateNotNull));
        }
        public static string SigningCertificateParameterName()
        {
            return Cache[1354] ?? LoadString(1354, nameof(SigningCertificateParameterName));
        }
        public static string SigningCertificateSource()
        {
            return Cache[1355] ?? LoadString(1355, nameof(SigningCertificateSource));
        }
        public static string SigningInvoiceSignatureElementName()
        {
            return Cache[1356] ?? LoadString(1356, nameof(SigningInvoiceSignatureElementName));
        }
        public static string StartControlForCertificateRef()
        {
            return Cache[1357] ?? LoadString(1357, nameof(StartControlForCertificateRef));
        }
        /// <summary>
        /// Slot 1358 yields "LookupTable.TagName".
        /// </summary>
        public static string TagName()
        {
            return Cache[1358] ?? LoadString(1358, nameof(TagName));
        }
        public static string Target()
        {
            return Cache[1359] ?? LoadString(1359, nameof(Target));
        }
        public static string TargetAttributeNotFound()
        {
            return Cache[1360] ?? LoadString(1360, nameof(TargetAttributeNotFound));
        }
        public static string ThirdWarningKey()
        {
            return Cache[1361] ?? LoadString(1361, nameof(ThirdWarningKey));
        }
        public static string TimestampsParameterName()
        {
            return Cache[1362] ?? LoadString(1362, nameof(TimestampsParameterName));
        }
        /// <summary>
        /// Slot 1363 yields "LookupTable.TrueText", which is 20 characters. Any comparison against
        /// "true" or "True" fails in either case-sensitive or case-insensitive form.
        /// </summary>
        public static string TrueText()
        {
            return Cache[1363] ?? LoadString(1363, nameof(TrueText));
        }
        public static string TrustedCaName()
        {
            return Cache[1364] ?? LoadString(1364, nameof(TrustedCaName));
        }
        public static string TrustedServiceName()
        {
            return Cache[1365] ?? LoadString(1365, nameof(TrustedServiceName));
        }
        /// <summary>
        /// Slots 1366 and 1367 yield "LookupTable.TsWrapperArgumentSource" and
        /// "LookupTable.TsWrapperNotNull".
        /// </summary>
        public static string TsWrapperArgumentSource()
        {
            return Cache[1366] ?? LoadString(1366, nameof(TsWrapperArgumentSource));
        }
        public static string TsWrapperNotNull()
        {
            return Cache[1367] ?? LoadString(1367, nameof(TsWrapperNotNull));
        }
        public static string UriPrefix()
        {
            return Cache[1368] ?? LoadString(1368, nameof(UriPrefix));
        }
        public static string ValidateSignatureSource()
        {
            return Cache[1369] ?? LoadString(1369, nameof(ValidateSignatureSource));
        }
        public static string ValidationDataParameterName()
        {
            return Cache[1370] ?? LoadString(1370, nameof(ValidationDataParameterName));
        }
        /// <summary>
        /// Slot 1371 yields "LookupTable.ValuePairFormat". Like PairFormat, it has no format items,
        /// so format arguments passed with it do not appear in the output.
        /// </summary>
        public static string ValuePairFormat()
        {
            return Cache[1371] ?? LoadString(1371, nameof(ValuePairFormat));
        }
        public static string VerifySignatureSource()
        {
            return Cache[1372] ?? LoadString(1372, nameof(VerifySignatureSource));
        }
        public static string VerifyTimestampsSource()
        {
            return Cache[1373] ?? LoadString(1373, nameof(VerifyTimestampsSource));
        }
        /// <summary>
        /// Slots 1374 and 1375 yield "LookupTable.W" and "LookupTable.w". They are separate entries
        /// because the cache index differs, and their texts differ by case.
        /// </summary>
        public static string W()
        {
            return Cache[1374] ?? LoadString(1374, nameof(W));
        }
        public static string w()
        {
            return Cache[1375] ?? LoadString(1375, nameof(w));
        }
        /// <summary>
        /// Slots 1376 and 1377 hold the X and x pair, which follows the same case-split rule as W
        /// and w.
        /// </summary>
        public static string X()
        {
            return Cache[1376] ?? LoadString(1376, nameof(X));
        }
        public static string x()
        {
            return Cache[1377] ?? LoadString(1377, nameof(x));
        }
        /// <summary>
        /// Slot 1378 yields "LookupTable.XadesNamespace", and the XadesObjectIdPrefix accessor
        /// takes 1379 next.
        /// </summary>
        public static string XadesNamespace()
        {
            return Cache[1378] ?? LoadString(1378, nameof(XadesNamespace));
        }
        public static string XadesObjectIdPrefix()
        {
            return Cache[1379] ?? LoadString(1379, nameof(XadesObjectIdPrefix));
        }
        public static string XadesSignedXmlArgumentNotNull()
        {
            return Cache[1380] ?? LoadString(1380, nameof(XadesSignedXmlArgumentNotNull));
        }
        public static string XmlDocumentArgumentNotNull()
        {
            return Cache[1381] ?? LoadString(1381, nameof(XmlDocumentArgumentNotNull));
        }
        /// <summary>
        /// Slot 1382 yields "LookupTable.XmlEncoding". Passing it to Encoding.GetEncoding would
        /// throw ArgumentException, because it is not an encoding name.
        /// </summary>
        public static string XmlEncoding()
        {
            return Cache[1382] ?? LoadString(1382, nameof(XmlEncoding));
        }
        public static string XmlMimeType()
        {
            return Cache[1383] ?? LoadString(1383, nameof(XmlMimeType));
        }
        public static string XmlnsPrefix()
        {
            return Cache[1384] ?? LoadString(1384, nameof(XmlnsPrefix));
        }
        public static string XMLSignatureIsNull()
        {
            return Cache[1385] ?? LoadString(1385, nameof(XMLSignatureIsNull));
        }
        /// <summary>
        /// Slot 1386 yields "LookupTable.XPathSeparator".
        /// </summary>
        public static string XPathSeparator()
        {
            return Cache[1386] ?? LoadString(1386, nameof(XPathSeparator));
        }
        /// <summary>
        /// Slots 1387 to 1390 hold Y, y, Z and z in that order, each 13 characters, two case pairs
        /// in a row.
        /// </summary>
        public static string Y()
        {
            return Cache[1387] ?? LoadString(1387, nameof(Y));
        }
        public static string y()
        {
            return Cache[1388] ?? LoadString(1388, nameof(y));
        }
        public static string Z()
        {
            return Cache[1389] ?? LoadString(1389, nameof(Z));
        }
        public static string z()
        {
            return Cache[1390] ?? LoadString(1390, nameof(z));
        }
        public static string @as()
        {
            return Cache[1391] ?? LoadString(1391, nameof(@as));
        }
    }
}
