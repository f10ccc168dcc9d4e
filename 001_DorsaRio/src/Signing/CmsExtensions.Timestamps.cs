/*
 * Turns the timestamp attributes of a CMS signer into TimestampResponse objects for the OIDs the
 * caller asks for. The signed and unsigned entry points read different attribute tables but share
 * one loop.
 */
using System.Collections.Generic;
using DorsaRio.Enums;
using Org.BouncyCastle.Asn1.Cms;
using Org.BouncyCastle.Tsp;
using SignatureValidation;

namespace Signing
{
    // The timestamp tokens held in a signer's attributes (BouncyCastle Cms/Tsp).
    internal static partial class CmsExtensions
    {
        /// <summary>
        /// A null signer yields an empty list, because GetTimestamps returns early for a null
        /// attribute table.
        /// </summary>
        private static IList<TimestampResponse> GetUnsignedTimestamps(SignerInformation p, DerObjectIdentifier[] oids, TimestampType type)
        {
            return GetTimestamps(p?.UnsignedAttributes, oids, type);
        }

        private static IList<TimestampResponse> GetSignedTimestamps(SignerInformation p, DerObjectIdentifier[] oids, TimestampType type)
        {
            return GetTimestamps(p?.SignedAttributes, oids, type);
        }

        private static IList<TimestampResponse> GetTimestamps(AttributeTable attributes, DerObjectIdentifier[] oids, TimestampType type)
        {
            List<TimestampResponse> list = new List<TimestampResponse>();
            if (attributes == null)
            {
                return list;
            }

            // Results follow the order of the oids array, then the order of attributes within each
            // OID, then the order of values within each attribute.
            foreach (DerObjectIdentifier oid in oids)
            {
                // An attribute may hold several values, and each value becomes its own response.
                foreach (CmsAttribute attribute in attributes.GetAll(oid))
                {
                    foreach (Asn1Encodable value in attribute.AttrValues)
                    {
                        // Each value must parse as a CMS ContentInfo holding a timestamp token;
                        // otherwise the parse throws and no list is returned. For archive
                        // timestamps, only the ArchiveTimestampV3 OID gives V3, and every other
                        // OID gives V2.
                        TimestampResponse response = new TimestampResponse(new TimeStampToken(ContentInfo.GetInstance(value)), type);
                        // archive timestamps: v3 (ETSI) or the older forms the validator checks against the archived data
                        if (type == TimestampType.ARCHIVE_TIMESTAMP)
                            response.SetVersion(oid.Equals(AttributeOids.ArchiveTimestampV3) ? TimeStampVersion.V3 : TimeStampVersion.V2);
                        list.Add(response);
                    }
                }
            }

            return list;
        }
    }
}
