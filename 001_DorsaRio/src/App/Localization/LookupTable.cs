/*
 * Returns entries 375 through 748 of a numbered table, one static accessor per entry. Each
 * accessor reads the shared Cache slot of its own number and falls back to LoadString only when
 * that slot is null. Every accessor passes its own number as LoadString's first argument, followed
 * by two integers. Across this part, each second argument equals the previous accessor's second
 * plus third argument, so the pairs cover 8533 up to but not including 18169 with no gap or
 * overlap, a total of 9636. The accessors keep no state of their own and depend on no call order.
 */
namespace App.Localization
{
    internal partial class LookupTable
    {
        /// <summary>
        /// The ?? test means a non-null Cache[375] is returned as it stands and LoadString is not
        /// entered at all. Worked chain: 8533 plus 26 gives 8559, which is exactly the second
        /// argument CachedString376 passes.
        /// </summary>
        public static string CachedString375()
        {
            // This accessor never assigns Cache. If the slot is still null after LoadString
            // returns, the next call goes through LoadString again, so any filling of slot 375 has
            // to come from LoadString itself or from other code in the class.
            return Cache[375] ?? LoadString(375, 8533, 26);
        }
        /// <summary>
        /// The number 376 appears three times: in the name, the Cache index and LoadString's first
        /// argument. If any one of these drifted from the others, the null check and the fallback
        /// would refer to different entries. 8559 plus 9 reaches 8568, the next accessor's second
        /// argument.
        /// </summary>
        public static string CachedString376()
        {
            return Cache[376] ?? LoadString(376, 8559, 9);
        }
        /// <summary>
        /// 8568 plus 18 is 8586. Changing the 18 to any other value would leave a gap or an overlap
        /// between this pair and the one CachedString378 passes.
        /// </summary>
        public static string CachedString377()
        {
            return Cache[377] ?? LoadString(377, 8568, 18);
        }
        /// <summary>
        /// 8586 plus 22 equals 8608, the second argument of CachedString379.
        /// </summary>
        public static string CachedString378()
        {
            return Cache[378] ?? LoadString(378, 8586, 22);
        }
        /// <summary>
        /// From 379 through 383 the third arguments alternate 7 and 22, so every other second
        /// argument climbs by 29: 8608, 8637, 8666.
        /// </summary>
        public static string CachedString379()
        {
            return Cache[379] ?? LoadString(379, 8608, 7);
        }
        public static string CachedString380()
        {
            return Cache[380] ?? LoadString(380, 8615, 22);
        }
        public static string CachedString381()
        {
            return Cache[381] ?? LoadString(381, 8637, 7);
        }
        public static string CachedString382()
        {
            return Cache[382] ?? LoadString(382, 8644, 22);
        }
        public static string CachedString383()
        {
            return Cache[383] ?? LoadString(383, 8666, 7);
        }
        /// <summary>
        /// 23 after 8673 lands on 8696. Then 385 adds 7 to reach 8703 and 386 adds 8 to reach 8711,
        /// and each result is reused as the following accessor's second argument.
        /// </summary>
        public static string CachedString384()
        {
            return Cache[384] ?? LoadString(384, 8673, 23);
        }
        public static string CachedString385()
        {
            return Cache[385] ?? LoadString(385, 8696, 7);
        }
        public static string CachedString386()
        {
            return Cache[386] ?? LoadString(386, 8703, 8);
        }
        public static string CachedString387()
        {
            return Cache[387] ?? LoadString(387, 8711, 23);
        }
        /// <summary>
        /// 388 and 389 both pass 17 as the third argument, yet their second arguments differ, 8734
        /// then 8751. Identical third arguments therefore still leave each pair unique.
        /// </summary>
        public static string CachedString388()
        {
            return Cache[388] ?? LoadString(388, 8734, 17);
        }
        public static string CachedString389()
        {
            return Cache[389] ?? LoadString(389, 8751, 17);
        }
        /// <summary>
        /// 8768 plus 15 gives 8783, where 391 starts; 391 then adds 31 to reach 8814.
        /// </summary>
        public static string CachedString390()
        {
            return Cache[390] ?? LoadString(390, 8768, 15);
        }
        public static string CachedString391()
        {
            return Cache[391] ?? LoadString(391, 8783, 31);
        }
        /// <summary>
        /// 46 is among the larger third arguments in this part; 8814 plus 46 is 8860, the second
        /// argument of CachedString393.
        /// </summary>
        public static string CachedString392()
        {
            return Cache[392] ?? LoadString(392, 8814, 46);
        }
        public static string CachedString393()
        {
            return Cache[393] ?? LoadString(393, 8860, 31);
        }
        public static string CachedString394()
        {
            return Cache[394] ?? LoadString(394, 8891, 30);
        }
        public static string CachedString395()
        {
            return Cache[395] ?? LoadString(395, 8921, 13);
        }
        /// <summary>
        /// 396, 398, 400 and 402 all pass 43, with 13 between them from 397, 399 and 401. Their
        /// second arguments therefore rise by 56 each time: 8934, 8990, 9046, 9102.
        /// </summary>
        public static string CachedString396()
        {
            return Cache[396] ?? LoadString(396, 8934, 43);
        }
        public static string CachedString397()
        {
            return Cache[397] ?? LoadString(397, 8977, 13);
        }
        public static string CachedString398()
        {
            return Cache[398] ?? LoadString(398, 8990, 43);
        }
        public static string CachedString399()
        {
            return Cache[399] ?? LoadString(399, 9033, 13);
        }
        public static string CachedString400()
        {
            return Cache[400] ?? LoadString(400, 9046, 43);
        }
        public static string CachedString401()
        {
            return Cache[401] ?? LoadString(401, 9089, 13);
        }
        public static string CachedString402()
        {
            return Cache[402] ?? LoadString(402, 9102, 43);
        }
        /// <summary>
        /// After that run of 43 and 13, this accessor passes 9145 and 11, reaching 9156, and 404
        /// adds 42 to come to 9198.
        /// </summary>
        public static string CachedString403()
        {
            return Cache[403] ?? LoadString(403, 9145, 11);
        }
        public static string CachedString404()
        {
            return Cache[404] ?? LoadString(404, 9156, 42);
        }
        /// <summary>
        /// The seven accessors from 405 to 411 pass third arguments 10, 19, 10, 46, 11, 42 and 19.
        /// Their sum, 157, is exactly the distance from 9198 to 9355, the second argument of 412.
        /// </summary>
        public static string CachedString405()
        {
            return Cache[405] ?? LoadString(405, 9198, 10);
        }
        public static string CachedString406()
        {
            return Cache[406] ?? LoadString(406, 9208, 19);
        }
        public static string CachedString407()
        {
            return Cache[407] ?? LoadString(407, 9227, 10);
        }
        public static string CachedString408()
        {
            return Cache[408] ?? LoadString(408, 9237, 46);
        }
        public static string CachedString409()
        {
            return Cache[409] ?? LoadString(409, 9283, 11);
        }
        public static string CachedString410()
        {
            return Cache[410] ?? LoadString(410, 9294, 42);
        }
        public static string CachedString411()
        {
            return Cache[411] ?? LoadString(411, 9336, 19);
        }
        public static string CachedString412()
        {
            return Cache[412] ?? LoadString(412, 9355, 46);
        }
        public static string CachedString413()
        {
            return Cache[413] ?? LoadString(413, 9401, 19);
        }
        public static string CachedString414()
        {
            return Cache[414] ?? LoadString(414, 9420, 20);
        }
        public static string CachedString415()
        {
            return Cache[415] ?? LoadString(415, 9440, 22);
        }
        /// <summary>
        /// 49 is added to 9462 to give 9511. The three accessors after this one, 417 to 419, each
        /// pass 22, stepping through 9511, 9533 and 9555 and ending at 9577.
        /// </summary>
        public static string CachedString416()
        {
            return Cache[416] ?? LoadString(416, 9462, 49);
        }
        public static string CachedString417()
        {
            return Cache[417] ?? LoadString(417, 9511, 22);
        }
        public static string CachedString418()
        {
            return Cache[418] ?? LoadString(418, 9533, 22);
        }
        public static string CachedString419()
        {
            return Cache[419] ?? LoadString(419, 9555, 22);
        }
        public static string CachedString420()
        {
            return Cache[420] ?? LoadString(420, 9577, 13);
        }
        /// <summary>
        /// 421 to 424 all pass 15, so their second arguments advance by 15 each: 9590, 9605, 9620,
        /// 9635, then 9650 for 425.
        /// </summary>
        public static string CachedString421()
        {
            return Cache[421] ?? LoadString(421, 9590, 15);
        }
        public static string CachedString422()
        {
            return Cache[422] ?? LoadString(422, 9605, 15);
        }
        public static string CachedString423()
        {
            return Cache[423] ?? LoadString(423, 9620, 15);
        }
        public static string CachedString424()
        {
            return Cache[424] ?? LoadString(424, 9635, 15);
        }
        public static string CachedString425()
        {
            return Cache[425] ?? LoadString(425, 9650, 13);
        }
        public static string CachedString426()
        {
            return Cache[426] ?? LoadString(426, 9663, 17);
        }
        /// <summary>
        /// Another equal run: 427 to 430 each pass 19, giving 9680, 9699, 9718 and 9737 and leading
        /// into 9756 at 431.
        /// </summary>
        public static string CachedString427()
        {
            return Cache[427] ?? LoadString(427, 9680, 19);
        }
        public static string CachedString428()
        {
            return Cache[428] ?? LoadString(428, 9699, 19);
        }
        public static string CachedString429()
        {
            return Cache[429] ?? LoadString(429, 9718, 19);
        }
        public static string CachedString430()
        {
            return Cache[430] ?? LoadString(430, 9737, 19);
        }
        /// <summary>
        /// This accessor passes 20, moving 9756 to 9776; 432 adds 22 to reach 9798 and 433 adds 19
        /// to reach 9817.
        /// </summary>
        public static string CachedString431()
        {
            return Cache[431] ?? LoadString(431, 9756, 20);
        }
        public static string CachedString432()
        {
            return Cache[432] ?? LoadString(432, 9776, 22);
        }
        public static string CachedString433()
        {
            return Cache[433] ?? LoadString(433, 9798, 19);
        }
        public static string CachedString434()
        {
            return Cache[434] ?? LoadString(434, 9817, 21);
        }
        public static string CachedString435()
        {
            return Cache[435] ?? LoadString(435, 9838, 28);
        }
        /// <summary>
        /// 30 after 9866 gives 9896; 437 and 438 then both add 39, reaching 9935 and 9974.
        /// </summary>
        public static string CachedString436()
        {
            return Cache[436] ?? LoadString(436, 9866, 30);
        }
        public static string CachedString437()
        {
            return Cache[437] ?? LoadString(437, 9896, 39);
        }
        /// <summary>
        /// This is the second of the pair that both pass 39: 9935 plus 39 is 9974.
        /// </summary>
        public static string CachedString438()
        {
            return Cache[438] ?? LoadString(438, 9935, 39);
        }
        public static string CachedString439()
        {
            return Cache[439] ?? LoadString(439, 9974, 13);
        }
        /// <summary>
        /// 54 takes 9987 to 10041. The two accessors after this one pass 3 each, reaching 10044 and
        /// 10047, among the shortest steps here.
        /// </summary>
        public static string CachedString440()
        {
            return Cache[440] ?? LoadString(440, 9987, 54);
        }
        public static string CachedString441()
        {
            return Cache[441] ?? LoadString(441, 10041, 3);
        }
        public static string CachedString442()
        {
            return Cache[442] ?? LoadString(442, 10044, 3);
        }
        public static string CachedString443()
        {
            return Cache[443] ?? LoadString(443, 10047, 10);
        }
        public static string CachedString444()
        {
            return Cache[444] ?? LoadString(444, 10057, 17);
        }
        /// <summary>
        /// 445, 446 and 447 each pass 22, giving 10074, 10096 and 10118 and arriving at 10140 for
        /// 448.
        /// </summary>
        public static string CachedString445()
        {
            return Cache[445] ?? LoadString(445, 10074, 22);
        }
        public static string CachedString446()
        {
            return Cache[446] ?? LoadString(446, 10096, 22);
        }
        public static string CachedString447()
        {
            return Cache[447] ?? LoadString(447, 10118, 22);
        }
        public static string CachedString448()
        {
            return Cache[448] ?? LoadString(448, 10140, 20);
        }
        /// <summary>
        /// 38 moves 10160 to 10198, and 450 adds 11 to land on 10209.
        /// </summary>
        public static string CachedString449()
        {
            return Cache[449] ?? LoadString(449, 10160, 38);
        }
        public static string CachedString450()
        {
            return Cache[450] ?? LoadString(450, 10198, 11);
        }
        /// <summary>
        /// 2 is one of the smallest third arguments. 10209 plus 2 gives 10211, so the chain still
        /// steps forward by exactly that small amount.
        /// </summary>
        public static string CachedString451()
        {
            return Cache[451] ?? LoadString(451, 10209, 2);
        }
        public static string CachedString452()
        {
            return Cache[452] ?? LoadString(452, 10211, 5);
        }
        public static string CachedString453()
        {
            return Cache[453] ?? LoadString(453, 10216, 3);
        }
        /// <summary>
        /// 10219 plus 6 is 10225; 455 then adds 10 to reach 10235.
        /// </summary>
        public static string CachedString454()
        {
            return Cache[454] ?? LoadString(454, 10219, 6);
        }
        public static string CachedString455()
        {
            return Cache[455] ?? LoadString(455, 10225, 10);
        }
        public static string CachedString456()
        {
            return Cache[456] ?? LoadString(456, 10235, 9);
        }
        public static string CachedString457()
        {
            return Cache[457] ?? LoadString(457, 10244, 8);
        }
        public static string CachedString458()
        {
            return Cache[458] ?? LoadString(458, 10252, 8);
        }
        /// <summary>
        /// 15 after 10260 gives 10275; 460 adds 10 to reach 10285.
        /// </summary>
        public static string CachedString459()
        {
            return Cache[459] ?? LoadString(459, 10260, 15);
        }
        public static string CachedString460()
        {
            return Cache[460] ?? LoadString(460, 10275, 10);
        }
        /// <summary>
        /// 461 and 462 pass 9 each, going from 10285 to 10294 to 10303.
        /// </summary>
        public static string CachedString461()
        {
            return Cache[461] ?? LoadString(461, 10285, 9);
        }
        public static string CachedString462()
        {
            return Cache[462] ?? LoadString(462, 10294, 9);
        }
        public static string CachedString463()
        {
            return Cache[463] ?? LoadString(463, 10303, 13);
        }
        public static string CachedString464()
        {
            return Cache[464] ?? LoadString(464, 10316, 10);
        }
        public static string CachedString465()
        {
            return Cache[465] ?? LoadString(465, 10326, 10);
        }
        /// <summary>
        /// 466 to 469 each add 9, running from 10336 through 10345, 10354 and 10363 to 10372 at
        /// 470.
        /// </summary>
        public static string CachedString466()
        {
            return Cache[466] ?? LoadString(466, 10336, 9);
        }
        public static string CachedString467()
        {
            return Cache[467] ?? LoadString(467, 10345, 9);
        }
        public static string CachedString468()
        {
            return Cache[468] ?? LoadString(468, 10354, 9);
        }
        public static string CachedString469()
        {
            return Cache[469] ?? LoadString(469, 10363, 9);
        }
        public static string CachedString470()
        {
            return Cache[470] ?? LoadString(470, 10372, 15);
        }
        public static string CachedString471()
        {
            return Cache[471] ?? LoadString(471, 10387, 10);
        }
        public static string CachedString472()
        {
            return Cache[472] ?? LoadString(472, 10397, 10);
        }
        /// <summary>
        /// 16 moves 10407 to 10423, then 474 and 475 add 15 each to reach 10438 and 10453.
        /// </summary>
        public static string CachedString473()
        {
            return Cache[473] ?? LoadString(473, 10407, 16);
        }
        public static string CachedString474()
        {
            return Cache[474] ?? LoadString(474, 10423, 15);
        }
        public static string CachedString475()
        {
            return Cache[475] ?? LoadString(475, 10438, 15);
        }
        /// <summary>
        /// 10453 plus 28 gives 10481, and 477 adds 33 to reach 10514.
        /// </summary>
        public static string CachedString476()
        {
            return Cache[476] ?? LoadString(476, 10453, 28);
        }
        public static string CachedString477()
        {
            return Cache[477] ?? LoadString(477, 10481, 33);
        }
        public static string CachedString478()
        {
            return Cache[478] ?? LoadString(478, 10514, 18);
        }
        /// <summary>
        /// 71, one of the larger third arguments, moves 10532 on to 10603.
        /// </summary>
        public static string CachedString479()
        {
            return Cache[479] ?? LoadString(479, 10532, 71);
        }
        public static string CachedString480()
        {
            return Cache[480] ?? LoadString(480, 10603, 24);
        }
        /// <summary>
        /// 65 takes 10627 to 10692, and 482 adds 29 to reach 10721.
        /// </summary>
        public static string CachedString481()
        {
            return Cache[481] ?? LoadString(481, 10627, 65);
        }
        public static string CachedString482()
        {
            return Cache[482] ?? LoadString(482, 10692, 29);
        }
        /// <summary>
        /// 73 takes 10721 to 10794, the largest third argument between 479 and 509.
        /// </summary>
        public static string CachedString483()
        {
            return Cache[483] ?? LoadString(483, 10721, 73);
        }
        public static string CachedString484()
        {
            return Cache[484] ?? LoadString(484, 10794, 16);
        }
        public static string CachedString485()
        {
            return Cache[485] ?? LoadString(485, 10810, 14);
        }
        public static string CachedString486()
        {
            return Cache[486] ?? LoadString(486, 10824, 15);
        }
        public static string CachedString487()
        {
            return Cache[487] ?? LoadString(487, 10839, 16);
        }
        public static string CachedString488()
        {
            return Cache[488] ?? LoadString(488, 10855, 12);
        }
        public static string CachedString489()
        {
            return Cache[489] ?? LoadString(489, 10867, 11);
        }
        /// <summary>
        /// 7 leads from 10878 to 10885; 491 and 492 then pass 12 each, reaching 10897 and 10909.
        /// </summary>
        public static string CachedString490()
        {
            return Cache[490] ?? LoadString(490, 10878, 7);
        }
        public static string CachedString491()
        {
            return Cache[491] ?? LoadString(491, 10885, 12);
        }
        public static string CachedString492()
        {
            return Cache[492] ?? LoadString(492, 10897, 12);
        }
        /// <summary>
        /// The short run from 493 to 496 passes 5, 4, 5 and 3, a total of 17 that carries 10909 to
        /// 10926.
        /// </summary>
        public static string CachedString493()
        {
            return Cache[493] ?? LoadString(493, 10909, 5);
        }
        public static string CachedString494()
        {
            return Cache[494] ?? LoadString(494, 10914, 4);
        }
        public static string CachedString495()
        {
            return Cache[495] ?? LoadString(495, 10918, 5);
        }
        public static string CachedString496()
        {
            return Cache[496] ?? LoadString(496, 10923, 3);
        }
        /// <summary>
        /// 497 to 502 pass 46, 47, 48, 46, 48 and 48. These add up to 283 and move the chain from
        /// 10926 to 11209.
        /// </summary>
        public static string CachedString497()
        {
            return Cache[497] ?? LoadString(497, 10926, 46);
        }
        public static string CachedString498()
        {
            return Cache[498] ?? LoadString(498, 10972, 47);
        }
        public static string CachedString499()
        {
            return Cache[499] ?? LoadString(499, 11019, 48);
        }
        public static string CachedString500()
        {
            return Cache[500] ?? LoadString(500, 11067, 46);
        }
        public static string CachedString501()
        {
            return Cache[501] ?? LoadString(501, 11113, 48);
        }
        public static string CachedString502()
        {
            return Cache[502] ?? LoadString(502, 11161, 48);
        }
        /// <summary>
        /// 503, 504 and 505 each pass 28, giving 11209, 11237 and 11265 and handing 11293 on to
        /// 506.
        /// </summary>
        public static string CachedString503()
        {
            return Cache[503] ?? LoadString(503, 11209, 28);
        }
        public static string CachedString504()
        {
            return Cache[504] ?? LoadString(504, 11237, 28);
        }
        public static string CachedString505()
        {
            return Cache[505] ?? LoadString(505, 11265, 28);
        }
        /// <summary>
        /// 506 to 509 pass 4 apiece: 11293, 11297, 11301 and 11305, so 510 starts at 11309.
        /// </summary>
        public static string CachedString506()
        {
            return Cache[506] ?? LoadString(506, 11293, 4);
        }
        public static string CachedString507()
        {
            return Cache[507] ?? LoadString(507, 11297, 4);
        }
        public static string CachedString508()
        {
            return Cache[508] ?? LoadString(508, 11301, 4);
        }
        public static string CachedString509()
        {
            return Cache[509] ?? LoadString(509, 11305, 4);
        }
        /// <summary>
        /// 123 is the largest third argument here. 11309 plus 123 is 11432, and the next accessor
        /// still starts exactly there, so a large value changes nothing in how the chain links.
        /// </summary>
        public static string CachedString510()
        {
            return Cache[510] ?? LoadString(510, 11309, 123);
        }
        public static string CachedString511()
        {
            return Cache[511] ?? LoadString(511, 11432, 77);
        }
        public static string CachedString512()
        {
            return Cache[512] ?? LoadString(512, 11509, 75);
        }
        public static string CachedString513()
        {
            return Cache[513] ?? LoadString(513, 11584, 64);
        }
        /// <summary>
        /// 24 after 11648 reaches 11672; 515 and 516 then add 64 each, reaching 11736 and 11800.
        /// </summary>
        public static string CachedString514()
        {
            return Cache[514] ?? LoadString(514, 11648, 24);
        }
        public static string CachedString515()
        {
            return Cache[515] ?? LoadString(515, 11672, 64);
        }
        public static string CachedString516()
        {
            return Cache[516] ?? LoadString(516, 11736, 64);
        }
        /// <summary>
        /// 517, 518 and 519 each pass 24, moving 11800 to 11824, then 11848, then 11872 for 520.
        /// </summary>
        public static string CachedString517()
        {
            return Cache[517] ?? LoadString(517, 11800, 24);
        }
        public static string CachedString518()
        {
            return Cache[518] ?? LoadString(518, 11824, 24);
        }
        public static string CachedString519()
        {
            return Cache[519] ?? LoadString(519, 11848, 24);
        }
        public static string CachedString520()
        {
            return Cache[520] ?? LoadString(520, 11872, 4);
        }
        /// <summary>
        /// 45 takes 11876 to 11921.
        /// </summary>
        public static string CachedString521()
        {
            return Cache[521] ?? LoadString(521, 11876, 45);
        }
        public static string CachedString522()
        {
            return Cache[522] ?? LoadString(522, 11921, 18);
        }
        public static string CachedString523()
        {
            return Cache[523] ?? LoadString(523, 11939, 10);
        }
        /// <summary>
        /// 524 to 532 pass 29, 25, 32, 25, 28, 18, 29, 25 and 18. Their total of 229 carries 11949
        /// to 12178 at 533.
        /// </summary>
        public static string CachedString524()
        {
            return Cache[524] ?? LoadString(524, 11949, 29);
        }
        public static string CachedString525()
        {
            return Cache[525] ?? LoadString(525, 11978, 25);
        }
        public static string CachedString526()
        {
            return Cache[526] ?? LoadString(526, 12003, 32);
        }
        public static string CachedString527()
        {
            return Cache[527] ?? LoadString(527, 12035, 25);
        }
        public static string CachedString528()
        {
            return Cache[528] ?? LoadString(528, 12060, 28);
        }
        public static string CachedString529()
        {
            return Cache[529] ?? LoadString(529, 12088, 18);
        }
        public static string CachedString530()
        {
            return Cache[530] ?? LoadString(530, 12106, 29);
        }
        public static string CachedString531()
        {
            return Cache[531] ?? LoadString(531, 12135, 25);
        }
        public static string CachedString532()
        {
            return Cache[532] ?? LoadString(532, 12160, 18);
        }
        /// <summary>
        /// 36 after 12178 gives 12214, then 34 gives 12248 for 535.
        /// </summary>
        public static string CachedString533()
        {
            return Cache[533] ?? LoadString(533, 12178, 36);
        }
        public static string CachedString534()
        {
            return Cache[534] ?? LoadString(534, 12214, 34);
        }
        public static string CachedString535()
        {
            return Cache[535] ?? LoadString(535, 12248, 40);
        }
        public static string CachedString536()
        {
            return Cache[536] ?? LoadString(536, 12288, 36);
        }
        public static string CachedString537()
        {
            return Cache[537] ?? LoadString(537, 12324, 24);
        }
        /// <summary>
        /// 538 to 542 pass 50, 47, 58, 52 and 57, which add to 264 and carry 12348 to 12612.
        /// </summary>
        public static string CachedString538()
        {
            return Cache[538] ?? LoadString(538, 12348, 50);
        }
        public static string CachedString539()
        {
            return Cache[539] ?? LoadString(539, 12398, 47);
        }
        public static string CachedString540()
        {
            return Cache[540] ?? LoadString(540, 12445, 58);
        }
        public static string CachedString541()
        {
            return Cache[541] ?? LoadString(541, 12503, 52);
        }
        public static string CachedString542()
        {
            return Cache[542] ?? LoadString(542, 12555, 57);
        }
        public static string CachedString543()
        {
            return Cache[543] ?? LoadString(543, 12612, 41);
        }
        public static string CachedString544()
        {
            return Cache[544] ?? LoadString(544, 12653, 24);
        }
        public static string CachedString545()
        {
            return Cache[545] ?? LoadString(545, 12677, 27);
        }
        public static string CachedString546()
        {
            return Cache[546] ?? LoadString(546, 12704, 28);
        }
        public static string CachedString547()
        {
            return Cache[547] ?? LoadString(547, 12732, 45);
        }
        public static string CachedString548()
        {
            return Cache[548] ?? LoadString(548, 12777, 25);
        }
        /// <summary>
        /// 62 moves 12802 to 12864.
        /// </summary>
        public static string CachedString549()
        {
            return Cache[549] ?? LoadString(549, 12802, 62);
        }
        public static string CachedString550()
        {
            return Cache[550] ?? LoadString(550, 12864, 16);
        }
        public static string CachedString551()
        {
            return Cache[551] ?? LoadString(551, 12880, 28);
        }
        /// <summary>
        /// 552 and 555 both pass 12, and 553 and 556 both pass 21. Their second arguments still
        /// stay 49 apart: 12908 against 12957, and 12920 against 12969.
        /// </summary>
        public static string CachedString552()
        {
            return Cache[552] ?? LoadString(552, 12908, 12);
        }
        public static string CachedString553()
        {
            return Cache[553] ?? LoadString(553, 12920, 21);
        }
        public static string CachedString554()
        {
            return Cache[554] ?? LoadString(554, 12941, 16);
        }
        public static string CachedString555()
        {
            return Cache[555] ?? LoadString(555, 12957, 12);
        }
        public static string CachedString556()
        {
            return Cache[556] ?? LoadString(556, 12969, 21);
        }
        public static string CachedString557()
        {
            return Cache[557] ?? LoadString(557, 12990, 24);
        }
        public static string CachedString558()
        {
            return Cache[558] ?? LoadString(558, 13014, 20);
        }
        /// <summary>
        /// This accessor passes 32, from 13034 to 13066; 560 then adds 44 to reach 13110.
        /// </summary>
        public static string CachedString559()
        {
            return Cache[559] ?? LoadString(559, 13034, 32);
        }
        public static string CachedString560()
        {
            return Cache[560] ?? LoadString(560, 13066, 44);
        }
        public static string CachedString561()
        {
            return Cache[561] ?? LoadString(561, 13110, 16);
        }
        public static string CachedString562()
        {
            return Cache[562] ?? LoadString(562, 13126, 33);
        }
        public static string CachedString563()
        {
            return Cache[563] ?? LoadString(563, 13159, 42);
        }
        public static string CachedString564()
        {
            return Cache[564] ?? LoadString(564, 13201, 32);
        }
        public static string CachedString565()
        {
            return Cache[565] ?? LoadString(565, 13233, 49);
        }
        /// <summary>
        /// 67 moves 13282 to 13349.
        /// </summary>
        public static string CachedString566()
        {
            return Cache[566] ?? LoadString(566, 13282, 67);
        }
        public static string CachedString567()
        {
            return Cache[567] ?? LoadString(567, 13349, 26);
        }
        public static string CachedString568()
        {
            return Cache[568] ?? LoadString(568, 13375, 14);
        }
        public static string CachedString569()
        {
            return Cache[569] ?? LoadString(569, 13389, 8);
        }
        public static string CachedString570()
        {
            return Cache[570] ?? LoadString(570, 13397, 10);
        }
        public static string CachedString571()
        {
            return Cache[571] ?? LoadString(571, 13407, 6);
        }
        public static string CachedString572()
        {
            return Cache[572] ?? LoadString(572, 13413, 14);
        }
        /// <summary>
        /// 13427 plus 2 is 13429; 574 then takes a step of 52 to reach 13481.
        /// </summary>
        public static string CachedString573()
        {
            return Cache[573] ?? LoadString(573, 13427, 2);
        }
        public static string CachedString574()
        {
            return Cache[574] ?? LoadString(574, 13429, 52);
        }
        public static string CachedString575()
        {
            return Cache[575] ?? LoadString(575, 13481, 36);
        }
        /// <summary>
        /// This accessor repeats 574's third argument of 52, but 13517 and 13429 are 88 apart, so
        /// the two pairs differ.
        /// </summary>
        public static string CachedString576()
        {
            return Cache[576] ?? LoadString(576, 13517, 52);
        }
        public static string CachedString577()
        {
            return Cache[577] ?? LoadString(577, 13569, 49);
        }
        public static string CachedString578()
        {
            return Cache[578] ?? LoadString(578, 13618, 41);
        }
        public static string CachedString579()
        {
            return Cache[579] ?? LoadString(579, 13659, 28);
        }
        public static string CachedString580()
        {
            return Cache[580] ?? LoadString(580, 13687, 18);
        }
        public static string CachedString581()
        {
            return Cache[581] ?? LoadString(581, 13705, 33);
        }
        public static string CachedString582()
        {
            return Cache[582] ?? LoadString(582, 13738, 27);
        }
        /// <summary>
        /// 583 and 584 pass 3 each, starting at 13765 and 13768, and 585 passes 5 starting from
        /// 13771.
        /// </summary>
        public static string CachedString583()
        {
            return Cache[583] ?? LoadString(583, 13765, 3);
        }
        public static string CachedString584()
        {
            return Cache[584] ?? LoadString(584, 13768, 3);
        }
        public static string CachedString585()
        {
            return Cache[585] ?? LoadString(585, 13771, 5);
        }
        public static string CachedString586()
        {
            return Cache[586] ?? LoadString(586, 13776, 25);
        }
        /// <summary>
        /// 37 moves 13801 to 13838, and 588 adds 33 to reach 13871.
        /// </summary>
        public static string CachedString587()
        {
            return Cache[587] ?? LoadString(587, 13801, 37);
        }
        public static string CachedString588()
        {
            return Cache[588] ?? LoadString(588, 13838, 33);
        }
        public static string CachedString589()
        {
            return Cache[589] ?? LoadString(589, 13871, 47);
        }
        public static string CachedString590()
        {
            return Cache[590] ?? LoadString(590, 13918, 30);
        }
        public static string CachedString591()
        {
            return Cache[591] ?? LoadString(591, 13948, 7);
        }
        /// <summary>
        /// 592, 593 and 594 pass 5 each, at 13955, 13960 and 13965. Then 595 adds 2 to 13970 and
        /// 596 adds 1 to 13972.
        /// </summary>
        public static string CachedString592()
        {
            return Cache[592] ?? LoadString(592, 13955, 5);
        }
        public static string CachedString593()
        {
            return Cache[593] ?? LoadString(593, 13960, 5);
        }
        public static string CachedString594()
        {
            return Cache[594] ?? LoadString(594, 13965, 5);
        }
        public static string CachedString595()
        {
            return Cache[595] ?? LoadString(595, 13970, 2);
        }
        /// <summary>
        /// 1, the smallest third argument, still advances the chain: 13972 plus 1 gives 13973 for
        /// CachedString597.
        /// </summary>
        public static string CachedString596()
        {
            return Cache[596] ?? LoadString(596, 13972, 1);
        }
        public static string CachedString597()
        {
            return Cache[597] ?? LoadString(597, 13973, 42);
        }
        public static string CachedString598()
        {
            return Cache[598] ?? LoadString(598, 14015, 49);
        }
        /// <summary>
        /// 48 carries 14064 to 14112.
        /// </summary>
        public static string CachedString599()
        {
            return Cache[599] ?? LoadString(599, 14064, 48);
        }
        public static string CachedString600()
        {
            return Cache[600] ?? LoadString(600, 14112, 37);
        }
        public static string CachedString601()
        {
            return Cache[601] ?? LoadString(601, 14149, 26);
        }
        public static string CachedString602()
        {
            return Cache[602] ?? LoadString(602, 14175, 21);
        }
        public static string CachedString603()
        {
            return Cache[603] ?? LoadString(603, 14196, 8);
        }
        public static string CachedString604()
        {
            return Cache[604] ?? LoadString(604, 14204, 24);
        }
        public static string CachedString605()
        {
            return Cache[605] ?? LoadString(605, 14228, 7);
        }
        public static string CachedString606()
        {
            return Cache[606] ?? LoadString(606, 14235, 27);
        }
        public static string CachedString607()
        {
            return Cache[607] ?? LoadString(607, 14262, 33);
        }
        /// <summary>
        /// 76 moves 14295 to 14371, and 609 follows with 72 to reach 14443.
        /// </summary>
        public static string CachedString608()
        {
            return Cache[608] ?? LoadString(608, 14295, 76);
        }
        public static string CachedString609()
        {
            return Cache[609] ?? LoadString(609, 14371, 72);
        }
        public static string CachedString610()
        {
            return Cache[610] ?? LoadString(610, 14443, 33);
        }
        public static string CachedString611()
        {
            return Cache[611] ?? LoadString(611, 14476, 58);
        }
        public static string CachedString612()
        {
            return Cache[612] ?? LoadString(612, 14534, 31);
        }
        /// <summary>
        /// 54 moves 14565 to 14619, and 614 adds 49 to reach 14668.
        /// </summary>
        public static string CachedString613()
        {
            return Cache[613] ?? LoadString(613, 14565, 54);
        }
        public static string CachedString614()
        {
            return Cache[614] ?? LoadString(614, 14619, 49);
        }
        public static string CachedString615()
        {
            return Cache[615] ?? LoadString(615, 14668, 17);
        }
        public static string CachedString616()
        {
            return Cache[616] ?? LoadString(616, 14685, 34);
        }
        /// <summary>
        /// 617 to 620 pass 3, 3, 5 and 3, a total of 14 that moves 14719 to 14733.
        /// </summary>
        public static string CachedString617()
        {
            return Cache[617] ?? LoadString(617, 14719, 3);
        }
        public static string CachedString618()
        {
            return Cache[618] ?? LoadString(618, 14722, 3);
        }
        public static string CachedString619()
        {
            return Cache[619] ?? LoadString(619, 14725, 5);
        }
        public static string CachedString620()
        {
            return Cache[620] ?? LoadString(620, 14730, 3);
        }
        public static string CachedString621()
        {
            return Cache[621] ?? LoadString(621, 14733, 15);
        }
        public static string CachedString622()
        {
            return Cache[622] ?? LoadString(622, 14748, 9);
        }
        public static string CachedString623()
        {
            return Cache[623] ?? LoadString(623, 14757, 13);
        }
        public static string CachedString624()
        {
            return Cache[624] ?? LoadString(624, 14770, 23);
        }
        public static string CachedString625()
        {
            return Cache[625] ?? LoadString(625, 14793, 10);
        }
        public static string CachedString626()
        {
            return Cache[626] ?? LoadString(626, 14803, 19);
        }
        public static string CachedString627()
        {
            return Cache[627] ?? LoadString(627, 14822, 14);
        }
        /// <summary>
        /// 628 to 632 pass 8, 4, 6, 3 and 6, totalling 27 and moving 14836 to 14863.
        /// </summary>
        public static string CachedString628()
        {
            return Cache[628] ?? LoadString(628, 14836, 8);
        }
        public static string CachedString629()
        {
            return Cache[629] ?? LoadString(629, 14844, 4);
        }
        public static string CachedString630()
        {
            return Cache[630] ?? LoadString(630, 14848, 6);
        }
        public static string CachedString631()
        {
            return Cache[631] ?? LoadString(631, 14854, 3);
        }
        public static string CachedString632()
        {
            return Cache[632] ?? LoadString(632, 14857, 6);
        }
        public static string CachedString633()
        {
            return Cache[633] ?? LoadString(633, 14863, 45);
        }
        /// <summary>
        /// Another third argument of 1: 14908 to 14909.
        /// </summary>
        public static string CachedString634()
        {
            return Cache[634] ?? LoadString(634, 14908, 1);
        }
        public static string CachedString635()
        {
            return Cache[635] ?? LoadString(635, 14909, 30);
        }
        public static string CachedString636()
        {
            return Cache[636] ?? LoadString(636, 14939, 22);
        }
        public static string CachedString637()
        {
            return Cache[637] ?? LoadString(637, 14961, 19);
        }
        public static string CachedString638()
        {
            return Cache[638] ?? LoadString(638, 14980, 31);
        }
        public static string CachedString639()
        {
            return Cache[639] ?? LoadString(639, 15011, 5);
        }
        public static string CachedString640()
        {
            return Cache[640] ?? LoadString(640, 15016, 10);
        }
        public static string CachedString641()
        {
            return Cache[641] ?? LoadString(641, 15026, 5);
        }
        /// <summary>
        /// 15031 plus 1 is 15032. This is the third place in this part where the third argument is
        /// 1.
        /// </summary>
        public static string CachedString642()
        {
            return Cache[642] ?? LoadString(642, 15031, 1);
        }
        public static string CachedString643()
        {
            return Cache[643] ?? LoadString(643, 15032, 22);
        }
        public static string CachedString644()
        {
            return Cache[644] ?? LoadString(644, 15054, 31);
        }
        public static string CachedString645()
        {
            return Cache[645] ?? LoadString(645, 15085, 26);
        }
        public static string CachedString646()
        {
            return Cache[646] ?? LoadString(646, 15111, 5);
        }
        public static string CachedString647()
        {
            return Cache[647] ?? LoadString(647, 15116, 18);
        }
        /// <summary>
        /// 20 after 15134 gives 15154; 649 adds 25 to reach 15179.
        /// </summary>
        public static string CachedString648()
        {
            return Cache[648] ?? LoadString(648, 15134, 20);
        }
        public static string CachedString649()
        {
            return Cache[649] ?? LoadString(649, 15154, 25);
        }
        public static string CachedString650()
        {
            return Cache[650] ?? LoadString(650, 15179, 31);
        }
        public static string CachedString651()
        {
            return Cache[651] ?? LoadString(651, 15210, 36);
        }
        public static string CachedString652()
        {
            return Cache[652] ?? LoadString(652, 15246, 21);
        }
        public static string CachedString653()
        {
            return Cache[653] ?? LoadString(653, 15267, 16);
        }
        public static string CachedString654()
        {
            return Cache[654] ?? LoadString(654, 15283, 38);
        }
        public static string CachedString655()
        {
            return Cache[655] ?? LoadString(655, 15321, 30);
        }
        /// <summary>
        /// 656 and 657 both pass 26, at 15351 and 15377, leading to 15403 for 658.
        /// </summary>
        public static string CachedString656()
        {
            return Cache[656] ?? LoadString(656, 15351, 26);
        }
        public static string CachedString657()
        {
            return Cache[657] ?? LoadString(657, 15377, 26);
        }
        public static string CachedString658()
        {
            return Cache[658] ?? LoadString(658, 15403, 7);
        }
        public static string CachedString659()
        {
            return Cache[659] ?? LoadString(659, 15410, 39);
        }
        public static string CachedString660()
        {
            return Cache[660] ?? LoadString(660, 15449, 25);
        }
        public static string CachedString661()
        {
            return Cache[661] ?? LoadString(661, 15474, 34);
        }
        public static string CachedString662()
        {
            return Cache[662] ?? LoadString(662, 15508, 35);
        }
        public static string CachedString663()
        {
            return Cache[663] ?? LoadString(663, 15543, 24);
        }
        /// <summary>
        /// 77 moves 15567 to 15644.
        /// </summary>
        public static string CachedString664()
        {
            return Cache[664] ?? LoadString(664, 15567, 77);
        }
        public static string CachedString665()
        {
            return Cache[665] ?? LoadString(665, 15644, 22);
        }
        public static string CachedString666()
        {
            return Cache[666] ?? LoadString(666, 15666, 34);
        }
        /// <summary>
        /// 74 carries 15700 to 15774.
        /// </summary>
        public static string CachedString667()
        {
            return Cache[667] ?? LoadString(667, 15700, 74);
        }
        public static string CachedString668()
        {
            return Cache[668] ?? LoadString(668, 15774, 28);
        }
        public static string CachedString669()
        {
            return Cache[669] ?? LoadString(669, 15802, 18);
        }
        /// <summary>
        /// 65 takes 15820 to 15885.
        /// </summary>
        public static string CachedString670()
        {
            return Cache[670] ?? LoadString(670, 15820, 65);
        }
        public static string CachedString671()
        {
            return Cache[671] ?? LoadString(671, 15885, 30);
        }
        public static string CachedString672()
        {
            return Cache[672] ?? LoadString(672, 15915, 14);
        }
        public static string CachedString673()
        {
            return Cache[673] ?? LoadString(673, 15929, 30);
        }
        /// <summary>
        /// 3 from 15959 gives 15962, and 675 adds 9 to reach 15971.
        /// </summary>
        public static string CachedString674()
        {
            return Cache[674] ?? LoadString(674, 15959, 3);
        }
        public static string CachedString675()
        {
            return Cache[675] ?? LoadString(675, 15962, 9);
        }
        public static string CachedString676()
        {
            return Cache[676] ?? LoadString(676, 15971, 20);
        }
        public static string CachedString677()
        {
            return Cache[677] ?? LoadString(677, 15991, 46);
        }
        public static string CachedString678()
        {
            return Cache[678] ?? LoadString(678, 16037, 25);
        }
        public static string CachedString679()
        {
            return Cache[679] ?? LoadString(679, 16062, 16);
        }
        /// <summary>
        /// 42 moves 16078 to 16120.
        /// </summary>
        public static string CachedString680()
        {
            return Cache[680] ?? LoadString(680, 16078, 42);
        }
        public static string CachedString681()
        {
            return Cache[681] ?? LoadString(681, 16120, 30);
        }
        public static string CachedString682()
        {
            return Cache[682] ?? LoadString(682, 16150, 48);
        }
        public static string CachedString683()
        {
            return Cache[683] ?? LoadString(683, 16198, 37);
        }
        public static string CachedString684()
        {
            return Cache[684] ?? LoadString(684, 16235, 34);
        }
        /// <summary>
        /// 685 to 687 pass 50, 48 and 49, together 147, taking 16269 to 16416.
        /// </summary>
        public static string CachedString685()
        {
            return Cache[685] ?? LoadString(685, 16269, 50);
        }
        public static string CachedString686()
        {
            return Cache[686] ?? LoadString(686, 16319, 48);
        }
        public static string CachedString687()
        {
            return Cache[687] ?? LoadString(687, 16367, 49);
        }
        public static string CachedString688()
        {
            return Cache[688] ?? LoadString(688, 16416, 41);
        }
        public static string CachedString689()
        {
            return Cache[689] ?? LoadString(689, 16457, 40);
        }
        public static string CachedString690()
        {
            return Cache[690] ?? LoadString(690, 16497, 19);
        }
        public static string CachedString691()
        {
            return Cache[691] ?? LoadString(691, 16516, 38);
        }
        public static string CachedString692()
        {
            return Cache[692] ?? LoadString(692, 16554, 26);
        }
        public static string CachedString693()
        {
            return Cache[693] ?? LoadString(693, 16580, 37);
        }
        /// <summary>
        /// 694 and 695 pass 7, reaching 16624 and 16631. Then 696 adds 8 to 16639 and 697 adds 3 to
        /// 16642.
        /// </summary>
        public static string CachedString694()
        {
            return Cache[694] ?? LoadString(694, 16617, 7);
        }
        public static string CachedString695()
        {
            return Cache[695] ?? LoadString(695, 16624, 7);
        }
        public static string CachedString696()
        {
            return Cache[696] ?? LoadString(696, 16631, 8);
        }
        public static string CachedString697()
        {
            return Cache[697] ?? LoadString(697, 16639, 3);
        }
        public static string CachedString698()
        {
            return Cache[698] ?? LoadString(698, 16642, 31);
        }
        public static string CachedString699()
        {
            return Cache[699] ?? LoadString(699, 16673, 25);
        }
        public static string CachedString700()
        {
            return Cache[700] ?? LoadString(700, 16698, 15);
        }
        /// <summary>
        /// 701 and 702 pass 27 each, at 16713 and 16740, ending at 16767.
        /// </summary>
        public static string CachedString701()
        {
            return Cache[701] ?? LoadString(701, 16713, 27);
        }
        public static string CachedString702()
        {
            return Cache[702] ?? LoadString(702, 16740, 27);
        }
        public static string CachedString703()
        {
            return Cache[703] ?? LoadString(703, 16767, 17);
        }
        public static string CachedString704()
        {
            return Cache[704] ?? LoadString(704, 16784, 42);
        }
        public static string CachedString705()
        {
            return Cache[705] ?? LoadString(705, 16826, 45);
        }
        public static string CachedString706()
        {
            return Cache[706] ?? LoadString(706, 16871, 13);
        }
        public static string CachedString707()
        {
            return Cache[707] ?? LoadString(707, 16884, 10);
        }
        /// <summary>
        /// 60 carries 16894 to 16954.
        /// </summary>
        public static string CachedString708()
        {
            return Cache[708] ?? LoadString(708, 16894, 60);
        }
        public static string CachedString709()
        {
            return Cache[709] ?? LoadString(709, 16954, 11);
        }
        public static string CachedString710()
        {
            return Cache[710] ?? LoadString(710, 16965, 16);
        }
        public static string CachedString711()
        {
            return Cache[711] ?? LoadString(711, 16981, 42);
        }
        /// <summary>
        /// 10 after 17023 reaches 17033, then 713 adds 36 to reach 17069.
        /// </summary>
        public static string CachedString712()
        {
            return Cache[712] ?? LoadString(712, 17023, 10);
        }
        public static string CachedString713()
        {
            return Cache[713] ?? LoadString(713, 17033, 36);
        }
        public static string CachedString714()
        {
            return Cache[714] ?? LoadString(714, 17069, 25);
        }
        public static string CachedString715()
        {
            return Cache[715] ?? LoadString(715, 17094, 5);
        }
        public static string CachedString716()
        {
            return Cache[716] ?? LoadString(716, 17099, 41);
        }
        public static string CachedString717()
        {
            return Cache[717] ?? LoadString(717, 17140, 37);
        }
        /// <summary>
        /// 53 moves 17177 to 17230.
        /// </summary>
        public static string CachedString718()
        {
            return Cache[718] ?? LoadString(718, 17177, 53);
        }
        public static string CachedString719()
        {
            return Cache[719] ?? LoadString(719, 17230, 44);
        }
        public static string CachedString720()
        {
            return Cache[720] ?? LoadString(720, 17274, 41);
        }
        /// <summary>
        /// 721 and 724 both pass 43, at 17315 and 17409, which are 94 apart.
        /// </summary>
        public static string CachedString721()
        {
            return Cache[721] ?? LoadString(721, 17315, 43);
        }
        public static string CachedString722()
        {
            return Cache[722] ?? LoadString(722, 17358, 17);
        }
        public static string CachedString723()
        {
            return Cache[723] ?? LoadString(723, 17375, 34);
        }
        public static string CachedString724()
        {
            return Cache[724] ?? LoadString(724, 17409, 43);
        }
        /// <summary>
        /// 3 after 17452 reaches 17455, and 726 then takes a step of 61 to 17516.
        /// </summary>
        public static string CachedString725()
        {
            return Cache[725] ?? LoadString(725, 17452, 3);
        }
        public static string CachedString726()
        {
            return Cache[726] ?? LoadString(726, 17455, 61);
        }
        public static string CachedString727()
        {
            return Cache[727] ?? LoadString(727, 17516, 57);
        }
        public static string CachedString728()
        {
            return Cache[728] ?? LoadString(728, 17573, 19);
        }
        /// <summary>
        /// This is the fourth third argument of 1 in this part: 17592 to 17593.
        /// </summary>
        public static string CachedString729()
        {
            return Cache[729] ?? LoadString(729, 17592, 1);
        }
        public static string CachedString730()
        {
            return Cache[730] ?? LoadString(730, 17593, 36);
        }
        public static string CachedString731()
        {
            return Cache[731] ?? LoadString(731, 17629, 61);
        }
        /// <summary>
        /// 95 is the second largest third argument here, after 123 at CachedString510; 17690 plus
        /// 95 is 17785.
        /// </summary>
        public static string CachedString732()
        {
            return Cache[732] ?? LoadString(732, 17690, 95);
        }
        public static string CachedString733()
        {
            return Cache[733] ?? LoadString(733, 17785, 8);
        }
        public static string CachedString734()
        {
            return Cache[734] ?? LoadString(734, 17793, 33);
        }
        public static string CachedString735()
        {
            return Cache[735] ?? LoadString(735, 17826, 9);
        }
        /// <summary>
        /// 79 takes 17835 to 17914.
        /// </summary>
        public static string CachedString736()
        {
            return Cache[736] ?? LoadString(736, 17835, 79);
        }
        public static string CachedString737()
        {
            return Cache[737] ?? LoadString(737, 17914, 23);
        }
        public static string CachedString738()
        {
            return Cache[738] ?? LoadString(738, 17937, 38);
        }
        /// <summary>
        /// 739 to 742 pass 12, 5, 13 and 14, totalling 44 and moving 17975 to 18019.
        /// </summary>
        public static string CachedString739()
        {
            return Cache[739] ?? LoadString(739, 17975, 12);
        }
        public static string CachedString740()
        {
            return Cache[740] ?? LoadString(740, 17987, 5);
        }
        public static string CachedString741()
        {
            return Cache[741] ?? LoadString(741, 17992, 13);
        }
        public static string CachedString742()
        {
            return Cache[742] ?? LoadString(742, 18005, 14);
        }
        /// <summary>
        /// 35 after 18019 reaches 18054; 744 adds 16 to give 18070.
        /// </summary>
        public static string CachedString743()
        {
            return Cache[743] ?? LoadString(743, 18019, 35);
        }
        public static string CachedString744()
        {
            return Cache[744] ?? LoadString(744, 18054, 16);
        }
        public static string CachedString745()
        {
            return Cache[745] ?? LoadString(745, 18070, 29);
        }
        public static string CachedString746()
        {
            return Cache[746] ?? LoadString(746, 18099, 12);
        }
        /// <summary>
        /// 18111 plus 9 gives 18120, the second argument of the last accessor here.
        /// </summary>
        public static string CachedString747()
        {
            return Cache[747] ?? LoadString(747, 18111, 9);
        }
        /// <summary>
        /// This is the last accessor in this part, so its sum, 18120 plus 49 or 18169, is not used
        /// as a second argument here. 18169 minus 8533 is 9636, the sum of all third arguments from
        /// 375 to 748.
        /// </summary>
        public static string CachedString748()
        {
            // As in every accessor here, only a null Cache[748] reaches LoadString.
            return Cache[748] ?? LoadString(748, 18120, 49);
        }
    }
}
