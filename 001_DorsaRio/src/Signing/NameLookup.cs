/*
 * Translates identifier strings into names through two lazily filled hashtables: one maps an
 * identifier to its primary name, the other to an encryption name. InitDigestMap fills both on the
 * first call to Translate or GetEncryptionName. Each of those detects the unfilled state by
 * PrimaryKeyMap being empty. Either lookup returns its input unchanged when the identifier is not
 * mapped, so callers always get a string back for a non-null identifier.
 */
using App.Localization;
using Org.BouncyCastle.Asn1.CryptoPro;
using Org.BouncyCastle.Asn1.Eac;
using Org.BouncyCastle.Asn1.Nist;
using Org.BouncyCastle.Asn1.Oiw;
using Org.BouncyCastle.Asn1.Pkcs;
using Org.BouncyCastle.Asn1.Rosstandart;
using Org.BouncyCastle.Asn1.TeleTrust;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Asn1.X9;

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
      MapParameterToPrimaryKey(NistObjectIdentifiers.DsaWithSha224.Id, LookupTable.Db(), LookupTable.CachedString441());
      MapParameterToPrimaryKey(NistObjectIdentifiers.DsaWithSha256.Id, LookupTable.DC(), LookupTable.CachedString441());
      MapParameterToPrimaryKey(NistObjectIdentifiers.DsaWithSha384.Id, LookupTable.Dc(), LookupTable.CachedString441());
      MapParameterToPrimaryKey(NistObjectIdentifiers.DsaWithSha512.Id, LookupTable.DD(), LookupTable.CachedString441());
      MapParameterToPrimaryKey(OiwObjectIdentifiers.DsaWithSha1.Id, LookupTable.Da(), LookupTable.CachedString441());
      MapParameterToPrimaryKey(OiwObjectIdentifiers.MD4WithRsa.Id, LookupTable.ad(), LookupTable.CachedString442());
      MapParameterToPrimaryKey(OiwObjectIdentifiers.MD4WithRsaEncryption.Id, LookupTable.ad(), LookupTable.CachedString442());
      MapParameterToPrimaryKey(OiwObjectIdentifiers.MD5WithRsa.Id, LookupTable.aE(), LookupTable.CachedString442());
      MapParameterToPrimaryKey(OiwObjectIdentifiers.Sha1WithRsa.Id, LookupTable.Da(), LookupTable.CachedString442());
      MapParameterToPrimaryKey(PkcsObjectIdentifiers.MD2WithRsaEncryption.Id, LookupTable.aD(), LookupTable.CachedString442());
      MapParameterToPrimaryKey(PkcsObjectIdentifiers.MD4WithRsaEncryption.Id, LookupTable.ad(), LookupTable.CachedString442());
      MapParameterToPrimaryKey(PkcsObjectIdentifiers.MD5WithRsaEncryption.Id, LookupTable.aE(), LookupTable.CachedString442());
      MapParameterToPrimaryKey(PkcsObjectIdentifiers.Sha1WithRsaEncryption.Id, LookupTable.Da(), LookupTable.CachedString442());
      MapParameterToPrimaryKey(PkcsObjectIdentifiers.Sha224WithRsaEncryption.Id, LookupTable.Db(), LookupTable.CachedString442());
      MapParameterToPrimaryKey(PkcsObjectIdentifiers.Sha256WithRsaEncryption.Id, LookupTable.DC(), LookupTable.CachedString442());
      MapParameterToPrimaryKey(PkcsObjectIdentifiers.Sha384WithRsaEncryption.Id, LookupTable.Dc(), LookupTable.CachedString442());
      MapParameterToPrimaryKey(PkcsObjectIdentifiers.Sha512WithRsaEncryption.Id, LookupTable.DD(), LookupTable.CachedString442());
      MapParameterToPrimaryKey(X9ObjectIdentifiers.ECDsaWithSha1.Id, LookupTable.Da(), LookupTable.cY());
      MapParameterToPrimaryKey(X9ObjectIdentifiers.ECDsaWithSha224.Id, LookupTable.Db(), LookupTable.cY());
      MapParameterToPrimaryKey(X9ObjectIdentifiers.ECDsaWithSha256.Id, LookupTable.DC(), LookupTable.cY());
      MapParameterToPrimaryKey(X9ObjectIdentifiers.ECDsaWithSha384.Id, LookupTable.Dc(), LookupTable.cY());
      MapParameterToPrimaryKey(X9ObjectIdentifiers.ECDsaWithSha512.Id, LookupTable.DD(), LookupTable.cY());
      MapParameterToPrimaryKey(X9ObjectIdentifiers.IdDsaWithSha1.Id, LookupTable.Da(), LookupTable.CachedString441());
      MapParameterToPrimaryKey(EacObjectIdentifiers.id_TA_ECDSA_SHA_1.Id, LookupTable.Da(), LookupTable.cY());
      MapParameterToPrimaryKey(EacObjectIdentifiers.id_TA_ECDSA_SHA_224.Id, LookupTable.Db(), LookupTable.cY());
      MapParameterToPrimaryKey(EacObjectIdentifiers.id_TA_ECDSA_SHA_256.Id, LookupTable.DC(), LookupTable.cY());
      MapParameterToPrimaryKey(EacObjectIdentifiers.id_TA_ECDSA_SHA_384.Id, LookupTable.Dc(), LookupTable.cY());
      MapParameterToPrimaryKey(EacObjectIdentifiers.id_TA_ECDSA_SHA_512.Id, LookupTable.DD(), LookupTable.cY());
      MapParameterToPrimaryKey(EacObjectIdentifiers.id_TA_RSA_v1_5_SHA_1.Id, LookupTable.Da(), LookupTable.CachedString442());
      MapParameterToPrimaryKey(EacObjectIdentifiers.id_TA_RSA_v1_5_SHA_256.Id, LookupTable.DC(), LookupTable.CachedString442());
      MapParameterToPrimaryKey(EacObjectIdentifiers.id_TA_RSA_PSS_SHA_1.Id, LookupTable.Da(), LookupTable.CachedString443());
      MapParameterToPrimaryKey(EacObjectIdentifiers.id_TA_RSA_PSS_SHA_256.Id, LookupTable.DC(), LookupTable.CachedString443());
      MapParameterToPrimaryKey(CryptoProObjectIdentifiers.GostR3411x94WithGostR3410x94.Id, LookupTable.DN(), LookupTable.aZ());
      MapParameterToPrimaryKey(CryptoProObjectIdentifiers.GostR3411x94WithGostR3410x2001.Id, LookupTable.DN(), LookupTable.az());
      MapParameterToPrimaryKey(RosstandartObjectIdentifiers.id_tc26_signwithdigest_gost_3410_12_256.Id, LookupTable.CachedString388(), LookupTable.az());
      MapParameterToPrimaryKey(RosstandartObjectIdentifiers.id_tc26_signwithdigest_gost_3410_12_512.Id, LookupTable.CachedString444(), LookupTable.az());
      MapParameterToPrimaryKey(PkcsObjectIdentifiers.RsaEncryption.Id, LookupTable.F(), LookupTable.CachedString442());
      MapParameterToPrimaryKey(PkcsObjectIdentifiers.MD2.Id, LookupTable.aD());
      MapParameterToPrimaryKey(PkcsObjectIdentifiers.MD4.Id, LookupTable.ad());
      MapParameterToPrimaryKey(PkcsObjectIdentifiers.MD5.Id, LookupTable.aE());
      MapParameterToPrimaryKey(OiwObjectIdentifiers.IdSha1.Id, LookupTable.Da());
      MapParameterToPrimaryKey(NistObjectIdentifiers.IdSha224.Id, LookupTable.Db());
      MapParameterToPrimaryKey(NistObjectIdentifiers.IdSha256.Id, LookupTable.DC());
      MapParameterToPrimaryKey(NistObjectIdentifiers.IdSha384.Id, LookupTable.Dc());
      MapParameterToPrimaryKey(NistObjectIdentifiers.IdSha512.Id, LookupTable.DD());
      MapParameterToPrimaryKey(TeleTrusTObjectIdentifiers.RipeMD128.Id, LookupTable.W());
      MapParameterToPrimaryKey(TeleTrusTObjectIdentifiers.RipeMD160.Id, LookupTable.w());
      MapParameterToPrimaryKey(TeleTrusTObjectIdentifiers.RipeMD256.Id, LookupTable.X());
      MapParameterToPrimaryKey(CryptoProObjectIdentifiers.GostR3411.Id, LookupTable.DN());
      MapParameterToPrimaryKey(LookupTable.CachedString445(), LookupTable.DN());
      MapParameterToPrimaryKey(RosstandartObjectIdentifiers.id_tc26_gost_3411_12_256.Id, LookupTable.CachedString388());
      MapParameterToPrimaryKey(RosstandartObjectIdentifiers.id_tc26_gost_3411_12_512.Id, LookupTable.CachedString444());
      // These identifiers get only an encryption name, so Translate returns them unchanged while
      // GetEncryptionName maps them.
      EncryptionKeyMap.Add(X9ObjectIdentifiers.IdDsa.Id, LookupTable.CachedString441());
      EncryptionKeyMap.Add(TeleTrusTObjectIdentifiers.TeleTrusTRsaSignatureAlgorithm.Id, LookupTable.CachedString442());
      EncryptionKeyMap.Add(X509ObjectIdentifiers.IdEARsa.Id, LookupTable.CachedString442());
      EncryptionKeyMap.Add(Org.BouncyCastle.Cms.CmsSignedGenerator.EncryptionRsaPss, LookupTable.CachedString443());
      EncryptionKeyMap.Add(CryptoProObjectIdentifiers.GostR3410x94.Id, LookupTable.aZ());
      EncryptionKeyMap.Add(CryptoProObjectIdentifiers.GostR3410x2001.Id, LookupTable.az());
      EncryptionKeyMap.Add(LookupTable.CachedString446(), LookupTable.az());
      EncryptionKeyMap.Add(LookupTable.CachedString447(), LookupTable.aZ());
      EncryptionKeyMap.Add(RosstandartObjectIdentifiers.id_tc26_gost_3410_12_256.Id, LookupTable.az());
      EncryptionKeyMap.Add(RosstandartObjectIdentifiers.id_tc26_gost_3410_12_512.Id, LookupTable.az());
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
   /// Returns the primary name for an identifier. Example: the identifier from PkcsObjectIdentifiers.MD2.Id is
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
