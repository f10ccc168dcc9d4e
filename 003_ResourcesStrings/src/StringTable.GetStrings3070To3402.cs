/*
 * Returns text entries 3070 through 3402 by number, each through its own static accessor. Every
 * accessor first reads its slot in the shared CachedStrings array. Only when that slot is null
 * does it call DecodeString, passing the same number plus an offset and a length into the packed
 * store. The entries sit end to end in the store: each offset equals the previous entry's offset
 * plus its length, so this span runs from 83661 to 91936, 8275 units over 333 entries. The cache
 * index, the first DecodeString argument and the number in the method name must all agree.
 */
namespace Resources.Strings
{
    internal partial class StringTable
    {
        
    /// <summary>
    /// Entry 3070 opens this span of the store at offset 83661. Every offset below is that number
    /// plus the lengths of all entries before it, so the accessors form one chain. Inserting or
    /// resizing an entry here means shifting every later offset by the same difference.
    /// </summary>
    public static string GetString3070()
    {
      // A non-null slot short-circuits the ?? operator, so DecodeString and its offset and length
      // arguments are evaluated only when the slot is still null. On that path this entry reads 32
      // units starting at 83661, covering 83661 through 83692.
      return StringTable.CachedStrings[3070] ?? DecodeString(3070, 83661, 32);
    }

    public static string GetString3071()
    {
      // Chain check: 83661 + 32 = 83693, which is this offset, and 83693 + 16 = 83709, which is
      // where entry 3072 begins. An offset that broke this sum would make two entries decode
      // overlapping ranges, or leave units that no entry reads.
      return StringTable.CachedStrings[3071] ?? DecodeString(3071, 83693, 16);
    }

    public static string GetString3072()
    {
      // The first DecodeString argument repeats the cache index 3072. Both must name the same
      // entry. If one were edited without the other, the accessor would check one slot but decode
      // the range belonging to another number.
      return StringTable.CachedStrings[3072] ?? DecodeString(3072, 83709, 42);
    }

    public static string GetString3073()
    {
      // At 67 units this is one of the longer entries in the span: 83751 + 67 = 83818, the offset
      // of entry 3074. The length only says how far the read runs, not what it holds.
      return StringTable.CachedStrings[3073] ?? DecodeString(3073, 83751, 67);
    }

    public static string GetString3074()
    {
      return StringTable.CachedStrings[3074] ?? DecodeString(3074, 83818, 45);
    }

    public static string GetString3075()
    {
      // Entry 3075 runs 66 units, from 83863 to 83928, so entry 3076 starts at 83929.
      return StringTable.CachedStrings[3075] ?? DecodeString(3075, 83863, 66);
    }

    public static string GetString3076()
    {
      // Entries 3076, 3077 and 3078 share the length 23 but sit at 83929, 83952 and 83975, each 23
      // past the last. Equal lengths do not make them interchangeable: each reads its own range
      // and is checked under its own slot index.
      return StringTable.CachedStrings[3076] ?? DecodeString(3076, 83929, 23);
    }

    public static string GetString3077()
    {
      return StringTable.CachedStrings[3077] ?? DecodeString(3077, 83952, 23);
    }

    public static string GetString3078()
    {
      return StringTable.CachedStrings[3078] ?? DecodeString(3078, 83975, 23);
    }

    public static string GetString3079()
    {
      // A length of 22 here puts entry 3080 at 83998 + 22 = 84020.
      return StringTable.CachedStrings[3079] ?? DecodeString(3079, 83998, 22);
    }

    public static string GetString3080()
    {
      // Entry 3080 reads 10 units, 84020 to 84029. Short entries follow the same lookup and decode
      // path as long ones, with no special case for size.
      return StringTable.CachedStrings[3080] ?? DecodeString(3080, 84020, 10);
    }

    public static string GetString3081()
    {
      return StringTable.CachedStrings[3081] ?? DecodeString(3081, 84030, 17);
    }

    public static string GetString3082()
    {
      return StringTable.CachedStrings[3082] ?? DecodeString(3082, 84047, 38);
    }

    public static string GetString3083()
    {
      return StringTable.CachedStrings[3083] ?? DecodeString(3083, 84085, 40);
    }

    public static string GetString3084()
    {
      return StringTable.CachedStrings[3084] ?? DecodeString(3084, 84125, 50);
    }

    public static string GetString3085()
    {
      // At 69 units, 84175 + 69 = 84244, which entry 3086 takes as its offset.
      return StringTable.CachedStrings[3085] ?? DecodeString(3085, 84175, 69);
    }

    public static string GetString3086()
    {
      // Three entries of 25 units follow in a row, at 84244, 84269 and 84294, each offset 25 past
      // the previous one.
      return StringTable.CachedStrings[3086] ?? DecodeString(3086, 84244, 25);
    }

    public static string GetString3087()
    {
      return StringTable.CachedStrings[3087] ?? DecodeString(3087, 84269, 25);
    }

    public static string GetString3088()
    {
      return StringTable.CachedStrings[3088] ?? DecodeString(3088, 84294, 25);
    }

    public static string GetString3089()
    {
      return StringTable.CachedStrings[3089] ?? DecodeString(3089, 84319, 22);
    }

    public static string GetString3090()
    {
      // The accessor does not check what DecodeString returns, so whatever it gives back, null
      // included, passes straight to the caller. The caller sees no difference between a cached
      // value and a freshly decoded one.
      return StringTable.CachedStrings[3090] ?? DecodeString(3090, 84341, 20);
    }

    public static string GetString3091()
    {
      return StringTable.CachedStrings[3091] ?? DecodeString(3091, 84361, 19);
    }

    public static string GetString3092()
    {
      return StringTable.CachedStrings[3092] ?? DecodeString(3092, 84380, 34);
    }

    public static string GetString3093()
    {
      return StringTable.CachedStrings[3093] ?? DecodeString(3093, 84414, 36);
    }

    public static string GetString3094()
    {
      return StringTable.CachedStrings[3094] ?? DecodeString(3094, 84450, 34);
    }

    public static string GetString3095()
    {
      return StringTable.CachedStrings[3095] ?? DecodeString(3095, 84484, 31);
    }

    public static string GetString3096()
    {
      return StringTable.CachedStrings[3096] ?? DecodeString(3096, 84515, 36);
    }

    public static string GetString3097()
    {
      // Entry 3097 is only 3 units long, so 84551 + 3 = 84554 is the very next offset. The chain
      // holds even for the shortest entries.
      return StringTable.CachedStrings[3097] ?? DecodeString(3097, 84551, 3);
    }

    public static string GetString3098()
    {
      return StringTable.CachedStrings[3098] ?? DecodeString(3098, 84554, 27);
    }

    public static string GetString3099()
    {
      return StringTable.CachedStrings[3099] ?? DecodeString(3099, 84581, 22);
    }

    public static string GetString3100()
    {
      // Like every accessor here it takes no arguments. The entry number, offset and length are
      // fixed in the body, so callers choose an entry only by which method they call.
      return StringTable.CachedStrings[3100] ?? DecodeString(3100, 84603, 25);
    }

    public static string GetString3101()
    {
      return StringTable.CachedStrings[3101] ?? DecodeString(3101, 84628, 32);
    }

    public static string GetString3102()
    {
      return StringTable.CachedStrings[3102] ?? DecodeString(3102, 84660, 26);
    }

    public static string GetString3103()
    {
      return StringTable.CachedStrings[3103] ?? DecodeString(3103, 84686, 27);
    }

    public static string GetString3104()
    {
      return StringTable.CachedStrings[3104] ?? DecodeString(3104, 84713, 46);
    }

    public static string GetString3105()
    {
      // This entry reads 6 units from 84759 and ends before 84765, where entry 3106 begins.
      return StringTable.CachedStrings[3105] ?? DecodeString(3105, 84759, 6);
    }

    public static string GetString3106()
    {
      return StringTable.CachedStrings[3106] ?? DecodeString(3106, 84765, 46);
    }

    public static string GetString3107()
    {
      return StringTable.CachedStrings[3107] ?? DecodeString(3107, 84811, 10);
    }

    public static string GetString3108()
    {
      return StringTable.CachedStrings[3108] ?? DecodeString(3108, 84821, 27);
    }

    public static string GetString3109()
    {
      // The accessor only reads CachedStrings and never assigns to it. Whether a later call skips
      // the decode depends on the slot being set elsewhere; while it stays null, each call decodes
      // the 37 units from 84848 again.
      return StringTable.CachedStrings[3109] ?? DecodeString(3109, 84848, 37);
    }

    public static string GetString3110()
    {
      // Entry 3110 also spans 6 units: 84885 + 6 = 84891.
      return StringTable.CachedStrings[3110] ?? DecodeString(3110, 84885, 6);
    }

    public static string GetString3111()
    {
      return StringTable.CachedStrings[3111] ?? DecodeString(3111, 84891, 22);
    }

    public static string GetString3112()
    {
      return StringTable.CachedStrings[3112] ?? DecodeString(3112, 84913, 47);
    }

    public static string GetString3113()
    {
      return StringTable.CachedStrings[3113] ?? DecodeString(3113, 84960, 15);
    }

    public static string GetString3114()
    {
      return StringTable.CachedStrings[3114] ?? DecodeString(3114, 84975, 19);
    }

    public static string GetString3115()
    {
      return StringTable.CachedStrings[3115] ?? DecodeString(3115, 84994, 30);
    }

    public static string GetString3116()
    {
      // 49 units starting at 85024 give 85024 + 49 = 85073 for entry 3117.
      return StringTable.CachedStrings[3116] ?? DecodeString(3116, 85024, 49);
    }

    public static string GetString3117()
    {
      return StringTable.CachedStrings[3117] ?? DecodeString(3117, 85073, 15);
    }

    public static string GetString3118()
    {
      // Adding this entry's 56 units to 85088 gives 85144 for entry 3119.
      return StringTable.CachedStrings[3118] ?? DecodeString(3118, 85088, 56);
    }

    public static string GetString3119()
    {
      return StringTable.CachedStrings[3119] ?? DecodeString(3119, 85144, 30);
    }

    public static string GetString3120()
    {
      return StringTable.CachedStrings[3120] ?? DecodeString(3120, 85174, 23);
    }

    public static string GetString3121()
    {
      return StringTable.CachedStrings[3121] ?? DecodeString(3121, 85197, 24);
    }

    public static string GetString3122()
    {
      return StringTable.CachedStrings[3122] ?? DecodeString(3122, 85221, 43);
    }

    public static string GetString3123()
    {
      return StringTable.CachedStrings[3123] ?? DecodeString(3123, 85264, 17);
    }

    public static string GetString3124()
    {
      // A 3-unit entry at 85281; the following accessor starts at 85284.
      return StringTable.CachedStrings[3124] ?? DecodeString(3124, 85281, 3);
    }

    public static string GetString3125()
    {
      return StringTable.CachedStrings[3125] ?? DecodeString(3125, 85284, 48);
    }

    public static string GetString3126()
    {
      return StringTable.CachedStrings[3126] ?? DecodeString(3126, 85332, 6);
    }

    public static string GetString3127()
    {
      return StringTable.CachedStrings[3127] ?? DecodeString(3127, 85338, 16);
    }

    public static string GetString3128()
    {
      return StringTable.CachedStrings[3128] ?? DecodeString(3128, 85354, 47);
    }

    public static string GetString3129()
    {
      return StringTable.CachedStrings[3129] ?? DecodeString(3129, 85401, 11);
    }

    public static string GetString3130()
    {
      return StringTable.CachedStrings[3130] ?? DecodeString(3130, 85412, 18);
    }

    public static string GetString3131()
    {
      return StringTable.CachedStrings[3131] ?? DecodeString(3131, 85430, 46);
    }

    public static string GetString3132()
    {
      // 14 units at 85476; the next entry, 3133, begins at 85490.
      return StringTable.CachedStrings[3132] ?? DecodeString(3132, 85476, 14);
    }

    public static string GetString3133()
    {
      return StringTable.CachedStrings[3133] ?? DecodeString(3133, 85490, 45);
    }

    public static string GetString3134()
    {
      return StringTable.CachedStrings[3134] ?? DecodeString(3134, 85535, 41);
    }

    public static string GetString3135()
    {
      return StringTable.CachedStrings[3135] ?? DecodeString(3135, 85576, 7);
    }

    public static string GetString3136()
    {
      return StringTable.CachedStrings[3136] ?? DecodeString(3136, 85583, 8);
    }

    public static string GetString3137()
    {
      return StringTable.CachedStrings[3137] ?? DecodeString(3137, 85591, 23);
    }

    public static string GetString3138()
    {
      return StringTable.CachedStrings[3138] ?? DecodeString(3138, 85614, 24);
    }

    public static string GetString3139()
    {
      return StringTable.CachedStrings[3139] ?? DecodeString(3139, 85638, 26);
    }

    public static string GetString3140()
    {
      return StringTable.CachedStrings[3140] ?? DecodeString(3140, 85664, 19);
    }

    public static string GetString3141()
    {
      return StringTable.CachedStrings[3141] ?? DecodeString(3141, 85683, 36);
    }

    public static string GetString3142()
    {
      return StringTable.CachedStrings[3142] ?? DecodeString(3142, 85719, 36);
    }

    public static string GetString3143()
    {
      return StringTable.CachedStrings[3143] ?? DecodeString(3143, 85755, 26);
    }

    public static string GetString3144()
    {
      // Entry 3144 is the longest in this file at 257 units, 85781 through 86037. Its decode call
      // does the most work when the slot is null. Once the slot holds a string, every call costs
      // the same single lookup as any other entry.
      return StringTable.CachedStrings[3144] ?? DecodeString(3144, 85781, 257);
    }

    public static string GetString3145()
    {
      // Picking up after the long entry: 85781 + 257 = 86038, this offset.
      return StringTable.CachedStrings[3145] ?? DecodeString(3145, 86038, 47);
    }

    public static string GetString3146()
    {
      return StringTable.CachedStrings[3146] ?? DecodeString(3146, 86085, 23);
    }

    public static string GetString3147()
    {
      return StringTable.CachedStrings[3147] ?? DecodeString(3147, 86108, 46);
    }

    public static string GetString3148()
    {
      return StringTable.CachedStrings[3148] ?? DecodeString(3148, 86154, 45);
    }

    public static string GetString3149()
    {
      return StringTable.CachedStrings[3149] ?? DecodeString(3149, 86199, 21);
    }

    public static string GetString3150()
    {
      return StringTable.CachedStrings[3150] ?? DecodeString(3150, 86220, 44);
    }

    public static string GetString3151()
    {
      return StringTable.CachedStrings[3151] ?? DecodeString(3151, 86264, 59);
    }

    public static string GetString3152()
    {
      return StringTable.CachedStrings[3152] ?? DecodeString(3152, 86323, 53);
    }

    public static string GetString3153()
    {
      // Entry 3153 reads just 4 units, 86376 to 86379. Four-unit entries recur at 3157, 3165,
      // 3166, 3170, 3171, 3189, 3194, 3200 and 3202, each with its own distinct offset.
      return StringTable.CachedStrings[3153] ?? DecodeString(3153, 86376, 4);
    }

    public static string GetString3154()
    {
      return StringTable.CachedStrings[3154] ?? DecodeString(3154, 86380, 37);
    }

    public static string GetString3155()
    {
      return StringTable.CachedStrings[3155] ?? DecodeString(3155, 86417, 32);
    }

    public static string GetString3156()
    {
      return StringTable.CachedStrings[3156] ?? DecodeString(3156, 86449, 42);
    }

    public static string GetString3157()
    {
      return StringTable.CachedStrings[3157] ?? DecodeString(3157, 86491, 4);
    }

    public static string GetString3158()
    {
      return StringTable.CachedStrings[3158] ?? DecodeString(3158, 86495, 23);
    }

    public static string GetString3159()
    {
      return StringTable.CachedStrings[3159] ?? DecodeString(3159, 86518, 37);
    }

    public static string GetString3160()
    {
      // These accessors are public, but the enclosing class is internal, so they can be called
      // only from inside the same assembly.
      return StringTable.CachedStrings[3160] ?? DecodeString(3160, 86555, 23);
    }

    public static string GetString3161()
    {
      return StringTable.CachedStrings[3161] ?? DecodeString(3161, 86578, 55);
    }

    public static string GetString3162()
    {
      return StringTable.CachedStrings[3162] ?? DecodeString(3162, 86633, 3);
    }

    public static string GetString3163()
    {
      return StringTable.CachedStrings[3163] ?? DecodeString(3163, 86636, 14);
    }

    public static string GetString3164()
    {
      return StringTable.CachedStrings[3164] ?? DecodeString(3164, 86650, 12);
    }

    public static string GetString3165()
    {
      return StringTable.CachedStrings[3165] ?? DecodeString(3165, 86662, 4);
    }

    public static string GetString3166()
    {
      // Entries 3165 and 3166 are adjacent 4-unit ranges at 86662 and 86666. This one ends at
      // 86669, so 3167 begins at 86670.
      return StringTable.CachedStrings[3166] ?? DecodeString(3166, 86666, 4);
    }

    public static string GetString3167()
    {
      return StringTable.CachedStrings[3167] ?? DecodeString(3167, 86670, 32);
    }

    public static string GetString3168()
    {
      // 74 units from 86702 give 86776 for entry 3169.
      return StringTable.CachedStrings[3168] ?? DecodeString(3168, 86702, 74);
    }

    public static string GetString3169()
    {
      return StringTable.CachedStrings[3169] ?? DecodeString(3169, 86776, 23);
    }

    public static string GetString3170()
    {
      return StringTable.CachedStrings[3170] ?? DecodeString(3170, 86799, 4);
    }

    public static string GetString3171()
    {
      return StringTable.CachedStrings[3171] ?? DecodeString(3171, 86803, 4);
    }

    public static string GetString3172()
    {
      return StringTable.CachedStrings[3172] ?? DecodeString(3172, 86807, 32);
    }

    public static string GetString3173()
    {
      return StringTable.CachedStrings[3173] ?? DecodeString(3173, 86839, 26);
    }

    public static string GetString3174()
    {
      return StringTable.CachedStrings[3174] ?? DecodeString(3174, 86865, 37);
    }

    public static string GetString3175()
    {
      // Entries 3174 and 3175 both run 37 units, from 86865 and 86902; 86902 + 37 = 86939 starts
      // 3176.
      return StringTable.CachedStrings[3175] ?? DecodeString(3175, 86902, 37);
    }

    public static string GetString3176()
    {
      return StringTable.CachedStrings[3176] ?? DecodeString(3176, 86939, 34);
    }

    public static string GetString3177()
    {
      return StringTable.CachedStrings[3177] ?? DecodeString(3177, 86973, 23);
    }

    public static string GetString3178()
    {
      return StringTable.CachedStrings[3178] ?? DecodeString(3178, 86996, 14);
    }

    public static string GetString3179()
    {
      // This entry is 5 units long: 87010 + 5 = 87015.
      return StringTable.CachedStrings[3179] ?? DecodeString(3179, 87010, 5);
    }

    public static string GetString3180()
    {
      return StringTable.CachedStrings[3180] ?? DecodeString(3180, 87015, 14);
    }

    public static string GetString3181()
    {
      return StringTable.CachedStrings[3181] ?? DecodeString(3181, 87029, 42);
    }

    public static string GetString3182()
    {
      return StringTable.CachedStrings[3182] ?? DecodeString(3182, 87071, 34);
    }

    public static string GetString3183()
    {
      return StringTable.CachedStrings[3183] ?? DecodeString(3183, 87105, 34);
    }

    public static string GetString3184()
    {
      return StringTable.CachedStrings[3184] ?? DecodeString(3184, 87139, 5);
    }

    public static string GetString3185()
    {
      return StringTable.CachedStrings[3185] ?? DecodeString(3185, 87144, 10);
    }

    public static string GetString3186()
    {
      return StringTable.CachedStrings[3186] ?? DecodeString(3186, 87154, 26);
    }

    public static string GetString3187()
    {
      return StringTable.CachedStrings[3187] ?? DecodeString(3187, 87180, 10);
    }

    public static string GetString3188()
    {
      // Entry 3188 is 56 units long: 87190 + 56 = 87246, which is where the 4-unit entry 3189
      // starts.
      return StringTable.CachedStrings[3188] ?? DecodeString(3188, 87190, 56);
    }

    public static string GetString3189()
    {
      return StringTable.CachedStrings[3189] ?? DecodeString(3189, 87246, 4);
    }

    public static string GetString3190()
    {
      return StringTable.CachedStrings[3190] ?? DecodeString(3190, 87250, 32);
    }

    public static string GetString3191()
    {
      return StringTable.CachedStrings[3191] ?? DecodeString(3191, 87282, 32);
    }

    public static string GetString3192()
    {
      return StringTable.CachedStrings[3192] ?? DecodeString(3192, 87314, 23);
    }

    public static string GetString3193()
    {
      return StringTable.CachedStrings[3193] ?? DecodeString(3193, 87337, 23);
    }

    public static string GetString3194()
    {
      return StringTable.CachedStrings[3194] ?? DecodeString(3194, 87360, 4);
    }

    public static string GetString3195()
    {
      return StringTable.CachedStrings[3195] ?? DecodeString(3195, 87364, 11);
    }

    public static string GetString3196()
    {
      return StringTable.CachedStrings[3196] ?? DecodeString(3196, 87375, 38);
    }

    public static string GetString3197()
    {
      return StringTable.CachedStrings[3197] ?? DecodeString(3197, 87413, 42);
    }

    public static string GetString3198()
    {
      return StringTable.CachedStrings[3198] ?? DecodeString(3198, 87455, 7);
    }

    public static string GetString3199()
    {
      return StringTable.CachedStrings[3199] ?? DecodeString(3199, 87462, 38);
    }

    public static string GetString3200()
    {
      // Entry 3200 is 4 units at 87500, so entry 3201 begins at 87504.
      return StringTable.CachedStrings[3200] ?? DecodeString(3200, 87500, 4);
    }

    public static string GetString3201()
    {
      return StringTable.CachedStrings[3201] ?? DecodeString(3201, 87504, 19);
    }

    public static string GetString3202()
    {
      return StringTable.CachedStrings[3202] ?? DecodeString(3202, 87523, 4);
    }

    public static string GetString3203()
    {
      return StringTable.CachedStrings[3203] ?? DecodeString(3203, 87527, 10);
    }

    public static string GetString3204()
    {
      return StringTable.CachedStrings[3204] ?? DecodeString(3204, 87537, 38);
    }

    public static string GetString3205()
    {
      return StringTable.CachedStrings[3205] ?? DecodeString(3205, 87575, 21);
    }

    public static string GetString3206()
    {
      return StringTable.CachedStrings[3206] ?? DecodeString(3206, 87596, 27);
    }

    public static string GetString3207()
    {
      // 51 units from 87623; entry 3208 picks up at 87674.
      return StringTable.CachedStrings[3207] ?? DecodeString(3207, 87623, 51);
    }

    public static string GetString3208()
    {
      return StringTable.CachedStrings[3208] ?? DecodeString(3208, 87674, 6);
    }

    public static string GetString3209()
    {
      return StringTable.CachedStrings[3209] ?? DecodeString(3209, 87680, 42);
    }

    public static string GetString3210()
    {
      return StringTable.CachedStrings[3210] ?? DecodeString(3210, 87722, 32);
    }

    public static string GetString3211()
    {
      return StringTable.CachedStrings[3211] ?? DecodeString(3211, 87754, 29);
    }

    public static string GetString3212()
    {
      return StringTable.CachedStrings[3212] ?? DecodeString(3212, 87783, 33);
    }

    public static string GetString3213()
    {
      return StringTable.CachedStrings[3213] ?? DecodeString(3213, 87816, 7);
    }

    public static string GetString3214()
    {
      return StringTable.CachedStrings[3214] ?? DecodeString(3214, 87823, 6);
    }

    public static string GetString3215()
    {
      return StringTable.CachedStrings[3215] ?? DecodeString(3215, 87829, 18);
    }

    public static string GetString3216()
    {
      return StringTable.CachedStrings[3216] ?? DecodeString(3216, 87847, 28);
    }

    public static string GetString3217()
    {
      return StringTable.CachedStrings[3217] ?? DecodeString(3217, 87875, 5);
    }

    public static string GetString3218()
    {
      // 15 units: 87880 + 15 = 87895, the offset of entry 3219.
      return StringTable.CachedStrings[3218] ?? DecodeString(3218, 87880, 15);
    }

    public static string GetString3219()
    {
      return StringTable.CachedStrings[3219] ?? DecodeString(3219, 87895, 16);
    }

    public static string GetString3220()
    {
      return StringTable.CachedStrings[3220] ?? DecodeString(3220, 87911, 24);
    }

    public static string GetString3221()
    {
      return StringTable.CachedStrings[3221] ?? DecodeString(3221, 87935, 26);
    }

    public static string GetString3222()
    {
      return StringTable.CachedStrings[3222] ?? DecodeString(3222, 87961, 11);
    }

    public static string GetString3223()
    {
      return StringTable.CachedStrings[3223] ?? DecodeString(3223, 87972, 16);
    }

    public static string GetString3224()
    {
      return StringTable.CachedStrings[3224] ?? DecodeString(3224, 87988, 27);
    }

    public static string GetString3225()
    {
      return StringTable.CachedStrings[3225] ?? DecodeString(3225, 88015, 32);
    }

    public static string GetString3226()
    {
      return StringTable.CachedStrings[3226] ?? DecodeString(3226, 88047, 8);
    }

    public static string GetString3227()
    {
      return StringTable.CachedStrings[3227] ?? DecodeString(3227, 88055, 35);
    }

    public static string GetString3228()
    {
      return StringTable.CachedStrings[3228] ?? DecodeString(3228, 88090, 5);
    }

    public static string GetString3229()
    {
      return StringTable.CachedStrings[3229] ?? DecodeString(3229, 88095, 24);
    }

    public static string GetString3230()
    {
      return StringTable.CachedStrings[3230] ?? DecodeString(3230, 88119, 3);
    }

    public static string GetString3231()
    {
      return StringTable.CachedStrings[3231] ?? DecodeString(3231, 88122, 34);
    }

    public static string GetString3232()
    {
      return StringTable.CachedStrings[3232] ?? DecodeString(3232, 88156, 35);
    }

    public static string GetString3233()
    {
      // Entry 3233 is 2 units long, at 88191 and 88192, so 3234 starts at 88193.
      return StringTable.CachedStrings[3233] ?? DecodeString(3233, 88191, 2);
    }

    public static string GetString3234()
    {
      return StringTable.CachedStrings[3234] ?? DecodeString(3234, 88193, 15);
    }

    public static string GetString3235()
    {
      return StringTable.CachedStrings[3235] ?? DecodeString(3235, 88208, 3);
    }

    public static string GetString3236()
    {
      // Entries 3236 to 3238 are 56, 58 and 53 units: 88211 + 56 = 88267, then + 58 = 88325, then
      // + 53 = 88378.
      return StringTable.CachedStrings[3236] ?? DecodeString(3236, 88211, 56);
    }

    public static string GetString3237()
    {
      return StringTable.CachedStrings[3237] ?? DecodeString(3237, 88267, 58);
    }

    public static string GetString3238()
    {
      return StringTable.CachedStrings[3238] ?? DecodeString(3238, 88325, 53);
    }

    public static string GetString3239()
    {
      return StringTable.CachedStrings[3239] ?? DecodeString(3239, 88378, 33);
    }

    public static string GetString3240()
    {
      return StringTable.CachedStrings[3240] ?? DecodeString(3240, 88411, 54);
    }

    public static string GetString3241()
    {
      return StringTable.CachedStrings[3241] ?? DecodeString(3241, 88465, 8);
    }

    public static string GetString3242()
    {
      // From here to entry 3263 the lengths alternate 39 and 14, so each pair advances the offset
      // by 53. Eleven pairs take the chain from 88473 to 88473 + 11 × 53 = 89056, the offset of
      // entry 3264.
      return StringTable.CachedStrings[3242] ?? DecodeString(3242, 88473, 39);
    }

    public static string GetString3243()
    {
      // The 14-unit half of the first pair: 88473 + 39 = 88512 is this offset, and 88512 + 14 =
      // 88526 starts entry 3244.
      return StringTable.CachedStrings[3243] ?? DecodeString(3243, 88512, 14);
    }

    public static string GetString3244()
    {
      return StringTable.CachedStrings[3244] ?? DecodeString(3244, 88526, 39);
    }

    public static string GetString3245()
    {
      return StringTable.CachedStrings[3245] ?? DecodeString(3245, 88565, 14);
    }

    public static string GetString3246()
    {
      return StringTable.CachedStrings[3246] ?? DecodeString(3246, 88579, 39);
    }

    public static string GetString3247()
    {
      return StringTable.CachedStrings[3247] ?? DecodeString(3247, 88618, 14);
    }

    public static string GetString3248()
    {
      return StringTable.CachedStrings[3248] ?? DecodeString(3248, 88632, 39);
    }

    public static string GetString3249()
    {
      return StringTable.CachedStrings[3249] ?? DecodeString(3249, 88671, 14);
    }

    public static string GetString3250()
    {
      return StringTable.CachedStrings[3250] ?? DecodeString(3250, 88685, 39);
    }

    public static string GetString3251()
    {
      return StringTable.CachedStrings[3251] ?? DecodeString(3251, 88724, 14);
    }

    public static string GetString3252()
    {
      return StringTable.CachedStrings[3252] ?? DecodeString(3252, 88738, 39);
    }

    public static string GetString3253()
    {
      return StringTable.CachedStrings[3253] ?? DecodeString(3253, 88777, 14);
    }

    public static string GetString3254()
    {
      // Still in the alternating run: 88791 is 88473 + 6 × 53, the start of the seventh 39-unit
      // entry.
      return StringTable.CachedStrings[3254] ?? DecodeString(3254, 88791, 39);
    }

    public static string GetString3255()
    {
      return StringTable.CachedStrings[3255] ?? DecodeString(3255, 88830, 14);
    }

    public static string GetString3256()
    {
      return StringTable.CachedStrings[3256] ?? DecodeString(3256, 88844, 39);
    }

    public static string GetString3257()
    {
      return StringTable.CachedStrings[3257] ?? DecodeString(3257, 88883, 14);
    }

    public static string GetString3258()
    {
      return StringTable.CachedStrings[3258] ?? DecodeString(3258, 88897, 39);
    }

    public static string GetString3259()
    {
      return StringTable.CachedStrings[3259] ?? DecodeString(3259, 88936, 14);
    }

    public static string GetString3260()
    {
      return StringTable.CachedStrings[3260] ?? DecodeString(3260, 88950, 39);
    }

    public static string GetString3261()
    {
      return StringTable.CachedStrings[3261] ?? DecodeString(3261, 88989, 14);
    }

    public static string GetString3262()
    {
      return StringTable.CachedStrings[3262] ?? DecodeString(3262, 89003, 39);
    }

    public static string GetString3263()
    {
      // Last entry of the alternating run: 14 units from 89042, ending just before 89056.
      return StringTable.CachedStrings[3263] ?? DecodeString(3263, 89042, 14);
    }

    public static string GetString3264()
    {
      // A second alternating run begins, with 37 then 12 units per pair through entry 3281. Each
      // pair spans 49, and nine pairs give 89056 + 9 × 49 = 89497, the offset of entry 3282.
      return StringTable.CachedStrings[3264] ?? DecodeString(3264, 89056, 37);
    }

    public static string GetString3265()
    {
      return StringTable.CachedStrings[3265] ?? DecodeString(3265, 89093, 12);
    }

    public static string GetString3266()
    {
      return StringTable.CachedStrings[3266] ?? DecodeString(3266, 89105, 37);
    }

    public static string GetString3267()
    {
      return StringTable.CachedStrings[3267] ?? DecodeString(3267, 89142, 12);
    }

    public static string GetString3268()
    {
      return StringTable.CachedStrings[3268] ?? DecodeString(3268, 89154, 37);
    }

    public static string GetString3269()
    {
      return StringTable.CachedStrings[3269] ?? DecodeString(3269, 89191, 12);
    }

    public static string GetString3270()
    {
      return StringTable.CachedStrings[3270] ?? DecodeString(3270, 89203, 37);
    }

    public static string GetString3271()
    {
      return StringTable.CachedStrings[3271] ?? DecodeString(3271, 89240, 12);
    }

    public static string GetString3272()
    {
      return StringTable.CachedStrings[3272] ?? DecodeString(3272, 89252, 37);
    }

    public static string GetString3273()
    {
      return StringTable.CachedStrings[3273] ?? DecodeString(3273, 89289, 12);
    }

    public static string GetString3274()
    {
      return StringTable.CachedStrings[3274] ?? DecodeString(3274, 89301, 37);
    }

    public static string GetString3275()
    {
      // Entry 3275 is the 12-unit half of the sixth pair: 89301 + 37 = 89338, and 89338 + 12 =
      // 89350 for entry 3276.
      return StringTable.CachedStrings[3275] ?? DecodeString(3275, 89338, 12);
    }

    public static string GetString3276()
    {
      return StringTable.CachedStrings[3276] ?? DecodeString(3276, 89350, 37);
    }

    public static string GetString3277()
    {
      return StringTable.CachedStrings[3277] ?? DecodeString(3277, 89387, 12);
    }

    public static string GetString3278()
    {
      return StringTable.CachedStrings[3278] ?? DecodeString(3278, 89399, 37);
    }

    public static string GetString3279()
    {
      return StringTable.CachedStrings[3279] ?? DecodeString(3279, 89436, 12);
    }

    public static string GetString3280()
    {
      return StringTable.CachedStrings[3280] ?? DecodeString(3280, 89448, 37);
    }

    public static string GetString3281()
    {
      return StringTable.CachedStrings[3281] ?? DecodeString(3281, 89485, 12);
    }

    public static string GetString3282()
    {
      // The regular pattern ends here. Entry 3282 goes back to 39 units: 89497 + 39 = 89536.
      return StringTable.CachedStrings[3282] ?? DecodeString(3282, 89497, 39);
    }

    public static string GetString3283()
    {
      return StringTable.CachedStrings[3283] ?? DecodeString(3283, 89536, 14);
    }

    public static string GetString3284()
    {
      return StringTable.CachedStrings[3284] ?? DecodeString(3284, 89550, 38);
    }

    public static string GetString3285()
    {
      return StringTable.CachedStrings[3285] ?? DecodeString(3285, 89588, 29);
    }

    public static string GetString3286()
    {
      return StringTable.CachedStrings[3286] ?? DecodeString(3286, 89617, 37);
    }

    public static string GetString3287()
    {
      return StringTable.CachedStrings[3287] ?? DecodeString(3287, 89654, 33);
    }

    public static string GetString3288()
    {
      return StringTable.CachedStrings[3288] ?? DecodeString(3288, 89687, 45);
    }

    public static string GetString3289()
    {
      return StringTable.CachedStrings[3289] ?? DecodeString(3289, 89732, 28);
    }

    public static string GetString3290()
    {
      // 11 units at 89760; 3291 follows at 89771.
      return StringTable.CachedStrings[3290] ?? DecodeString(3290, 89760, 11);
    }

    public static string GetString3291()
    {
      return StringTable.CachedStrings[3291] ?? DecodeString(3291, 89771, 21);
    }

    public static string GetString3292()
    {
      return StringTable.CachedStrings[3292] ?? DecodeString(3292, 89792, 32);
    }

    public static string GetString3293()
    {
      return StringTable.CachedStrings[3293] ?? DecodeString(3293, 89824, 30);
    }

    public static string GetString3294()
    {
      return StringTable.CachedStrings[3294] ?? DecodeString(3294, 89854, 39);
    }

    public static string GetString3295()
    {
      return StringTable.CachedStrings[3295] ?? DecodeString(3295, 89893, 48);
    }

    public static string GetString3296()
    {
      return StringTable.CachedStrings[3296] ?? DecodeString(3296, 89941, 32);
    }

    public static string GetString3297()
    {
      return StringTable.CachedStrings[3297] ?? DecodeString(3297, 89973, 19);
    }

    public static string GetString3298()
    {
      return StringTable.CachedStrings[3298] ?? DecodeString(3298, 89992, 28);
    }

    public static string GetString3299()
    {
      // Entry 3299 is a single unit at 90020, the shortest range in the file, so 3300 starts at
      // 90021.
      return StringTable.CachedStrings[3299] ?? DecodeString(3299, 90020, 1);
    }

    public static string GetString3300()
    {
      return StringTable.CachedStrings[3300] ?? DecodeString(3300, 90021, 21);
    }

    public static string GetString3301()
    {
      return StringTable.CachedStrings[3301] ?? DecodeString(3301, 90042, 11);
    }

    public static string GetString3302()
    {
      return StringTable.CachedStrings[3302] ?? DecodeString(3302, 90053, 27);
    }

    public static string GetString3303()
    {
      return StringTable.CachedStrings[3303] ?? DecodeString(3303, 90080, 30);
    }

    public static string GetString3304()
    {
      return StringTable.CachedStrings[3304] ?? DecodeString(3304, 90110, 31);
    }

    public static string GetString3305()
    {
      return StringTable.CachedStrings[3305] ?? DecodeString(3305, 90141, 39);
    }

    public static string GetString3306()
    {
      // 7 units from 90180; 3307 follows at 90187.
      return StringTable.CachedStrings[3306] ?? DecodeString(3306, 90180, 7);
    }

    public static string GetString3307()
    {
      return StringTable.CachedStrings[3307] ?? DecodeString(3307, 90187, 29);
    }

    public static string GetString3308()
    {
      return StringTable.CachedStrings[3308] ?? DecodeString(3308, 90216, 49);
    }

    public static string GetString3309()
    {
      return StringTable.CachedStrings[3309] ?? DecodeString(3309, 90265, 33);
    }

    public static string GetString3310()
    {
      return StringTable.CachedStrings[3310] ?? DecodeString(3310, 90298, 21);
    }

    public static string GetString3311()
    {
      return StringTable.CachedStrings[3311] ?? DecodeString(3311, 90319, 36);
    }

    public static string GetString3312()
    {
      return StringTable.CachedStrings[3312] ?? DecodeString(3312, 90355, 27);
    }

    public static string GetString3313()
    {
      return StringTable.CachedStrings[3313] ?? DecodeString(3313, 90382, 23);
    }

    public static string GetString3314()
    {
      return StringTable.CachedStrings[3314] ?? DecodeString(3314, 90405, 18);
    }

    public static string GetString3315()
    {
      return StringTable.CachedStrings[3315] ?? DecodeString(3315, 90423, 25);
    }

    public static string GetString3316()
    {
      return StringTable.CachedStrings[3316] ?? DecodeString(3316, 90448, 27);
    }

    public static string GetString3317()
    {
      return StringTable.CachedStrings[3317] ?? DecodeString(3317, 90475, 11);
    }

    public static string GetString3318()
    {
      return StringTable.CachedStrings[3318] ?? DecodeString(3318, 90486, 30);
    }

    public static string GetString3319()
    {
      // 29 units from 90516 make the next offset 90545.
      return StringTable.CachedStrings[3319] ?? DecodeString(3319, 90516, 29);
    }

    public static string GetString3320()
    {
      return StringTable.CachedStrings[3320] ?? DecodeString(3320, 90545, 23);
    }

    public static string GetString3321()
    {
      return StringTable.CachedStrings[3321] ?? DecodeString(3321, 90568, 23);
    }

    public static string GetString3322()
    {
      return StringTable.CachedStrings[3322] ?? DecodeString(3322, 90591, 39);
    }

    public static string GetString3323()
    {
      return StringTable.CachedStrings[3323] ?? DecodeString(3323, 90630, 13);
    }

    public static string GetString3324()
    {
      return StringTable.CachedStrings[3324] ?? DecodeString(3324, 90643, 20);
    }

    public static string GetString3325()
    {
      return StringTable.CachedStrings[3325] ?? DecodeString(3325, 90663, 17);
    }

    public static string GetString3326()
    {
      return StringTable.CachedStrings[3326] ?? DecodeString(3326, 90680, 7);
    }

    public static string GetString3327()
    {
      // 9 units at 90687 give 90696 for entry 3328.
      return StringTable.CachedStrings[3327] ?? DecodeString(3327, 90687, 9);
    }

    public static string GetString3328()
    {
      return StringTable.CachedStrings[3328] ?? DecodeString(3328, 90696, 24);
    }

    public static string GetString3329()
    {
      return StringTable.CachedStrings[3329] ?? DecodeString(3329, 90720, 8);
    }

    public static string GetString3330()
    {
      return StringTable.CachedStrings[3330] ?? DecodeString(3330, 90728, 23);
    }

    public static string GetString3331()
    {
      return StringTable.CachedStrings[3331] ?? DecodeString(3331, 90751, 22);
    }

    public static string GetString3332()
    {
      return StringTable.CachedStrings[3332] ?? DecodeString(3332, 90773, 21);
    }

    public static string GetString3333()
    {
      return StringTable.CachedStrings[3333] ?? DecodeString(3333, 90794, 4);
    }

    public static string GetString3334()
    {
      return StringTable.CachedStrings[3334] ?? DecodeString(3334, 90798, 33);
    }

    public static string GetString3335()
    {
      return StringTable.CachedStrings[3335] ?? DecodeString(3335, 90831, 3);
    }

    public static string GetString3336()
    {
      return StringTable.CachedStrings[3336] ?? DecodeString(3336, 90834, 13);
    }

    public static string GetString3337()
    {
      // Entry 3337 is 2 units, at 90847 and 90848, with 3338 starting at 90849.
      return StringTable.CachedStrings[3337] ?? DecodeString(3337, 90847, 2);
    }

    public static string GetString3338()
    {
      return StringTable.CachedStrings[3338] ?? DecodeString(3338, 90849, 13);
    }

    public static string GetString3339()
    {
      return StringTable.CachedStrings[3339] ?? DecodeString(3339, 90862, 30);
    }

    public static string GetString3340()
    {
      return StringTable.CachedStrings[3340] ?? DecodeString(3340, 90892, 30);
    }

    public static string GetString3341()
    {
      return StringTable.CachedStrings[3341] ?? DecodeString(3341, 90922, 21);
    }

    public static string GetString3342()
    {
      return StringTable.CachedStrings[3342] ?? DecodeString(3342, 90943, 39);
    }

    public static string GetString3343()
    {
      return StringTable.CachedStrings[3343] ?? DecodeString(3343, 90982, 27);
    }

    public static string GetString3344()
    {
      return StringTable.CachedStrings[3344] ?? DecodeString(3344, 91009, 21);
    }

    public static string GetString3345()
    {
      // 19 units from 91030 reach 91049, the start of entry 3346.
      return StringTable.CachedStrings[3345] ?? DecodeString(3345, 91030, 19);
    }

    public static string GetString3346()
    {
      return StringTable.CachedStrings[3346] ?? DecodeString(3346, 91049, 15);
    }

    public static string GetString3347()
    {
      return StringTable.CachedStrings[3347] ?? DecodeString(3347, 91064, 26);
    }

    public static string GetString3348()
    {
      return StringTable.CachedStrings[3348] ?? DecodeString(3348, 91090, 11);
    }

    public static string GetString3349()
    {
      return StringTable.CachedStrings[3349] ?? DecodeString(3349, 91101, 31);
    }

    public static string GetString3350()
    {
      return StringTable.CachedStrings[3350] ?? DecodeString(3350, 91132, 14);
    }

    public static string GetString3351()
    {
      return StringTable.CachedStrings[3351] ?? DecodeString(3351, 91146, 31);
    }

    public static string GetString3352()
    {
      return StringTable.CachedStrings[3352] ?? DecodeString(3352, 91177, 31);
    }

    public static string GetString3353()
    {
      // 5 units at 91208, ending before 91213.
      return StringTable.CachedStrings[3353] ?? DecodeString(3353, 91208, 5);
    }

    public static string GetString3354()
    {
      return StringTable.CachedStrings[3354] ?? DecodeString(3354, 91213, 29);
    }

    public static string GetString3355()
    {
      return StringTable.CachedStrings[3355] ?? DecodeString(3355, 91242, 41);
    }

    public static string GetString3356()
    {
      return StringTable.CachedStrings[3356] ?? DecodeString(3356, 91283, 47);
    }

    public static string GetString3357()
    {
      return StringTable.CachedStrings[3357] ?? DecodeString(3357, 91330, 38);
    }

    public static string GetString3358()
    {
      // 51 units from 91368: 91368 + 51 = 91419.
      return StringTable.CachedStrings[3358] ?? DecodeString(3358, 91368, 51);
    }

    public static string GetString3359()
    {
      return StringTable.CachedStrings[3359] ?? DecodeString(3359, 91419, 15);
    }

    public static string GetString3360()
    {
      return StringTable.CachedStrings[3360] ?? DecodeString(3360, 91434, 7);
    }

    public static string GetString3361()
    {
      return StringTable.CachedStrings[3361] ?? DecodeString(3361, 91441, 21);
    }

    public static string GetString3362()
    {
      return StringTable.CachedStrings[3362] ?? DecodeString(3362, 91462, 15);
    }

    public static string GetString3363()
    {
      return StringTable.CachedStrings[3363] ?? DecodeString(3363, 91477, 23);
    }

    public static string GetString3364()
    {
      return StringTable.CachedStrings[3364] ?? DecodeString(3364, 91500, 7);
    }

    public static string GetString3365()
    {
      return StringTable.CachedStrings[3365] ?? DecodeString(3365, 91507, 8);
    }

    public static string GetString3366()
    {
      // Entry 3366 is 3 units, so 91515 + 3 = 91518 for entry 3367.
      return StringTable.CachedStrings[3366] ?? DecodeString(3366, 91515, 3);
    }

    public static string GetString3367()
    {
      return StringTable.CachedStrings[3367] ?? DecodeString(3367, 91518, 37);
    }

    public static string GetString3368()
    {
      return StringTable.CachedStrings[3368] ?? DecodeString(3368, 91555, 26);
    }

    public static string GetString3369()
    {
      return StringTable.CachedStrings[3369] ?? DecodeString(3369, 91581, 8);
    }

    public static string GetString3370()
    {
      // Entries 3370 through 3391 are all 9 units long, 22 in a row, so each offset is 91589 plus
      // 9 times its distance from 3370. The run ends at 91589 + 22 × 9 = 91787, the offset of
      // entry 3392.
      return StringTable.CachedStrings[3370] ?? DecodeString(3370, 91589, 9);
    }

    public static string GetString3371()
    {
      return StringTable.CachedStrings[3371] ?? DecodeString(3371, 91598, 9);
    }

    public static string GetString3372()
    {
      return StringTable.CachedStrings[3372] ?? DecodeString(3372, 91607, 9);
    }

    public static string GetString3373()
    {
      return StringTable.CachedStrings[3373] ?? DecodeString(3373, 91616, 9);
    }

    public static string GetString3374()
    {
      return StringTable.CachedStrings[3374] ?? DecodeString(3374, 91625, 9);
    }

    public static string GetString3375()
    {
      return StringTable.CachedStrings[3375] ?? DecodeString(3375, 91634, 9);
    }

    public static string GetString3376()
    {
      return StringTable.CachedStrings[3376] ?? DecodeString(3376, 91643, 9);
    }

    public static string GetString3377()
    {
      return StringTable.CachedStrings[3377] ?? DecodeString(3377, 91652, 9);
    }

    public static string GetString3378()
    {
      return StringTable.CachedStrings[3378] ?? DecodeString(3378, 91661, 9);
    }

    public static string GetString3379()
    {
      return StringTable.CachedStrings[3379] ?? DecodeString(3379, 91670, 9);
    }

    public static string GetString3380()
    {
      return StringTable.CachedStrings[3380] ?? DecodeString(3380, 91679, 9);
    }

    public static string GetString3381()
    {
      // By the run's formula, entry 3381 sits at 91589 + 11 × 9 = 91688, matching this call.
      return StringTable.CachedStrings[3381] ?? DecodeString(3381, 91688, 9);
    }

    public static string GetString3382()
    {
      return StringTable.CachedStrings[3382] ?? DecodeString(3382, 91697, 9);
    }

    public static string GetString3383()
    {
      return StringTable.CachedStrings[3383] ?? DecodeString(3383, 91706, 9);
    }

    public static string GetString3384()
    {
      return StringTable.CachedStrings[3384] ?? DecodeString(3384, 91715, 9);
    }

    public static string GetString3385()
    {
      return StringTable.CachedStrings[3385] ?? DecodeString(3385, 91724, 9);
    }

    public static string GetString3386()
    {
      return StringTable.CachedStrings[3386] ?? DecodeString(3386, 91733, 9);
    }

    public static string GetString3387()
    {
      return StringTable.CachedStrings[3387] ?? DecodeString(3387, 91742, 9);
    }

    public static string GetString3388()
    {
      return StringTable.CachedStrings[3388] ?? DecodeString(3388, 91751, 9);
    }

    public static string GetString3389()
    {
      return StringTable.CachedStrings[3389] ?? DecodeString(3389, 91760, 9);
    }

    public static string GetString3390()
    {
      return StringTable.CachedStrings[3390] ?? DecodeString(3390, 91769, 9);
    }

    public static string GetString3391()
    {
      // Last of the 9-unit run: 91778 + 9 = 91787.
      return StringTable.CachedStrings[3391] ?? DecodeString(3391, 91778, 9);
    }

    public static string GetString3392()
    {
      // Lengths 17, 18, 18, 17, 17 and 17 for entries 3392 to 3397 move the offset from 91787 to
      // 91804, 91822, 91840, 91857, 91874 and finally 91891.
      return StringTable.CachedStrings[3392] ?? DecodeString(3392, 91787, 17);
    }

    public static string GetString3393()
    {
      return StringTable.CachedStrings[3393] ?? DecodeString(3393, 91804, 18);
    }

    public static string GetString3394()
    {
      return StringTable.CachedStrings[3394] ?? DecodeString(3394, 91822, 18);
    }

    public static string GetString3395()
    {
      return StringTable.CachedStrings[3395] ?? DecodeString(3395, 91840, 17);
    }

    public static string GetString3396()
    {
      return StringTable.CachedStrings[3396] ?? DecodeString(3396, 91857, 17);
    }

    public static string GetString3397()
    {
      return StringTable.CachedStrings[3397] ?? DecodeString(3397, 91874, 17);
    }

    public static string GetString3398()
    {
      // A shorter run of 9-unit entries, 3398 to 3402, starts at 91891 and advances by 9 each
      // time.
      return StringTable.CachedStrings[3398] ?? DecodeString(3398, 91891, 9);
    }

    public static string GetString3399()
    {
      return StringTable.CachedStrings[3399] ?? DecodeString(3399, 91900, 9);
    }

    public static string GetString3400()
    {
      return StringTable.CachedStrings[3400] ?? DecodeString(3400, 91909, 9);
    }

    public static string GetString3401()
    {
      // 91918 + 9 = 91927, the offset of the final accessor.
      return StringTable.CachedStrings[3401] ?? DecodeString(3401, 91918, 9);
    }

    public static string GetString3402()
    {
      // The final entry reads 9 units from 91927, so the chain that began at 83661 ends at 91936.
      // That makes 8275 units over 333 entries, which equals the sum of every length passed in
      // this file.
      return StringTable.CachedStrings[3402] ?? DecodeString(3402, 91927, 9);
    }
    }
}
