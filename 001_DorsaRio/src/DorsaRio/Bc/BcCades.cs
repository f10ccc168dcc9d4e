// Lets the CAdES files enumerate an Asn1.Cms.Attributes collection with foreach.
internal static class BcCades
{
    public static IEnumerator<CmsAttribute> GetEnumerator(this Org.BouncyCastle.Asn1.Cms.Attributes p) => ((IEnumerable<CmsAttribute>)p.GetAttributes()).GetEnumerator();
}
