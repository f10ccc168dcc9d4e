/*
 * Maps each text number from 1060 to 1395 to a static accessor with no parameters, which returns
 * StringTable.CachedStrings at that number when the slot is non-null and otherwise returns
 * whatever LoadString gives back for three constants: the same number, a start position and a
 * count. The start positions form one unbroken chain, each equal to the previous start plus the
 * previous count, so the 336 accessors cover positions 20574 up to 30634 with no gaps and no
 * overlaps. The accessors only read CachedStrings and never write to it, so any filling of a slot
 * happens inside LoadString. Every accessor reads the same shared static array, and the accessors
 * may be called in any order.
 */
namespace Resources.Strings
{
	internal partial class StringTable
	{
		/// <summary>
		/// First accessor in this range. If slot 1060 is null, it passes start 20574 and count 63
		/// to LoadString. That run ends at 20637 (20574 + 63), which is exactly where 1061 starts,
		/// and every later pair follows the same rule.
		/// </summary>
		public static string CachedString1060()
		{
			// The ?? operator reads CachedStrings[1060] once. A non-null value is returned at once
			// and LoadString is not called. Only a null slot evaluates the right-hand call, and
			// that call's result is returned unchanged. A cached value is returned without looking
			// at 20574 or 63 again, so editing those constants has no effect on a slot that is
			// already filled.
			return StringTable.CachedStrings[1060] ?? StringTable.LoadString(1060, 20574, 63);
		}

		/// <summary>
		/// Start 20637 equals 20574 + 63 from 1060. If 1060's count were raised to 64 without
		/// moving this start, the two runs would share position 20637. If the count were lowered to
		/// 62, position 20636 would belong to no accessor.
		/// </summary>
		public static string CachedString1061()
		{
			// The method name, the array index and LoadString's first argument all carry the same
			// number, 1061. Keeping all three equal ties each slot to exactly one run. If the
			// index and the first argument differed, one accessor could read a slot that belongs
			// to another accessor's run.
			return StringTable.CachedStrings[1061] ?? StringTable.LoadString(1061, 20637, 55);
		}

		/// <summary>
		/// Start 20692 comes from 20637 + 55. Every start in this file can be checked the same way.
		/// A start that differs from the previous start plus the previous count means either a gap
		/// or an overlap between neighbouring runs.
		/// </summary>
		public static string CachedString1062()
		{
			return StringTable.CachedStrings[1062] ?? StringTable.LoadString(1062, 20692, 62);
		}

		public static string CachedString1063()
		{
			// Count 47 takes this run from 20754 up to 20800, and the next start is 20801 (20754 +
			// 47). The count varies from entry to entry and is independent of the text number.
			return StringTable.CachedStrings[1063] ?? StringTable.LoadString(1063, 20754, 47);
		}

		public static string CachedString1064()
		{
			return StringTable.CachedStrings[1064] ?? StringTable.LoadString(1064, 20801, 56);
		}

		public static string CachedString1065()
		{
			// Count 31 ends this run at 20888 (20857 + 31), the start used by 1066 below. Only the
			// sum rule links neighbouring entries; the counts are otherwise independent.
			return StringTable.CachedStrings[1065] ?? StringTable.LoadString(1065, 20857, 31);
		}

		public static string CachedString1066()
		{
			return StringTable.CachedStrings[1066] ?? StringTable.LoadString(1066, 20888, 33);
		}

		public static string CachedString1067()
		{
			return StringTable.CachedStrings[1067] ?? StringTable.LoadString(1067, 20921, 63);
		}

		public static string CachedString1068()
		{
			return StringTable.CachedStrings[1068] ?? StringTable.LoadString(1068, 20984, 45);
		}

		/// <summary>
		/// Count 68 gives the run from 21029 to 21096. The next accessor starts at 21097 (21029 +
		/// 68), so the chain stays gap-free across this longer entry.
		/// </summary>
		public static string CachedString1069()
		{
			return StringTable.CachedStrings[1069] ?? StringTable.LoadString(1069, 21029, 68);
		}

		public static string CachedString1070()
		{
			return StringTable.CachedStrings[1070] ?? StringTable.LoadString(1070, 21097, 66);
		}

		public static string CachedString1071()
		{
			return StringTable.CachedStrings[1071] ?? StringTable.LoadString(1071, 21163, 48);
		}

		public static string CachedString1072()
		{
			return StringTable.CachedStrings[1072] ?? StringTable.LoadString(1072, 21211, 58);
		}

		/// <summary>
		/// Count 94 is one of the largest in this range. The run covers 21269 through 21362 and
		/// 1074 begins at 21363. Lengthening this entry would therefore shift every start from 1074
		/// to 1395 by the same amount.
		/// </summary>
		public static string CachedString1073()
		{
			return StringTable.CachedStrings[1073] ?? StringTable.LoadString(1073, 21269, 94);
		}

		public static string CachedString1074()
		{
			return StringTable.CachedStrings[1074] ?? StringTable.LoadString(1074, 21363, 46);
		}

		public static string CachedString1075()
		{
			return StringTable.CachedStrings[1075] ?? StringTable.LoadString(1075, 21409, 43);
		}

		public static string CachedString1076()
		{
			return StringTable.CachedStrings[1076] ?? StringTable.LoadString(1076, 21452, 63);
		}

		public static string CachedString1077()
		{
			return StringTable.CachedStrings[1077] ?? StringTable.LoadString(1077, 21515, 67);
		}

		public static string CachedString1078()
		{
			return StringTable.CachedStrings[1078] ?? StringTable.LoadString(1078, 21582, 39);
		}

		/// <summary>
		/// Count 18 is short next to its neighbours' 39 and 24. Its run ends at 21639 (21621 + 18),
		/// and that is exactly the start 1080 passes below.
		/// </summary>
		public static string CachedString1079()
		{
			return StringTable.CachedStrings[1079] ?? StringTable.LoadString(1079, 21621, 18);
		}

		public static string CachedString1080()
		{
			return StringTable.CachedStrings[1080] ?? StringTable.LoadString(1080, 21639, 24);
		}

		public static string CachedString1081()
		{
			return StringTable.CachedStrings[1081] ?? StringTable.LoadString(1081, 21663, 29);
		}

		public static string CachedString1082()
		{
			return StringTable.CachedStrings[1082] ?? StringTable.LoadString(1082, 21692, 36);
		}

		public static string CachedString1083()
		{
			return StringTable.CachedStrings[1083] ?? StringTable.LoadString(1083, 21728, 45);
		}

		public static string CachedString1084()
		{
			return StringTable.CachedStrings[1084] ?? StringTable.LoadString(1084, 21773, 50);
		}

		public static string CachedString1085()
		{
			return StringTable.CachedStrings[1085] ?? StringTable.LoadString(1085, 21823, 51);
		}

		/// <summary>
		/// Count 83 covers 21874 to 21956. The next start, 21957, is 21874 + 83, so 1087 follows
		/// directly after this long run.
		/// </summary>
		public static string CachedString1086()
		{
			return StringTable.CachedStrings[1086] ?? StringTable.LoadString(1086, 21874, 83);
		}

		public static string CachedString1087()
		{
			return StringTable.CachedStrings[1087] ?? StringTable.LoadString(1087, 21957, 26);
		}

		public static string CachedString1088()
		{
			return StringTable.CachedStrings[1088] ?? StringTable.LoadString(1088, 21983, 29);
		}

		/// <summary>
		/// A count of 10 after counts of 26 and 29 shows that lengths change freely from one entry
		/// to the next. Only the sum rule ties neighbours, here 22012 + 10 = 22022 for 1090.
		/// </summary>
		public static string CachedString1089()
		{
			return StringTable.CachedStrings[1089] ?? StringTable.LoadString(1089, 22012, 10);
		}

		public static string CachedString1090()
		{
			return StringTable.CachedStrings[1090] ?? StringTable.LoadString(1090, 22022, 43);
		}

		public static string CachedString1091()
		{
			return StringTable.CachedStrings[1091] ?? StringTable.LoadString(1091, 22065, 52);
		}

		public static string CachedString1092()
		{
			return StringTable.CachedStrings[1092] ?? StringTable.LoadString(1092, 22117, 40);
		}

		public static string CachedString1093()
		{
			return StringTable.CachedStrings[1093] ?? StringTable.LoadString(1093, 22157, 47);
		}

		public static string CachedString1094()
		{
			return StringTable.CachedStrings[1094] ?? StringTable.LoadString(1094, 22204, 31);
		}

		public static string CachedString1095()
		{
			return StringTable.CachedStrings[1095] ?? StringTable.LoadString(1095, 22235, 61);
		}

		public static string CachedString1096()
		{
			return StringTable.CachedStrings[1096] ?? StringTable.LoadString(1096, 22296, 53);
		}

		public static string CachedString1097()
		{
			return StringTable.CachedStrings[1097] ?? StringTable.LoadString(1097, 22349, 70);
		}

		public static string CachedString1098()
		{
			return StringTable.CachedStrings[1098] ?? StringTable.LoadString(1098, 22419, 45);
		}

		public static string CachedString1099()
		{
			return StringTable.CachedStrings[1099] ?? StringTable.LoadString(1099, 22464, 41);
		}

		/// <summary>
		/// The number 1100 is used only as the array index and the first argument. The position in
		/// the packed store is the separate constant 22505, derived as 22464 + 41 from 1099.
		/// </summary>
		public static string CachedString1100()
		{
			return StringTable.CachedStrings[1100] ?? StringTable.LoadString(1100, 22505, 32);
		}

		public static string CachedString1101()
		{
			return StringTable.CachedStrings[1101] ?? StringTable.LoadString(1101, 22537, 39);
		}

		/// <summary>
		/// Count 11 means the run occupies 22576 through 22586. The next accessor's start, 22587,
		/// is 22576 + 11.
		/// </summary>
		public static string CachedString1102()
		{
			return StringTable.CachedStrings[1102] ?? StringTable.LoadString(1102, 22576, 11);
		}

		public static string CachedString1103()
		{
			return StringTable.CachedStrings[1103] ?? StringTable.LoadString(1103, 22587, 29);
		}

		public static string CachedString1104()
		{
			return StringTable.CachedStrings[1104] ?? StringTable.LoadString(1104, 22616, 25);
		}

		public static string CachedString1105()
		{
			return StringTable.CachedStrings[1105] ?? StringTable.LoadString(1105, 22641, 47);
		}

		public static string CachedString1106()
		{
			return StringTable.CachedStrings[1106] ?? StringTable.LoadString(1106, 22688, 56);
		}

		public static string CachedString1107()
		{
			return StringTable.CachedStrings[1107] ?? StringTable.LoadString(1107, 22744, 48);
		}

		public static string CachedString1108()
		{
			return StringTable.CachedStrings[1108] ?? StringTable.LoadString(1108, 22792, 67);
		}

		public static string CachedString1109()
		{
			return StringTable.CachedStrings[1109] ?? StringTable.LoadString(1109, 22859, 66);
		}

		public static string CachedString1110()
		{
			return StringTable.CachedStrings[1110] ?? StringTable.LoadString(1110, 22925, 47);
		}

		public static string CachedString1111()
		{
			return StringTable.CachedStrings[1111] ?? StringTable.LoadString(1111, 22972, 46);
		}

		/// <summary>
		/// Count 20 ends at 23038 (23018 + 20), which 1113 below uses as its start.
		/// </summary>
		public static string CachedString1112()
		{
			return StringTable.CachedStrings[1112] ?? StringTable.LoadString(1112, 23018, 20);
		}

		public static string CachedString1113()
		{
			return StringTable.CachedStrings[1113] ?? StringTable.LoadString(1113, 23038, 47);
		}

		public static string CachedString1114()
		{
			return StringTable.CachedStrings[1114] ?? StringTable.LoadString(1114, 23085, 37);
		}

		/// <summary>
		/// Count 82 spans 23122 to 23203, and 1116 continues at 23204 (23122 + 82).
		/// </summary>
		public static string CachedString1115()
		{
			return StringTable.CachedStrings[1115] ?? StringTable.LoadString(1115, 23122, 82);
		}

		public static string CachedString1116()
		{
			return StringTable.CachedStrings[1116] ?? StringTable.LoadString(1116, 23204, 47);
		}

		public static string CachedString1117()
		{
			return StringTable.CachedStrings[1117] ?? StringTable.LoadString(1117, 23251, 40);
		}

		public static string CachedString1118()
		{
			return StringTable.CachedStrings[1118] ?? StringTable.LoadString(1118, 23291, 68);
		}

		public static string CachedString1119()
		{
			return StringTable.CachedStrings[1119] ?? StringTable.LoadString(1119, 23359, 43);
		}

		public static string CachedString1120()
		{
			return StringTable.CachedStrings[1120] ?? StringTable.LoadString(1120, 23402, 46);
		}

		public static string CachedString1121()
		{
			return StringTable.CachedStrings[1121] ?? StringTable.LoadString(1121, 23448, 45);
		}

		public static string CachedString1122()
		{
			return StringTable.CachedStrings[1122] ?? StringTable.LoadString(1122, 23493, 62);
		}

		public static string CachedString1123()
		{
			return StringTable.CachedStrings[1123] ?? StringTable.LoadString(1123, 23555, 52);
		}

		public static string CachedString1124()
		{
			return StringTable.CachedStrings[1124] ?? StringTable.LoadString(1124, 23607, 73);
		}

		/// <summary>
		/// Three long runs follow each other here, with counts 73, 84 and 76, starting at 23607,
		/// 23680 and 23764. For example, 23680 = 23607 + 73, and 23764 = 23680 + 84.
		/// </summary>
		public static string CachedString1125()
		{
			return StringTable.CachedStrings[1125] ?? StringTable.LoadString(1125, 23680, 84);
		}

		public static string CachedString1126()
		{
			return StringTable.CachedStrings[1126] ?? StringTable.LoadString(1126, 23764, 76);
		}

		public static string CachedString1127()
		{
			return StringTable.CachedStrings[1127] ?? StringTable.LoadString(1127, 23840, 73);
		}

		public static string CachedString1128()
		{
			return StringTable.CachedStrings[1128] ?? StringTable.LoadString(1128, 23913, 37);
		}

		public static string CachedString1129()
		{
			return StringTable.CachedStrings[1129] ?? StringTable.LoadString(1129, 23950, 43);
		}

		/// <summary>
		/// Count 88 covers 23993 to 24080. It is the last long entry before a cluster of short ones
		/// that starts at 24081.
		/// </summary>
		public static string CachedString1130()
		{
			return StringTable.CachedStrings[1130] ?? StringTable.LoadString(1130, 23993, 88);
		}

		/// <summary>
		/// From here through 1141 the counts stay between 7 and 20. The eleven accessors together
		/// span only 149 positions, from 24081 up to 24230, where 1142 starts.
		/// </summary>
		public static string CachedString1131()
		{
			return StringTable.CachedStrings[1131] ?? StringTable.LoadString(1131, 24081, 11);
		}

		public static string CachedString1132()
		{
			return StringTable.CachedStrings[1132] ?? StringTable.LoadString(1132, 24092, 13);
		}

		public static string CachedString1133()
		{
			return StringTable.CachedStrings[1133] ?? StringTable.LoadString(1133, 24105, 12);
		}

		public static string CachedString1134()
		{
			return StringTable.CachedStrings[1134] ?? StringTable.LoadString(1134, 24117, 18);
		}

		public static string CachedString1135()
		{
			return StringTable.CachedStrings[1135] ?? StringTable.LoadString(1135, 24135, 10);
		}

		public static string CachedString1136()
		{
			return StringTable.CachedStrings[1136] ?? StringTable.LoadString(1136, 24145, 20);
		}

		public static string CachedString1137()
		{
			return StringTable.CachedStrings[1137] ?? StringTable.LoadString(1137, 24165, 15);
		}

		public static string CachedString1138()
		{
			// Count 7 is the smallest in the cluster that starts at 1131. The run is 24180 through
			// 24186, and 1139 picks up at 24187.
			return StringTable.CachedStrings[1138] ?? StringTable.LoadString(1138, 24180, 7);
		}

		public static string CachedString1139()
		{
			return StringTable.CachedStrings[1139] ?? StringTable.LoadString(1139, 24187, 13);
		}

		public static string CachedString1140()
		{
			return StringTable.CachedStrings[1140] ?? StringTable.LoadString(1140, 24200, 18);
		}

		public static string CachedString1141()
		{
			return StringTable.CachedStrings[1141] ?? StringTable.LoadString(1141, 24218, 12);
		}

		public static string CachedString1142()
		{
			return StringTable.CachedStrings[1142] ?? StringTable.LoadString(1142, 24230, 47);
		}

		public static string CachedString1143()
		{
			return StringTable.CachedStrings[1143] ?? StringTable.LoadString(1143, 24277, 64);
		}

		public static string CachedString1144()
		{
			// Count 65 takes this run from 24341 to 24405, and 1145 begins at 24406 (24341 + 65).
			return StringTable.CachedStrings[1144] ?? StringTable.LoadString(1144, 24341, 65);
		}

		public static string CachedString1145()
		{
			return StringTable.CachedStrings[1145] ?? StringTable.LoadString(1145, 24406, 42);
		}

		public static string CachedString1146()
		{
			return StringTable.CachedStrings[1146] ?? StringTable.LoadString(1146, 24448, 55);
		}

		public static string CachedString1147()
		{
			return StringTable.CachedStrings[1147] ?? StringTable.LoadString(1147, 24503, 19);
		}

		public static string CachedString1148()
		{
			return StringTable.CachedStrings[1148] ?? StringTable.LoadString(1148, 24522, 39);
		}

		public static string CachedString1149()
		{
			return StringTable.CachedStrings[1149] ?? StringTable.LoadString(1149, 24561, 53);
		}

		public static string CachedString1150()
		{
			return StringTable.CachedStrings[1150] ?? StringTable.LoadString(1150, 24614, 53);
		}

		public static string CachedString1151()
		{
			return StringTable.CachedStrings[1151] ?? StringTable.LoadString(1151, 24667, 60);
		}

		public static string CachedString1152()
		{
			return StringTable.CachedStrings[1152] ?? StringTable.LoadString(1152, 24727, 35);
		}

		public static string CachedString1153()
		{
			return StringTable.CachedStrings[1153] ?? StringTable.LoadString(1153, 24762, 53);
		}

		public static string CachedString1154()
		{
			return StringTable.CachedStrings[1154] ?? StringTable.LoadString(1154, 24815, 86);
		}

		public static string CachedString1155()
		{
			return StringTable.CachedStrings[1155] ?? StringTable.LoadString(1155, 24901, 69);
		}

		/// <summary>
		/// Counts of 90 appear three times nearby, for 1156, 1158 and 1159, with starts 24970,
		/// 25158 and 25248. Equal counts say only that the runs have the same size; each one still
		/// has its own start and its own slot.
		/// </summary>
		public static string CachedString1156()
		{
			return StringTable.CachedStrings[1156] ?? StringTable.LoadString(1156, 24970, 90);
		}

		/// <summary>
		/// Count 98 is the widest run between 1060 and 1333. It covers 25060 through 25157, and
		/// 1158 starts at 25158 (25060 + 98).
		/// </summary>
		public static string CachedString1157()
		{
			return StringTable.CachedStrings[1157] ?? StringTable.LoadString(1157, 25060, 98);
		}

		public static string CachedString1158()
		{
			return StringTable.CachedStrings[1158] ?? StringTable.LoadString(1158, 25158, 90);
		}

		public static string CachedString1159()
		{
			return StringTable.CachedStrings[1159] ?? StringTable.LoadString(1159, 25248, 90);
		}

		/// <summary>
		/// The run of 1159 ends at 25338 (25248 + 90), the start used here. A short stretch of
		/// counts 11, 11, 6 and 6 follows.
		/// </summary>
		public static string CachedString1160()
		{
			return StringTable.CachedStrings[1160] ?? StringTable.LoadString(1160, 25338, 11);
		}

		public static string CachedString1161()
		{
			return StringTable.CachedStrings[1161] ?? StringTable.LoadString(1161, 25349, 11);
		}

		public static string CachedString1162()
		{
			// Accessors 1162 and 1163 both pass count 6, with starts 25360 and 25366. That gives
			// 25366 = 25360 + 6, and 1164's start of 25372 = 25366 + 6.
			return StringTable.CachedStrings[1162] ?? StringTable.LoadString(1162, 25360, 6);
		}

		public static string CachedString1163()
		{
			return StringTable.CachedStrings[1163] ?? StringTable.LoadString(1163, 25366, 6);
		}

		public static string CachedString1164()
		{
			return StringTable.CachedStrings[1164] ?? StringTable.LoadString(1164, 25372, 33);
		}

		public static string CachedString1165()
		{
			return StringTable.CachedStrings[1165] ?? StringTable.LoadString(1165, 25405, 25);
		}

		public static string CachedString1166()
		{
			return StringTable.CachedStrings[1166] ?? StringTable.LoadString(1166, 25430, 26);
		}

		public static string CachedString1167()
		{
			return StringTable.CachedStrings[1167] ?? StringTable.LoadString(1167, 25456, 19);
		}

		public static string CachedString1168()
		{
			return StringTable.CachedStrings[1168] ?? StringTable.LoadString(1168, 25475, 20);
		}

		public static string CachedString1169()
		{
			return StringTable.CachedStrings[1169] ?? StringTable.LoadString(1169, 25495, 30);
		}

		public static string CachedString1170()
		{
			return StringTable.CachedStrings[1170] ?? StringTable.LoadString(1170, 25525, 54);
		}

		public static string CachedString1171()
		{
			// Count 5 covers 25579 to 25583. The chain then continues at 25584 for 1172.
			return StringTable.CachedStrings[1171] ?? StringTable.LoadString(1171, 25579, 5);
		}

		public static string CachedString1172()
		{
			return StringTable.CachedStrings[1172] ?? StringTable.LoadString(1172, 25584, 8);
		}

		public static string CachedString1173()
		{
			return StringTable.CachedStrings[1173] ?? StringTable.LoadString(1173, 25592, 38);
		}

		public static string CachedString1174()
		{
			return StringTable.CachedStrings[1174] ?? StringTable.LoadString(1174, 25630, 64);
		}

		public static string CachedString1175()
		{
			return StringTable.CachedStrings[1175] ?? StringTable.LoadString(1175, 25694, 53);
		}

		public static string CachedString1176()
		{
			// Count 4 is the smallest so far in this range. The run is 25747 through 25750, and
			// 1177 starts at 25751.
			return StringTable.CachedStrings[1176] ?? StringTable.LoadString(1176, 25747, 4);
		}

		public static string CachedString1177()
		{
			return StringTable.CachedStrings[1177] ?? StringTable.LoadString(1177, 25751, 56);
		}

		public static string CachedString1178()
		{
			return StringTable.CachedStrings[1178] ?? StringTable.LoadString(1178, 25807, 8);
		}

		public static string CachedString1179()
		{
			return StringTable.CachedStrings[1179] ?? StringTable.LoadString(1179, 25815, 5);
		}

		public static string CachedString1180()
		{
			return StringTable.CachedStrings[1180] ?? StringTable.LoadString(1180, 25820, 4);
		}

		public static string CachedString1181()
		{
			return StringTable.CachedStrings[1181] ?? StringTable.LoadString(1181, 25824, 9);
		}

		public static string CachedString1182()
		{
			return StringTable.CachedStrings[1182] ?? StringTable.LoadString(1182, 25833, 35);
		}

		public static string CachedString1183()
		{
			return StringTable.CachedStrings[1183] ?? StringTable.LoadString(1183, 25868, 8);
		}

		public static string CachedString1184()
		{
			return StringTable.CachedStrings[1184] ?? StringTable.LoadString(1184, 25876, 36);
		}

		public static string CachedString1185()
		{
			return StringTable.CachedStrings[1185] ?? StringTable.LoadString(1185, 25912, 6);
		}

		public static string CachedString1186()
		{
			return StringTable.CachedStrings[1186] ?? StringTable.LoadString(1186, 25918, 6);
		}

		public static string CachedString1187()
		{
			// Count 3 covers just 25924, 25925 and 25926, so 1188 starts at 25927.
			return StringTable.CachedStrings[1187] ?? StringTable.LoadString(1187, 25924, 3);
		}

		public static string CachedString1188()
		{
			return StringTable.CachedStrings[1188] ?? StringTable.LoadString(1188, 25927, 16);
		}

		public static string CachedString1189()
		{
			return StringTable.CachedStrings[1189] ?? StringTable.LoadString(1189, 25943, 31);
		}

		public static string CachedString1190()
		{
			return StringTable.CachedStrings[1190] ?? StringTable.LoadString(1190, 25974, 40);
		}

		public static string CachedString1191()
		{
			return StringTable.CachedStrings[1191] ?? StringTable.LoadString(1191, 26014, 35);
		}

		public static string CachedString1192()
		{
			return StringTable.CachedStrings[1192] ?? StringTable.LoadString(1192, 26049, 7);
		}

		public static string CachedString1193()
		{
			return StringTable.CachedStrings[1193] ?? StringTable.LoadString(1193, 26056, 8);
		}

		public static string CachedString1194()
		{
			return StringTable.CachedStrings[1194] ?? StringTable.LoadString(1194, 26064, 23);
		}

		public static string CachedString1195()
		{
			return StringTable.CachedStrings[1195] ?? StringTable.LoadString(1195, 26087, 12);
		}

		public static string CachedString1196()
		{
			return StringTable.CachedStrings[1196] ?? StringTable.LoadString(1196, 26099, 9);
		}

		public static string CachedString1197()
		{
			return StringTable.CachedStrings[1197] ?? StringTable.LoadString(1197, 26108, 6);
		}

		public static string CachedString1198()
		{
			return StringTable.CachedStrings[1198] ?? StringTable.LoadString(1198, 26114, 26);
		}

		public static string CachedString1199()
		{
			return StringTable.CachedStrings[1199] ?? StringTable.LoadString(1199, 26140, 33);
		}

		public static string CachedString1200()
		{
			return StringTable.CachedStrings[1200] ?? StringTable.LoadString(1200, 26173, 22);
		}

		public static string CachedString1201()
		{
			// Count 20 ends this run at 26215 (26195 + 20), the start that 1202 passes below.
			return StringTable.CachedStrings[1201] ?? StringTable.LoadString(1201, 26195, 20);
		}

		public static string CachedString1202()
		{
			return StringTable.CachedStrings[1202] ?? StringTable.LoadString(1202, 26215, 30);
		}

		public static string CachedString1203()
		{
			return StringTable.CachedStrings[1203] ?? StringTable.LoadString(1203, 26245, 33);
		}

		public static string CachedString1204()
		{
			return StringTable.CachedStrings[1204] ?? StringTable.LoadString(1204, 26278, 55);
		}

		public static string CachedString1205()
		{
			return StringTable.CachedStrings[1205] ?? StringTable.LoadString(1205, 26333, 21);
		}

		public static string CachedString1206()
		{
			return StringTable.CachedStrings[1206] ?? StringTable.LoadString(1206, 26354, 23);
		}

		public static string CachedString1207()
		{
			return StringTable.CachedStrings[1207] ?? StringTable.LoadString(1207, 26377, 53);
		}

		public static string CachedString1208()
		{
			return StringTable.CachedStrings[1208] ?? StringTable.LoadString(1208, 26430, 30);
		}

		public static string CachedString1209()
		{
			return StringTable.CachedStrings[1209] ?? StringTable.LoadString(1209, 26460, 37);
		}

		public static string CachedString1210()
		{
			return StringTable.CachedStrings[1210] ?? StringTable.LoadString(1210, 26497, 20);
		}

		public static string CachedString1211()
		{
			return StringTable.CachedStrings[1211] ?? StringTable.LoadString(1211, 26517, 25);
		}

		public static string CachedString1212()
		{
			return StringTable.CachedStrings[1212] ?? StringTable.LoadString(1212, 26542, 21);
		}

		public static string CachedString1213()
		{
			// Count 15 covers 26563 to 26577. The next start, 26578 for 1214, equals 26563 + 15.
			return StringTable.CachedStrings[1213] ?? StringTable.LoadString(1213, 26563, 15);
		}

		public static string CachedString1214()
		{
			return StringTable.CachedStrings[1214] ?? StringTable.LoadString(1214, 26578, 22);
		}

		public static string CachedString1215()
		{
			return StringTable.CachedStrings[1215] ?? StringTable.LoadString(1215, 26600, 16);
		}

		public static string CachedString1216()
		{
			return StringTable.CachedStrings[1216] ?? StringTable.LoadString(1216, 26616, 33);
		}

		public static string CachedString1217()
		{
			return StringTable.CachedStrings[1217] ?? StringTable.LoadString(1217, 26649, 15);
		}

		public static string CachedString1218()
		{
			return StringTable.CachedStrings[1218] ?? StringTable.LoadString(1218, 26664, 10);
		}

		public static string CachedString1219()
		{
			return StringTable.CachedStrings[1219] ?? StringTable.LoadString(1219, 26674, 34);
		}

		public static string CachedString1220()
		{
			return StringTable.CachedStrings[1220] ?? StringTable.LoadString(1220, 26708, 8);
		}

		public static string CachedString1221()
		{
			// Count 4 spans 26716 to 26719, and 1222 continues at 26720.
			return StringTable.CachedStrings[1221] ?? StringTable.LoadString(1221, 26716, 4);
		}

		public static string CachedString1222()
		{
			return StringTable.CachedStrings[1222] ?? StringTable.LoadString(1222, 26720, 23);
		}

		public static string CachedString1223()
		{
			return StringTable.CachedStrings[1223] ?? StringTable.LoadString(1223, 26743, 9);
		}

		public static string CachedString1224()
		{
			return StringTable.CachedStrings[1224] ?? StringTable.LoadString(1224, 26752, 21);
		}

		public static string CachedString1225()
		{
			return StringTable.CachedStrings[1225] ?? StringTable.LoadString(1225, 26773, 4);
		}

		public static string CachedString1226()
		{
			return StringTable.CachedStrings[1226] ?? StringTable.LoadString(1226, 26777, 5);
		}

		/// <summary>
		/// A count of 1 still makes a normal call with the same three arguments. The run is the
		/// single position 26782, and 1228 starts right after it at 26783.
		/// </summary>
		public static string CachedString1227()
		{
			return StringTable.CachedStrings[1227] ?? StringTable.LoadString(1227, 26782, 1);
		}

		public static string CachedString1228()
		{
			// This is the second one-position entry in a row: start 26783 with count 1, so 1229
			// starts at 26784. Giving it a count of 0 would leave 26783 covered by no accessor.
			return StringTable.CachedStrings[1228] ?? StringTable.LoadString(1228, 26783, 1);
		}

		public static string CachedString1229()
		{
			return StringTable.CachedStrings[1229] ?? StringTable.LoadString(1229, 26784, 21);
		}

		public static string CachedString1230()
		{
			return StringTable.CachedStrings[1230] ?? StringTable.LoadString(1230, 26805, 40);
		}

		public static string CachedString1231()
		{
			// Count 1 again, at position 26845, which follows from 26805 + 40 for 1230. The next
			// accessor, 1232, starts at 26846.
			return StringTable.CachedStrings[1231] ?? StringTable.LoadString(1231, 26845, 1);
		}

		public static string CachedString1232()
		{
			return StringTable.CachedStrings[1232] ?? StringTable.LoadString(1232, 26846, 20);
		}

		public static string CachedString1233()
		{
			return StringTable.CachedStrings[1233] ?? StringTable.LoadString(1233, 26866, 17);
		}

		public static string CachedString1234()
		{
			return StringTable.CachedStrings[1234] ?? StringTable.LoadString(1234, 26883, 18);
		}

		public static string CachedString1235()
		{
			return StringTable.CachedStrings[1235] ?? StringTable.LoadString(1235, 26901, 21);
		}

		public static string CachedString1236()
		{
			return StringTable.CachedStrings[1236] ?? StringTable.LoadString(1236, 26922, 35);
		}

		/// <summary>
		/// Accessors 1237 through 1240 all pass count 37, so their starts step evenly: 26957,
		/// 26994, 27031 and 27068. The chain resumes at 27105 (27068 + 37) with a count of 45.
		/// </summary>
		public static string CachedString1237()
		{
			return StringTable.CachedStrings[1237] ?? StringTable.LoadString(1237, 26957, 37);
		}

		public static string CachedString1238()
		{
			return StringTable.CachedStrings[1238] ?? StringTable.LoadString(1238, 26994, 37);
		}

		public static string CachedString1239()
		{
			return StringTable.CachedStrings[1239] ?? StringTable.LoadString(1239, 27031, 37);
		}

		public static string CachedString1240()
		{
			return StringTable.CachedStrings[1240] ?? StringTable.LoadString(1240, 27068, 37);
		}

		public static string CachedString1241()
		{
			return StringTable.CachedStrings[1241] ?? StringTable.LoadString(1241, 27105, 45);
		}

		public static string CachedString1242()
		{
			return StringTable.CachedStrings[1242] ?? StringTable.LoadString(1242, 27150, 18);
		}

		public static string CachedString1243()
		{
			return StringTable.CachedStrings[1243] ?? StringTable.LoadString(1243, 27168, 16);
		}

		public static string CachedString1244()
		{
			return StringTable.CachedStrings[1244] ?? StringTable.LoadString(1244, 27184, 18);
		}

		public static string CachedString1245()
		{
			return StringTable.CachedStrings[1245] ?? StringTable.LoadString(1245, 27202, 11);
		}

		public static string CachedString1246()
		{
			return StringTable.CachedStrings[1246] ?? StringTable.LoadString(1246, 27213, 9);
		}

		public static string CachedString1247()
		{
			return StringTable.CachedStrings[1247] ?? StringTable.LoadString(1247, 27222, 44);
		}

		public static string CachedString1248()
		{
			return StringTable.CachedStrings[1248] ?? StringTable.LoadString(1248, 27266, 12);
		}

		/// <summary>
		/// From 1249 through 1279, all 31 accessors pass count 9, so each start is 9 more than the
		/// previous one. The starts run from 27278 to 27548, and the block ends at 27557 (27278 +
		/// 31 × 9).
		/// </summary>
		public static string CachedString1249()
		{
			return StringTable.CachedStrings[1249] ?? StringTable.LoadString(1249, 27278, 9);
		}

		public static string CachedString1250()
		{
			return StringTable.CachedStrings[1250] ?? StringTable.LoadString(1250, 27287, 9);
		}

		public static string CachedString1251()
		{
			return StringTable.CachedStrings[1251] ?? StringTable.LoadString(1251, 27296, 9);
		}

		public static string CachedString1252()
		{
			return StringTable.CachedStrings[1252] ?? StringTable.LoadString(1252, 27305, 9);
		}

		public static string CachedString1253()
		{
			return StringTable.CachedStrings[1253] ?? StringTable.LoadString(1253, 27314, 9);
		}

		public static string CachedString1254()
		{
			return StringTable.CachedStrings[1254] ?? StringTable.LoadString(1254, 27323, 9);
		}

		public static string CachedString1255()
		{
			return StringTable.CachedStrings[1255] ?? StringTable.LoadString(1255, 27332, 9);
		}

		public static string CachedString1256()
		{
			return StringTable.CachedStrings[1256] ?? StringTable.LoadString(1256, 27341, 9);
		}

		public static string CachedString1257()
		{
			return StringTable.CachedStrings[1257] ?? StringTable.LoadString(1257, 27350, 9);
		}

		public static string CachedString1258()
		{
			return StringTable.CachedStrings[1258] ?? StringTable.LoadString(1258, 27359, 9);
		}

		public static string CachedString1259()
		{
			return StringTable.CachedStrings[1259] ?? StringTable.LoadString(1259, 27368, 9);
		}

		public static string CachedString1260()
		{
			return StringTable.CachedStrings[1260] ?? StringTable.LoadString(1260, 27377, 9);
		}

		public static string CachedString1261()
		{
			return StringTable.CachedStrings[1261] ?? StringTable.LoadString(1261, 27386, 9);
		}

		public static string CachedString1262()
		{
			return StringTable.CachedStrings[1262] ?? StringTable.LoadString(1262, 27395, 9);
		}

		public static string CachedString1263()
		{
			return StringTable.CachedStrings[1263] ?? StringTable.LoadString(1263, 27404, 9);
		}

		public static string CachedString1264()
		{
			// This entry sits inside the count-9 block. Its start 27413 is 27278 + 15 × 9, because
			// 1264 is the fifteenth step after 1249.
			return StringTable.CachedStrings[1264] ?? StringTable.LoadString(1264, 27413, 9);
		}

		public static string CachedString1265()
		{
			return StringTable.CachedStrings[1265] ?? StringTable.LoadString(1265, 27422, 9);
		}

		public static string CachedString1266()
		{
			return StringTable.CachedStrings[1266] ?? StringTable.LoadString(1266, 27431, 9);
		}

		public static string CachedString1267()
		{
			return StringTable.CachedStrings[1267] ?? StringTable.LoadString(1267, 27440, 9);
		}

		public static string CachedString1268()
		{
			return StringTable.CachedStrings[1268] ?? StringTable.LoadString(1268, 27449, 9);
		}

		public static string CachedString1269()
		{
			return StringTable.CachedStrings[1269] ?? StringTable.LoadString(1269, 27458, 9);
		}

		public static string CachedString1270()
		{
			return StringTable.CachedStrings[1270] ?? StringTable.LoadString(1270, 27467, 9);
		}

		public static string CachedString1271()
		{
			return StringTable.CachedStrings[1271] ?? StringTable.LoadString(1271, 27476, 9);
		}

		public static string CachedString1272()
		{
			return StringTable.CachedStrings[1272] ?? StringTable.LoadString(1272, 27485, 9);
		}

		public static string CachedString1273()
		{
			return StringTable.CachedStrings[1273] ?? StringTable.LoadString(1273, 27494, 9);
		}

		public static string CachedString1274()
		{
			return StringTable.CachedStrings[1274] ?? StringTable.LoadString(1274, 27503, 9);
		}

		public static string CachedString1275()
		{
			return StringTable.CachedStrings[1275] ?? StringTable.LoadString(1275, 27512, 9);
		}

		public static string CachedString1276()
		{
			return StringTable.CachedStrings[1276] ?? StringTable.LoadString(1276, 27521, 9);
		}

		public static string CachedString1277()
		{
			return StringTable.CachedStrings[1277] ?? StringTable.LoadString(1277, 27530, 9);
		}

		public static string CachedString1278()
		{
			return StringTable.CachedStrings[1278] ?? StringTable.LoadString(1278, 27539, 9);
		}

		public static string CachedString1279()
		{
			// This is the last count-9 entry. Its run ends at 27557 (27548 + 9), which is where
			// the count-5 block begins.
			return StringTable.CachedStrings[1279] ?? StringTable.LoadString(1279, 27548, 9);
		}

		public static string CachedString1280()
		{
			// From 1280 through 1294, all 15 accessors pass count 5, starting at 27557 and ending
			// at 27632 (27557 + 15 × 5).
			return StringTable.CachedStrings[1280] ?? StringTable.LoadString(1280, 27557, 5);
		}

		public static string CachedString1281()
		{
			return StringTable.CachedStrings[1281] ?? StringTable.LoadString(1281, 27562, 5);
		}

		public static string CachedString1282()
		{
			return StringTable.CachedStrings[1282] ?? StringTable.LoadString(1282, 27567, 5);
		}

		public static string CachedString1283()
		{
			return StringTable.CachedStrings[1283] ?? StringTable.LoadString(1283, 27572, 5);
		}

		public static string CachedString1284()
		{
			return StringTable.CachedStrings[1284] ?? StringTable.LoadString(1284, 27577, 5);
		}

		public static string CachedString1285()
		{
			return StringTable.CachedStrings[1285] ?? StringTable.LoadString(1285, 27582, 5);
		}

		public static string CachedString1286()
		{
			return StringTable.CachedStrings[1286] ?? StringTable.LoadString(1286, 27587, 5);
		}

		public static string CachedString1287()
		{
			return StringTable.CachedStrings[1287] ?? StringTable.LoadString(1287, 27592, 5);
		}

		public static string CachedString1288()
		{
			return StringTable.CachedStrings[1288] ?? StringTable.LoadString(1288, 27597, 5);
		}

		public static string CachedString1289()
		{
			return StringTable.CachedStrings[1289] ?? StringTable.LoadString(1289, 27602, 5);
		}

		public static string CachedString1290()
		{
			return StringTable.CachedStrings[1290] ?? StringTable.LoadString(1290, 27607, 5);
		}

		public static string CachedString1291()
		{
			return StringTable.CachedStrings[1291] ?? StringTable.LoadString(1291, 27612, 5);
		}

		public static string CachedString1292()
		{
			return StringTable.CachedStrings[1292] ?? StringTable.LoadString(1292, 27617, 5);
		}

		public static string CachedString1293()
		{
			return StringTable.CachedStrings[1293] ?? StringTable.LoadString(1293, 27622, 5);
		}

		public static string CachedString1294()
		{
			return StringTable.CachedStrings[1294] ?? StringTable.LoadString(1294, 27627, 5);
		}

		public static string CachedString1295()
		{
			// After the count-5 block the counts vary again. This run starts at 27632 with count
			// 28 and ends at 27660, the start of 1296.
			return StringTable.CachedStrings[1295] ?? StringTable.LoadString(1295, 27632, 28);
		}

		public static string CachedString1296()
		{
			return StringTable.CachedStrings[1296] ?? StringTable.LoadString(1296, 27660, 34);
		}

		public static string CachedString1297()
		{
			return StringTable.CachedStrings[1297] ?? StringTable.LoadString(1297, 27694, 20);
		}

		public static string CachedString1298()
		{
			return StringTable.CachedStrings[1298] ?? StringTable.LoadString(1298, 27714, 16);
		}

		public static string CachedString1299()
		{
			return StringTable.CachedStrings[1299] ?? StringTable.LoadString(1299, 27730, 19);
		}

		public static string CachedString1300()
		{
			return StringTable.CachedStrings[1300] ?? StringTable.LoadString(1300, 27749, 15);
		}

		public static string CachedString1301()
		{
			return StringTable.CachedStrings[1301] ?? StringTable.LoadString(1301, 27764, 18);
		}

		public static string CachedString1302()
		{
			return StringTable.CachedStrings[1302] ?? StringTable.LoadString(1302, 27782, 14);
		}

		public static string CachedString1303()
		{
			return StringTable.CachedStrings[1303] ?? StringTable.LoadString(1303, 27796, 19);
		}

		public static string CachedString1304()
		{
			return StringTable.CachedStrings[1304] ?? StringTable.LoadString(1304, 27815, 14);
		}

		public static string CachedString1305()
		{
			return StringTable.CachedStrings[1305] ?? StringTable.LoadString(1305, 27829, 17);
		}

		public static string CachedString1306()
		{
			// Count 3 covers 27846 to 27848. It follows 1305's run, since 27829 + 17 = 27846.
			return StringTable.CachedStrings[1306] ?? StringTable.LoadString(1306, 27846, 3);
		}

		public static string CachedString1307()
		{
			return StringTable.CachedStrings[1307] ?? StringTable.LoadString(1307, 27849, 16);
		}

		public static string CachedString1308()
		{
			return StringTable.CachedStrings[1308] ?? StringTable.LoadString(1308, 27865, 12);
		}

		public static string CachedString1309()
		{
			return StringTable.CachedStrings[1309] ?? StringTable.LoadString(1309, 27877, 10);
		}

		public static string CachedString1310()
		{
			return StringTable.CachedStrings[1310] ?? StringTable.LoadString(1310, 27887, 22);
		}

		public static string CachedString1311()
		{
			// Accessors 1310, 1311 and 1312 each pass count 22. Their starts are 27887, 27909 and
			// 27931, each 22 apart, and 1313 begins at 27953.
			return StringTable.CachedStrings[1311] ?? StringTable.LoadString(1311, 27909, 22);
		}

		public static string CachedString1312()
		{
			return StringTable.CachedStrings[1312] ?? StringTable.LoadString(1312, 27931, 22);
		}

		public static string CachedString1313()
		{
			return StringTable.CachedStrings[1313] ?? StringTable.LoadString(1313, 27953, 24);
		}

		public static string CachedString1314()
		{
			return StringTable.CachedStrings[1314] ?? StringTable.LoadString(1314, 27977, 41);
		}

		public static string CachedString1315()
		{
			return StringTable.CachedStrings[1315] ?? StringTable.LoadString(1315, 28018, 34);
		}

		public static string CachedString1316()
		{
			return StringTable.CachedStrings[1316] ?? StringTable.LoadString(1316, 28052, 52);
		}

		public static string CachedString1317()
		{
			return StringTable.CachedStrings[1317] ?? StringTable.LoadString(1317, 28104, 49);
		}

		public static string CachedString1318()
		{
			return StringTable.CachedStrings[1318] ?? StringTable.LoadString(1318, 28153, 26);
		}

		public static string CachedString1319()
		{
			return StringTable.CachedStrings[1319] ?? StringTable.LoadString(1319, 28179, 26);
		}

		public static string CachedString1320()
		{
			return StringTable.CachedStrings[1320] ?? StringTable.LoadString(1320, 28205, 18);
		}

		public static string CachedString1321()
		{
			return StringTable.CachedStrings[1321] ?? StringTable.LoadString(1321, 28223, 55);
		}

		public static string CachedString1322()
		{
			return StringTable.CachedStrings[1322] ?? StringTable.LoadString(1322, 28278, 15);
		}

		public static string CachedString1323()
		{
			return StringTable.CachedStrings[1323] ?? StringTable.LoadString(1323, 28293, 33);
		}

		public static string CachedString1324()
		{
			return StringTable.CachedStrings[1324] ?? StringTable.LoadString(1324, 28326, 25);
		}

		public static string CachedString1325()
		{
			return StringTable.CachedStrings[1325] ?? StringTable.LoadString(1325, 28351, 39);
		}

		public static string CachedString1326()
		{
			return StringTable.CachedStrings[1326] ?? StringTable.LoadString(1326, 28390, 54);
		}

		public static string CachedString1327()
		{
			return StringTable.CachedStrings[1327] ?? StringTable.LoadString(1327, 28444, 66);
		}

		public static string CachedString1328()
		{
			return StringTable.CachedStrings[1328] ?? StringTable.LoadString(1328, 28510, 53);
		}

		public static string CachedString1329()
		{
			return StringTable.CachedStrings[1329] ?? StringTable.LoadString(1329, 28563, 59);
		}

		public static string CachedString1330()
		{
			return StringTable.CachedStrings[1330] ?? StringTable.LoadString(1330, 28622, 45);
		}

		public static string CachedString1331()
		{
			return StringTable.CachedStrings[1331] ?? StringTable.LoadString(1331, 28667, 62);
		}

		public static string CachedString1332()
		{
			return StringTable.CachedStrings[1332] ?? StringTable.LoadString(1332, 28729, 46);
		}

		public static string CachedString1333()
		{
			return StringTable.CachedStrings[1333] ?? StringTable.LoadString(1333, 28775, 12);
		}

		public static string CachedString1334()
		{
			// Count 101 is the largest in this range and is matched only by 1339. The run covers
			// 28787 through 28887, and 1335 starts at 28888.
			return StringTable.CachedStrings[1334] ?? StringTable.LoadString(1334, 28787, 101);
		}

		public static string CachedString1335()
		{
			return StringTable.CachedStrings[1335] ?? StringTable.LoadString(1335, 28888, 94);
		}

		public static string CachedString1336()
		{
			return StringTable.CachedStrings[1336] ?? StringTable.LoadString(1336, 28982, 66);
		}

		public static string CachedString1337()
		{
			return StringTable.CachedStrings[1337] ?? StringTable.LoadString(1337, 29048, 56);
		}

		public static string CachedString1338()
		{
			return StringTable.CachedStrings[1338] ?? StringTable.LoadString(1338, 29104, 14);
		}

		public static string CachedString1339()
		{
			// This is the other count-101 entry. It starts at 29118 (29104 + 14 from 1338) and
			// ends at 29219, where 1340 begins.
			return StringTable.CachedStrings[1339] ?? StringTable.LoadString(1339, 29118, 101);
		}

		public static string CachedString1340()
		{
			return StringTable.CachedStrings[1340] ?? StringTable.LoadString(1340, 29219, 63);
		}

		public static string CachedString1341()
		{
			return StringTable.CachedStrings[1341] ?? StringTable.LoadString(1341, 29282, 62);
		}

		public static string CachedString1342()
		{
			return StringTable.CachedStrings[1342] ?? StringTable.LoadString(1342, 29344, 59);
		}

		public static string CachedString1343()
		{
			return StringTable.CachedStrings[1343] ?? StringTable.LoadString(1343, 29403, 69);
		}

		public static string CachedString1344()
		{
			return StringTable.CachedStrings[1344] ?? StringTable.LoadString(1344, 29472, 19);
		}

		public static string CachedString1345()
		{
			return StringTable.CachedStrings[1345] ?? StringTable.LoadString(1345, 29491, 44);
		}

		public static string CachedString1346()
		{
			return StringTable.CachedStrings[1346] ?? StringTable.LoadString(1346, 29535, 37);
		}

		public static string CachedString1347()
		{
			return StringTable.CachedStrings[1347] ?? StringTable.LoadString(1347, 29572, 24);
		}

		public static string CachedString1348()
		{
			return StringTable.CachedStrings[1348] ?? StringTable.LoadString(1348, 29596, 23);
		}

		public static string CachedString1349()
		{
			return StringTable.CachedStrings[1349] ?? StringTable.LoadString(1349, 29619, 11);
		}

		public static string CachedString1350()
		{
			return StringTable.CachedStrings[1350] ?? StringTable.LoadString(1350, 29630, 34);
		}

		public static string CachedString1351()
		{
			return StringTable.CachedStrings[1351] ?? StringTable.LoadString(1351, 29664, 32);
		}

		public static string CachedString1352()
		{
			return StringTable.CachedStrings[1352] ?? StringTable.LoadString(1352, 29696, 30);
		}

		public static string CachedString1353()
		{
			return StringTable.CachedStrings[1353] ?? StringTable.LoadString(1353, 29726, 4);
		}

		public static string CachedString1354()
		{
			return StringTable.CachedStrings[1354] ?? StringTable.LoadString(1354, 29730, 44);
		}

		public static string CachedString1355()
		{
			// Count 2 covers 29774 and 29775, following 29730 + 44 from 1354. The next accessor,
			// 1356, starts at 29776.
			return StringTable.CachedStrings[1355] ?? StringTable.LoadString(1355, 29774, 2);
		}

		public static string CachedString1356()
		{
			return StringTable.CachedStrings[1356] ?? StringTable.LoadString(1356, 29776, 45);
		}

		public static string CachedString1357()
		{
			// Count 80 spans 29821 to 29900. It is the last run in this range that is longer than
			// 57.
			return StringTable.CachedStrings[1357] ?? StringTable.LoadString(1357, 29821, 80);
		}

		public static string CachedString1358()
		{
			return StringTable.CachedStrings[1358] ?? StringTable.LoadString(1358, 29901, 10);
		}

		public static string CachedString1359()
		{
			return StringTable.CachedStrings[1359] ?? StringTable.LoadString(1359, 29911, 12);
		}

		public static string CachedString1360()
		{
			return StringTable.CachedStrings[1360] ?? StringTable.LoadString(1360, 29923, 57);
		}

		public static string CachedString1361()
		{
			return StringTable.CachedStrings[1361] ?? StringTable.LoadString(1361, 29980, 22);
		}

		public static string CachedString1362()
		{
			return StringTable.CachedStrings[1362] ?? StringTable.LoadString(1362, 30002, 34);
		}

		public static string CachedString1363()
		{
			return StringTable.CachedStrings[1363] ?? StringTable.LoadString(1363, 30036, 33);
		}

		public static string CachedString1364()
		{
			return StringTable.CachedStrings[1364] ?? StringTable.LoadString(1364, 30069, 33);
		}

		public static string CachedString1365()
		{
			return StringTable.CachedStrings[1365] ?? StringTable.LoadString(1365, 30102, 18);
		}

		public static string CachedString1366()
		{
			return StringTable.CachedStrings[1366] ?? StringTable.LoadString(1366, 30120, 31);
		}

		public static string CachedString1367()
		{
			return StringTable.CachedStrings[1367] ?? StringTable.LoadString(1367, 30151, 13);
		}

		public static string CachedString1368()
		{
			return StringTable.CachedStrings[1368] ?? StringTable.LoadString(1368, 30164, 26);
		}

		public static string CachedString1369()
		{
			return StringTable.CachedStrings[1369] ?? StringTable.LoadString(1369, 30190, 3);
		}

		public static string CachedString1370()
		{
			return StringTable.CachedStrings[1370] ?? StringTable.LoadString(1370, 30193, 22);
		}

		public static string CachedString1371()
		{
			return StringTable.CachedStrings[1371] ?? StringTable.LoadString(1371, 30215, 27);
		}

		public static string CachedString1372()
		{
			return StringTable.CachedStrings[1372] ?? StringTable.LoadString(1372, 30242, 28);
		}

		public static string CachedString1373()
		{
			return StringTable.CachedStrings[1373] ?? StringTable.LoadString(1373, 30270, 24);
		}

		public static string CachedString1374()
		{
			return StringTable.CachedStrings[1374] ?? StringTable.LoadString(1374, 30294, 29);
		}

		public static string CachedString1375()
		{
			return StringTable.CachedStrings[1375] ?? StringTable.LoadString(1375, 30323, 29);
		}

		public static string CachedString1376()
		{
			return StringTable.CachedStrings[1376] ?? StringTable.LoadString(1376, 30352, 17);
		}

		public static string CachedString1377()
		{
			return StringTable.CachedStrings[1377] ?? StringTable.LoadString(1377, 30369, 16);
		}

		public static string CachedString1378()
		{
			return StringTable.CachedStrings[1378] ?? StringTable.LoadString(1378, 30385, 18);
		}

		public static string CachedString1379()
		{
			return StringTable.CachedStrings[1379] ?? StringTable.LoadString(1379, 30403, 6);
		}

		public static string CachedString1380()
		{
			return StringTable.CachedStrings[1380] ?? StringTable.LoadString(1380, 30409, 35);
		}

		public static string CachedString1381()
		{
			return StringTable.CachedStrings[1381] ?? StringTable.LoadString(1381, 30444, 4);
		}

		public static string CachedString1382()
		{
			// One position, 30448, set by 30444 + 4 from 1381. The next accessor, 1383, continues
			// at 30449.
			return StringTable.CachedStrings[1382] ?? StringTable.LoadString(1382, 30448, 1);
		}

		public static string CachedString1383()
		{
			return StringTable.CachedStrings[1383] ?? StringTable.LoadString(1383, 30449, 33);
		}

		public static string CachedString1384()
		{
			return StringTable.CachedStrings[1384] ?? StringTable.LoadString(1384, 30482, 26);
		}

		public static string CachedString1385()
		{
			return StringTable.CachedStrings[1385] ?? StringTable.LoadString(1385, 30508, 4);
		}

		public static string CachedString1386()
		{
			return StringTable.CachedStrings[1386] ?? StringTable.LoadString(1386, 30512, 12);
		}

		public static string CachedString1387()
		{
			return StringTable.CachedStrings[1387] ?? StringTable.LoadString(1387, 30524, 6);
		}

		public static string CachedString1388()
		{
			return StringTable.CachedStrings[1388] ?? StringTable.LoadString(1388, 30530, 9);
		}

		public static string CachedString1389()
		{
			return StringTable.CachedStrings[1389] ?? StringTable.LoadString(1389, 30539, 15);
		}

		public static string CachedString1390()
		{
			return StringTable.CachedStrings[1390] ?? StringTable.LoadString(1390, 30554, 9);
		}

		public static string CachedString1391()
		{
			return StringTable.CachedStrings[1391] ?? StringTable.LoadString(1391, 30563, 11);
		}

		public static string CachedString1392()
		{
			return StringTable.CachedStrings[1392] ?? StringTable.LoadString(1392, 30574, 10);
		}

		public static string CachedString1393()
		{
			return StringTable.CachedStrings[1393] ?? StringTable.LoadString(1393, 30584, 14);
		}

		public static string CachedString1394()
		{
			return StringTable.CachedStrings[1394] ?? StringTable.LoadString(1394, 30598, 9);
		}

		/// <summary>
		/// The last accessor here, taking start 30607 and count 27, so the chain ends at 30634
		/// (30607 + 27). Each accessor's number is fixed at compile time, so callers cannot pass an
		/// index outside these constants.
		/// </summary>
		public static string CachedString1395()
		{
			// Reading CachedStrings[1395] requires the array to hold at least 1396 slots. A
			// shorter array throws IndexOutOfRangeException at this read, before LoadString is
			// ever reached.
			return StringTable.CachedStrings[1395] ?? StringTable.LoadString(1395, 30607, 27);
		}
	}
}
