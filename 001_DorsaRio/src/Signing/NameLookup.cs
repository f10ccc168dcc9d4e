/*
 * Translates identifier strings into names through two lazily filled hashtables: one maps an
 * identifier to its primary name, the other to an encryption name. InitDigestMap fills both on the
 * first call to Translate or GetEncryptionName. Each of those detects the unfilled state by
 * PrimaryKeyMap being empty. Either lookup returns its input unchanged when the identifier is not
 * mapped, so callers always get a string back for a non-null identifier.
 */
using App.Localization;

namespace Signing;

internal static class NameLookup
{
   /// <summary>
   /// Identifier to encryption name. It is filled both through the optional third argument of
   /// MapParameterToPrimaryKey and by direct Add calls for identifiers that have no primary name.
   /// </summary>
   private static readonly global::System.Collections.Hashtable EncryptionKeyMap = new();

   /// <summary>
   /// Identifier to primary name. Its being empty is the only signal that initialization still has
   /// to run.
   /// </summary>
   private static readonly global::System.Collections.Hashtable PrimaryKeyMap = new();

   /// <summary>
   /// Serializes the emptiness check and the filling done by InitDigestMap.
   /// </summary>
   private static readonly object InitLock = new();

   /// <summary>
   /// Registers every known identifier once. Hashtable.Add throws ArgumentException on a repeated
   /// key, so an identifier may appear only once per map; a duplicate makes the first lookup fail.
   /// Several identifiers share one name; for example, several keys map to LookupTable.ad().
   /// </summary>
   private static void InitDigestMap()
   {
      MapParameterToPrimaryKey(global::D.w.aA.K(), LookupTable.Db(), LookupTable.CachedString441());
      MapParameterToPrimaryKey(global::D.w.aa.K(), LookupTable.DC(), LookupTable.CachedString441());
      MapParameterToPrimaryKey(global::D.w.aB.K(), LookupTable.Dc(), LookupTable.CachedString441());
      MapParameterToPrimaryKey(global::D.w.ab.K(), LookupTable.DD(), LookupTable.CachedString441());
      MapParameterToPrimaryKey(global::D.U.e.K(), LookupTable.Da(), LookupTable.CachedString441());
      MapParameterToPrimaryKey(global::D.U.A.K(), LookupTable.ad(), LookupTable.CachedString442());
      MapParameterToPrimaryKey(global::D.U.B.K(), LookupTable.ad(), LookupTable.CachedString442());
      MapParameterToPrimaryKey(global::D.U.a.K(), LookupTable.aE(), LookupTable.CachedString442());
      MapParameterToPrimaryKey(global::D.U.F.K(), LookupTable.Da(), LookupTable.CachedString442());
      MapParameterToPrimaryKey(global::D.t.C.K(), LookupTable.aD(), LookupTable.CachedString442());
      MapParameterToPrimaryKey(global::D.t.c.K(), LookupTable.ad(), LookupTable.CachedString442());
      MapParameterToPrimaryKey(global::D.t.D.K(), LookupTable.aE(), LookupTable.CachedString442());
      MapParameterToPrimaryKey(global::D.t.d.K(), LookupTable.Da(), LookupTable.CachedString442());
      MapParameterToPrimaryKey(global::D.t.I.K(), LookupTable.Db(), LookupTable.CachedString442());
      MapParameterToPrimaryKey(global::D.t.g.K(), LookupTable.DC(), LookupTable.CachedString442());
      MapParameterToPrimaryKey(global::D.t.H.K(), LookupTable.Dc(), LookupTable.CachedString442());
      MapParameterToPrimaryKey(global::D.t.h.K(), LookupTable.DD(), LookupTable.CachedString442());
      MapParameterToPrimaryKey(global::D.k.E.K(), LookupTable.Da(), LookupTable.cY());
      MapParameterToPrimaryKey(global::D.k.G.K(), LookupTable.Db(), LookupTable.cY());
      MapParameterToPrimaryKey(global::D.k.g.K(), LookupTable.DC(), LookupTable.cY());
      MapParameterToPrimaryKey(global::D.k.H.K(), LookupTable.Dc(), LookupTable.cY());
      MapParameterToPrimaryKey(global::D.k.h.K(), LookupTable.DD(), LookupTable.cY());
      MapParameterToPrimaryKey(global::D.k.x.K(), LookupTable.Da(), LookupTable.CachedString441());
      MapParameterToPrimaryKey(global::d.B.I.K(), LookupTable.Da(), LookupTable.cY());
      MapParameterToPrimaryKey(global::d.B.i.K(), LookupTable.Db(), LookupTable.cY());
      MapParameterToPrimaryKey(global::d.B.J.K(), LookupTable.DC(), LookupTable.cY());
      MapParameterToPrimaryKey(global::d.B.j.K(), LookupTable.Dc(), LookupTable.cY());
      MapParameterToPrimaryKey(global::d.B.K.K(), LookupTable.DD(), LookupTable.cY());
      MapParameterToPrimaryKey(global::d.B.f.K(), LookupTable.Da(), LookupTable.CachedString442());
      MapParameterToPrimaryKey(global::d.B.G.K(), LookupTable.DC(), LookupTable.CachedString442());
      MapParameterToPrimaryKey(global::d.B.g.K(), LookupTable.Da(), LookupTable.CachedString443());
      MapParameterToPrimaryKey(global::d.B.H.K(), LookupTable.DC(), LookupTable.CachedString443());
      MapParameterToPrimaryKey(global::d.b.H.K(), LookupTable.DN(), LookupTable.aZ());
      MapParameterToPrimaryKey(global::d.b.h.K(), LookupTable.DN(), LookupTable.az());
      MapParameterToPrimaryKey(global::D.T.E.K(), LookupTable.CachedString388(), LookupTable.az());
      MapParameterToPrimaryKey(global::D.T.e.K(), LookupTable.CachedString444(), LookupTable.az());
      MapParameterToPrimaryKey(global::D.t.b.K(), LookupTable.F(), LookupTable.CachedString442());
      MapParameterToPrimaryKey(global::D.t.p.K(), LookupTable.aD());
      MapParameterToPrimaryKey(global::D.t.Q.K(), LookupTable.ad());
      MapParameterToPrimaryKey(global::D.t.q.K(), LookupTable.aE());
      MapParameterToPrimaryKey(global::D.U.E.K(), LookupTable.Da());
      MapParameterToPrimaryKey(global::D.w.c.K(), LookupTable.Db());
      MapParameterToPrimaryKey(global::D.w.B.K(), LookupTable.DC());
      MapParameterToPrimaryKey(global::D.w.b.K(), LookupTable.Dc());
      MapParameterToPrimaryKey(global::D.w.C.K(), LookupTable.DD());
      MapParameterToPrimaryKey(global::D.r.B.K(), LookupTable.W());
      MapParameterToPrimaryKey(global::D.r.a.K(), LookupTable.w());
      MapParameterToPrimaryKey(global::D.r.b.K(), LookupTable.X());
      MapParameterToPrimaryKey(global::d.b.a.K(), LookupTable.DN());
      MapParameterToPrimaryKey(LookupTable.CachedString445(), LookupTable.DN());
      MapParameterToPrimaryKey(global::D.T.B.K(), LookupTable.CachedString388());
      MapParameterToPrimaryKey(global::D.T.b.K(), LookupTable.CachedString444());
      // These identifiers get only an encryption name, so Translate returns them unchanged while
      // GetEncryptionName maps them.
      EncryptionKeyMap.Add(global::D.k.X.K(), LookupTable.CachedString441());
      EncryptionKeyMap.Add(global::D.r.C.K(), LookupTable.CachedString442());
      EncryptionKeyMap.Add(global::D.n.G.K(), LookupTable.CachedString442());
      EncryptionKeyMap.Add(Org.BouncyCastle.Cms.CmsSignedGenerator.EncryptionRsaPss, LookupTable.CachedString443());
      EncryptionKeyMap.Add(global::d.b.G.K(), LookupTable.aZ());
      EncryptionKeyMap.Add(global::d.b.g.K(), LookupTable.az());
      EncryptionKeyMap.Add(LookupTable.CachedString446(), LookupTable.az());
      EncryptionKeyMap.Add(LookupTable.CachedString447(), LookupTable.aZ());
      EncryptionKeyMap.Add(global::D.T.D.K(), LookupTable.az());
      EncryptionKeyMap.Add(global::D.T.d.K(), LookupTable.az());
   }

   /// <summary>
   /// Always adds the primary name but adds an encryption entry only when one is given. For the
   /// two-argument calls, GetEncryptionName therefore falls back to the identifier itself.
   /// </summary>
   private static void MapParameterToPrimaryKey(string p, string s, string encryption = null)
   {
      PrimaryKeyMap.Add(p, s);
      if (encryption != null)
      {
         EncryptionKeyMap.Add(p, encryption);
      }
   }

   /// <summary>
   /// Returns the primary name for an identifier. Example: the identifier from D.t.p.K() is
   /// registered with two arguments, so it yields LookupTable.aD() here but itself from
   /// GetEncryptionName.
   /// </summary>
   public static string Translate(string p)
   {
      lock (InitLock)
      if (PrimaryKeyMap.Count == 0)
      {
         InitDigestMap();
      }

      // The Hashtable indexer gives null for a missing key, and the as-cast turns a non-string
      // value into null, so both fall back to the input. A null identifier throws from the indexer
      // instead.
      return PrimaryKeyMap[p] as string ?? p;
   }

   /// <summary>
   /// Returns the encryption name, or the identifier itself when none was registered.
   /// </summary>
   public static string GetEncryptionName(string p)
   {
      // Checks PrimaryKeyMap rather than EncryptionKeyMap because InitDigestMap fills both
      // together.
      lock (InitLock)
      if (PrimaryKeyMap.Count == 0)
      {
         InitDigestMap();
      }

      return EncryptionKeyMap[p] as string ?? p;
   }
}
