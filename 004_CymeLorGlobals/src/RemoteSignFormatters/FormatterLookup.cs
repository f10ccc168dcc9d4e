/*
 * Serializes the remote-signing messages with MessagePack as positional arrays.
 * GeneratedResolver.Instance hands out formatters: GetFormatter<T> reads a per-type static cache,
 * which on first use asks FormatterLookup to map the Type to an index and build the matching
 * formatter, or null for types not listed. Each object formatter writes its members in a fixed
 * index order and reads them back by that same index, so both ends of the wire depend on the order
 * staying unchanged. Nested members are resolved through options.Resolver rather than through this
 * resolver directly, so the resolver placed in the options has to cover them.
 */
#pragma warning disable 618
#pragma warning disable 612
#pragma warning disable 414
#pragma warning disable 168

namespace RemoteSignFormatters
{
    using global::System;
    using global::MessagePack;

    /// <summary>
    /// Resolver for six types only: the request, the response, the file data, the signer, the
    /// request-type enum and the list of file data; every other type yields null.
    /// </summary>
    internal class GeneratedResolver : global::MessagePack.IFormatterResolver
    {
        /// <summary>
        /// Private, so Instance below is the only object; the resolver keeps no state of its own,
        /// and all caching lives in the static FormatterCache&lt;T&gt;.
        /// </summary>
        private GeneratedResolver()
        {

        }

        /// <summary>
        /// After the first call for a given T this is just a static field read; for an unlisted T
        /// it returns null instead of throwing.
        /// </summary>
        public global::MessagePack.Formatters.IMessagePackFormatter<T> GetFormatter<T>()
        {
            return FormatterCache<T>.Formatter;
        }

        /// <summary>
        /// The one instance callers can obtain, since the constructor is private.
        /// </summary>
        public static readonly global::MessagePack.IFormatterResolver Instance = new GeneratedResolver();

        /// <summary>
        /// One closed class per T; the runtime runs its static constructor once per T and
        /// thread-safely, so FindFormatter is called at most once per type and the formatter it
        /// builds is reused by every later call.
        /// </summary>
        static class FormatterCache<T0>
        {
            /// <summary>
            /// Stays null when FindFormatter has nothing for T0.
            /// </summary>
            internal static readonly global::MessagePack.Formatters.IMessagePackFormatter<T0> Formatter;

            /// <summary>
            /// Runs on the first GetFormatter&lt;T0&gt; call for this T0.
            /// </summary>
            static FormatterCache()
            {
                // Looks up by runtime Type because T0 is only known generically here; the result
                // comes back as object and is cast below.
                var f = global::RemoteSignFormatters.GeneratedResolver.FormatterLookup.FindFormatter(typeof(T0));
                if (f != null)
                {
                    Formatter = ((global::MessagePack.Formatters.IMessagePackFormatter<T0>)f);
                }
            }
        }
        /// <summary>
        /// Maps each supported Type to a small integer, then a switch builds a fresh formatter for
        /// that integer; the values in lookup and the cases below have to stay paired.
        /// </summary>
        static class FormatterLookup
        {
            /// <summary>
            /// Called from the FormatterCache static constructor; each call returns a new formatter
            /// instance, so reuse depends on that cache.
            /// </summary>
            internal static object FindFormatter(global::System.Type type)
            {
                int key;
                // TryGetValue leaves key at 0 when the type is missing, which is why a miss takes
                // its own branch instead of falling into the switch and getting the case 0 list
                // formatter.
                if (lookup.TryGetValue(type, out key))
                {
                    switch (key)
                    {
                        // Handles IList<RemoteSigningFileData> with the library's interface-list
                        // formatter; each item goes through whatever formatter the options'
                        // resolver gives for RemoteSigningFileData, which here is case 4.
                        case 0: return new global::MessagePack.Formatters.InterfaceListFormatter2<global::CymeLor.Globals.PlugIns.RemoteSignPlugIn.RemoteSigningFileData>();
                        // Cases 1 to 5 build the nested formatters defined below, one per message
                        // type.
                        case 1: return new FormattersHost.RemoteSignHost.RemoteSignGroup.RemoteSignFormatterSet.RemoteRequestTypeFormatter();
                        case 2: return new FormattersHost.RemoteSignHost.RemoteSignGroup.RemoteSignFormatterSet.RemoteSignRequestFormatter();
                        case 3: return new FormattersHost.RemoteSignHost.RemoteSignGroup.RemoteSignFormatterSet.RemoteSignResponseFormatter();
                        case 4: return new FormattersHost.RemoteSignHost.RemoteSignGroup.RemoteSignFormatterSet.RemoteSigningFileDataFormatter();
                        case 5: return new FormattersHost.RemoteSignHost.RemoteSignGroup.RemoteSignFormatterSet.SignerDtoFormatter();
                        // Reached only if lookup gains a value that has no case here.
                        default: return null;
                    }
                }
                else
                {
                    // Types absent from lookup end here, leaving FormatterCache with a null
                    // Formatter.
                    return null;
                }
            }
            /// <summary>
            /// Capacity 6 matches the six entries, so the dictionary fills without resizing; it is
            /// built once when FormatterLookup is first touched and only read afterwards.
            /// </summary>
            static readonly global::System.Collections.Generic.Dictionary<global::System.Type, int> lookup = new global::System.Collections.Generic.Dictionary<global::System.Type, int>(6)
{
{ typeof(global::System.Collections.Generic.IList<global::CymeLor.Globals.PlugIns.RemoteSignPlugIn.RemoteSigningFileData>), 0 },
{ typeof(global::CymeLor.Globals.PlugIns.RemoteSignPlugIn.RemoteRequestType), 1 },
{ typeof(global::CymeLor.Globals.PlugIns.RemoteSignPlugIn.RemoteSignRequest), 2 },
{ typeof(global::CymeLor.Globals.PlugIns.RemoteSignPlugIn.RemoteSignResponse), 3 },
{ typeof(global::CymeLor.Globals.PlugIns.RemoteSignPlugIn.RemoteSigningFileData), 4 },
{ typeof(global::CymeLor.Globals.PlugIns.RemoteSignPlugIn.SignerDto), 5 },
};
        }

        /// <summary>
        /// Nesting containers only; they hold no members besides the formatter classes, which
        /// FindFormatter creates by their full nested names.
        /// </summary>
        internal class FormattersHost
        {
            internal class RemoteSignHost
            {
                internal class RemoteSignGroup
                {
                    internal class RemoteSignFormatterSet
                    {

                        /// <summary>
                        /// Writes RemoteSignRequest as a 26-element array, RequestId at index 0
                        /// through StreamSize at index 25, and reads it back by the same indices.
                        /// </summary>
                        internal sealed class RemoteSignRequestFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::CymeLor.Globals.PlugIns.RemoteSignPlugIn.RemoteSignRequest>
                        {
                            /// <summary>
                            /// A null request is written as a single nil; otherwise the header
                            /// count and the 26 writes below must agree, or whatever follows in the
                            /// stream would be misread.
                            /// </summary>
                            public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::CymeLor.Globals.PlugIns.RemoteSignPlugIn.RemoteSignRequest value, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (value == null)
                                {
                                    writer.WriteNil();
                                    return;
                                }

                                // The options' resolver supplies the string, signer, list,
                                // nullable and enum formatters, so the options have to reach this
                                // resolver, or another that knows those types, for nested members
                                // to serialize.
                                global::MessagePack.IFormatterResolver cimResolver = options.Resolver;
                                // The count is fixed at 26 whatever the values; null members still
                                // take their slot, written as nil by their formatters.
                                writer.WriteArrayHeader(26);
                                // Index 0; the calls run in index order, and that order is the
                                // only thing tying a value to its member on the wire.
                                cimResolver.GetFormatterWithVerify<global::System.String>().Serialize(ref writer, value.RequestId, options);
                                cimResolver.GetFormatterWithVerify<global::System.String>().Serialize(ref writer, value.ClientUrl, options);
                                // Index 2 nests the signer as its own 13-element array through
                                // SignerDtoFormatter when the options' resolver reaches this
                                // resolver.
                                cimResolver.GetFormatterWithVerify<global::CymeLor.Globals.PlugIns.RemoteSignPlugIn.SignerDto>().Serialize(ref writer, value.Signer, options);
                                // Int32 members go straight to the writer, which picks the
                                // smallest MessagePack integer form for each value.
                                writer.Write(value.SignatureType);
                                writer.Write(value.SignatureDependence);
                                cimResolver.GetFormatterWithVerify<global::System.String>().Serialize(ref writer, value.SignatureAlgorithm, options);
                                cimResolver.GetFormatterWithVerify<global::System.String>().Serialize(ref writer, value.SignatureProfile, options);
                                writer.Write(value.Packaging);
                                cimResolver.GetFormatterWithVerify<global::System.String>().Serialize(ref writer, value.PadesAdditionBeforeSignature, options);
                                // Index 9 is a boolean and indices 10 and 11 are doubles, matching
                                // ReadBoolean and ReadDouble on the reading side.
                                writer.Write(value.PadesShowStandardSignAppearance);
                                writer.Write(value.PadesShowStandardSignAppearanceX);
                                writer.Write(value.PadesShowStandardSignAppearanceY);
                                writer.Write(value.PAdESStandartSignAppearanceOpacity);
                                cimResolver.GetFormatterWithVerify<global::System.String>().Serialize(ref writer, value.PAdESReason, options);
                                cimResolver.GetFormatterWithVerify<global::System.String>().Serialize(ref writer, value.PAdESContact, options);
                                cimResolver.GetFormatterWithVerify<global::System.String>().Serialize(ref writer, value.PAdESLocation, options);
                                cimResolver.GetFormatterWithVerify<global::System.String>().Serialize(ref writer, value.PAdESTitle, options);
                                writer.Write(value.PAdESCertificationLevel);
                                // Index 18 holds the files to sign; a null list is written as nil
                                // and read back as null.
                                cimResolver.GetFormatterWithVerify<global::System.Collections.Generic.IList<global::CymeLor.Globals.PlugIns.RemoteSignPlugIn.RemoteSigningFileData>>().Serialize(ref writer, value.ToBeSigned, options);
                                cimResolver.GetFormatterWithVerify<global::System.String>().Serialize(ref writer, value.EncryptedTimestampSettings, options);
                                // The strings at indices 19 to 21 are written unchanged by this
                                // formatter.
                                cimResolver.GetFormatterWithVerify<global::System.String>().Serialize(ref writer, value.EncryptedPin, options);
                                cimResolver.GetFormatterWithVerify<global::System.String>().Serialize(ref writer, value.LicenseKey, options);
                                // Index 22 goes through RemoteRequestTypeFormatter, so the enum
                                // travels as its Int32 value.
                                cimResolver.GetFormatterWithVerify<global::CymeLor.Globals.PlugIns.RemoteSignPlugIn.RemoteRequestType>().Serialize(ref writer, value.RequestType, options);
                                cimResolver.GetFormatterWithVerify<global::System.String>().Serialize(ref writer, value.AdditionalData, options);
                                cimResolver.GetFormatterWithVerify<global::System.String>().Serialize(ref writer, value.StreamId, options);
                                // Index 25 is a nullable Int64: null is written as nil, any value
                                // as an integer.
                                cimResolver.GetFormatterWithVerify<global::System.Nullable<global::System.Int64>>().Serialize(ref writer, value.StreamSize, options);
                            }

                            /// <summary>
                            /// Reads an array of any length: indices 0 to 25 fill locals, later
                            /// ones are skipped, and a member is assigned only if the array reached
                            /// its index, so a shorter array leaves the remaining members at what
                            /// the constructor set.
                            /// </summary>
                            public global::CymeLor.Globals.PlugIns.RemoteSignPlugIn.RemoteSignRequest Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                // A nil token is consumed and yields null, matching the WriteNil
                                // branch in Serialize.
                                if (reader.TryReadNil())
                                {
                                    return null;
                                }

                                // Raises reader.Depth and throws once the options' maximum nesting
                                // depth is passed; the matching Depth-- sits just before the
                                // return, so any new return path added between them also has to
                                // decrement.
                                options.Security.DepthStep(ref reader);
                                global::MessagePack.IFormatterResolver cimResolver = options.Resolver;
                                // Throws if the next token is not an array, so a payload written
                                // as a map cannot be read here.
                                var length = reader.ReadArrayHeader();
                                // Locals start at their type defaults; only those whose index
                                // appears in the array are overwritten.
                                var __RequestId__ = default(global::System.String);
                                var __ClientUrl__ = default(global::System.String);
                                var __Signer__ = default(global::CymeLor.Globals.PlugIns.RemoteSignPlugIn.SignerDto);
                                var __SignatureType__ = default(global::System.Int32);
                                var __SignatureDependence__ = default(global::System.Int32);
                                var __SignatureAlgorithm__ = default(global::System.String);
                                var __SignatureProfile__ = default(global::System.String);
                                var __Packaging__ = default(global::System.Int32);
                                var __PadesAdditionBeforeSignature__ = default(global::System.String);
                                var __PadesShowStandardSignAppearance__ = default(global::System.Boolean);
                                var __PadesShowStandardSignAppearanceX__ = default(global::System.Double);
                                var __PadesShowStandardSignAppearanceY__ = default(global::System.Double);
                                var __PAdESStandartSignAppearanceOpacity__ = default(global::System.Int32);
                                var __PAdESReason__ = default(global::System.String);
                                var __PAdESContact__ = default(global::System.String);
                                var __PAdESLocation__ = default(global::System.String);
                                var __PAdESTitle__ = default(global::System.String);
                                var __PAdESCertificationLevel__ = default(global::System.Int32);
                                var __ToBeSigned__ = default(global::System.Collections.Generic.IList<global::CymeLor.Globals.PlugIns.RemoteSignPlugIn.RemoteSigningFileData>);
                                var __EncryptedTimestampSettings__ = default(global::System.String);
                                var __EncryptedPin__ = default(global::System.String);
                                var __LicenseKey__ = default(global::System.String);
                                var __RequestType__ = default(global::CymeLor.Globals.PlugIns.RemoteSignPlugIn.RemoteRequestType);
                                var __AdditionalData__ = default(global::System.String);
                                var __StreamId__ = default(global::System.String);
                                var __StreamSize__ = default(global::System.Nullable<global::System.Int64>);
                                // Sign is the value RequestType ends up with when the array never
                                // reaches index 22.
                                __RequestType__ = global::CymeLor.Globals.PlugIns.RemoteSignPlugIn.RemoteRequestType.Sign;
                                // Example: with length 20, cases 0 to 19 run and the other locals
                                // keep their defaults; with length 28, cases 0 to 25 run and
                                // indices 26 and 27 go to Skip.
                                for (int i = 0; i < length; i++)
                                {
                                    // The switch is on position, not on any key read from the
                                    // stream; each case consumes exactly one value.
                                    switch (i)
                                    {
                                        // Positions 0 to 25 line up one to one with the writes in
                                        // Serialize.
                                        case 0:
                                            __RequestId__ = cimResolver.GetFormatterWithVerify<global::System.String>().Deserialize(ref reader, options);
                                            break;
                                        case 1:
                                            __ClientUrl__ = cimResolver.GetFormatterWithVerify<global::System.String>().Deserialize(ref reader, options);
                                            break;
                                        case 2:
                                            __Signer__ = cimResolver.GetFormatterWithVerify<global::CymeLor.Globals.PlugIns.RemoteSignPlugIn.SignerDto>().Deserialize(ref reader, options);
                                            break;
                                        case 3:
                                            // ReadInt32 accepts any integer encoding that fits
                                            // Int32 and throws otherwise, so a larger number or a
                                            // non-integer here fails the whole read.
                                            __SignatureType__ = reader.ReadInt32();
                                            break;
                                        case 4:
                                            __SignatureDependence__ = reader.ReadInt32();
                                            break;
                                        case 5:
                                            __SignatureAlgorithm__ = cimResolver.GetFormatterWithVerify<global::System.String>().Deserialize(ref reader, options);
                                            break;
                                        case 6:
                                            __SignatureProfile__ = cimResolver.GetFormatterWithVerify<global::System.String>().Deserialize(ref reader, options);
                                            break;
                                        case 7:
                                            __Packaging__ = reader.ReadInt32();
                                            break;
                                        case 8:
                                            __PadesAdditionBeforeSignature__ = cimResolver.GetFormatterWithVerify<global::System.String>().Deserialize(ref reader, options);
                                            break;
                                        case 9:
                                            __PadesShowStandardSignAppearance__ = reader.ReadBoolean();
                                            break;
                                        case 10:
                                            __PadesShowStandardSignAppearanceX__ = reader.ReadDouble();
                                            break;
                                        case 11:
                                            __PadesShowStandardSignAppearanceY__ = reader.ReadDouble();
                                            break;
                                        case 12:
                                            __PAdESStandartSignAppearanceOpacity__ = reader.ReadInt32();
                                            break;
                                        case 13:
                                            __PAdESReason__ = cimResolver.GetFormatterWithVerify<global::System.String>().Deserialize(ref reader, options);
                                            break;
                                        case 14:
                                            __PAdESContact__ = cimResolver.GetFormatterWithVerify<global::System.String>().Deserialize(ref reader, options);
                                            break;
                                        case 15:
                                            __PAdESLocation__ = cimResolver.GetFormatterWithVerify<global::System.String>().Deserialize(ref reader, options);
                                            break;
                                        case 16:
                                            __PAdESTitle__ = cimResolver.GetFormatterWithVerify<global::System.String>().Deserialize(ref reader, options);
                                            break;
                                        case 17:
                                            __PAdESCertificationLevel__ = reader.ReadInt32();
                                            break;
                                        case 18:
                                            // The list formatter reads the nested file entries,
                                            // each passing through RemoteSigningFileDataFormatter
                                            // and its own depth step.
                                            __ToBeSigned__ = cimResolver.GetFormatterWithVerify<global::System.Collections.Generic.IList<global::CymeLor.Globals.PlugIns.RemoteSignPlugIn.RemoteSigningFileData>>().Deserialize(ref reader, options);
                                            break;
                                        case 19:
                                            __EncryptedTimestampSettings__ = cimResolver.GetFormatterWithVerify<global::System.String>().Deserialize(ref reader, options);
                                            break;
                                        case 20:
                                            __EncryptedPin__ = cimResolver.GetFormatterWithVerify<global::System.String>().Deserialize(ref reader, options);
                                            break;
                                        case 21:
                                            __LicenseKey__ = cimResolver.GetFormatterWithVerify<global::System.String>().Deserialize(ref reader, options);
                                            break;
                                        case 22:
                                            // The only index whose local had a preset value;
                                            // reaching it replaces the Sign preset with the value
                                            // sent.
                                            __RequestType__ = cimResolver.GetFormatterWithVerify<global::CymeLor.Globals.PlugIns.RemoteSignPlugIn.RemoteRequestType>().Deserialize(ref reader, options);
                                            break;
                                        case 23:
                                            __AdditionalData__ = cimResolver.GetFormatterWithVerify<global::System.String>().Deserialize(ref reader, options);
                                            break;
                                        case 24:
                                            __StreamId__ = cimResolver.GetFormatterWithVerify<global::System.String>().Deserialize(ref reader, options);
                                            break;
                                        case 25:
                                            // A nil here yields null, otherwise the Int64 value.
                                            __StreamSize__ = cimResolver.GetFormatterWithVerify<global::System.Nullable<global::System.Int64>>().Deserialize(ref reader, options);
                                            break;
                                        // Indices past 25 are consumed with Skip so the reader
                                        // stays aligned with whatever follows the array.
                                        default:
                                            reader.Skip();
                                            break;
                                    }
                                }

                                // Built with the parameterless constructor, so any member not
                                // assigned below keeps that constructor's value.
                                var ____result = new global::CymeLor.Globals.PlugIns.RemoteSignPlugIn.RemoteSignRequest();
                                // Unlike the members below, assigned without a length test, so the
                                // constructor's own RequestType is always replaced.
                                ____result.RequestType = __RequestType__;
                                // Each test is length greater than the member's index: with length
                                // 5, only indices 0 to 4, RequestId through SignatureDependence,
                                // are assigned.
                                if (length > 0)
                                {
                                    ____result.RequestId = __RequestId__;
                                }

                                if (length > 1)
                                {
                                    ____result.ClientUrl = __ClientUrl__;
                                }

                                if (length > 2)
                                {
                                    ____result.Signer = __Signer__;
                                }

                                if (length > 3)
                                {
                                    ____result.SignatureType = __SignatureType__;
                                }

                                if (length > 4)
                                {
                                    ____result.SignatureDependence = __SignatureDependence__;
                                }

                                if (length > 5)
                                {
                                    ____result.SignatureAlgorithm = __SignatureAlgorithm__;
                                }

                                if (length > 6)
                                {
                                    ____result.SignatureProfile = __SignatureProfile__;
                                }

                                if (length > 7)
                                {
                                    ____result.Packaging = __Packaging__;
                                }

                                if (length > 8)
                                {
                                    ____result.PadesAdditionBeforeSignature = __PadesAdditionBeforeSignature__;
                                }

                                if (length > 9)
                                {
                                    ____result.PadesShowStandardSignAppearance = __PadesShowStandardSignAppearance__;
                                }

                                if (length > 10)
                                {
                                    ____result.PadesShowStandardSignAppearanceX = __PadesShowStandardSignAppearanceX__;
                                }

                                if (length > 11)
                                {
                                    ____result.PadesShowStandardSignAppearanceY = __PadesShowStandardSignAppearanceY__;
                                }

                                if (length > 12)
                                {
                                    ____result.PAdESStandartSignAppearanceOpacity = __PAdESStandartSignAppearanceOpacity__;
                                }

                                if (length > 13)
                                {
                                    ____result.PAdESReason = __PAdESReason__;
                                }

                                if (length > 14)
                                {
                                    ____result.PAdESContact = __PAdESContact__;
                                }

                                if (length > 15)
                                {
                                    ____result.PAdESLocation = __PAdESLocation__;
                                }

                                if (length > 16)
                                {
                                    ____result.PAdESTitle = __PAdESTitle__;
                                }

                                if (length > 17)
                                {
                                    ____result.PAdESCertificationLevel = __PAdESCertificationLevel__;
                                }

                                // ToBeSigned keeps its constructor value when the array has 18 or
                                // fewer elements.
                                if (length > 18)
                                {
                                    ____result.ToBeSigned = __ToBeSigned__;
                                }

                                if (length > 19)
                                {
                                    ____result.EncryptedTimestampSettings = __EncryptedTimestampSettings__;
                                }

                                if (length > 20)
                                {
                                    ____result.EncryptedPin = __EncryptedPin__;
                                }

                                if (length > 21)
                                {
                                    ____result.LicenseKey = __LicenseKey__;
                                }

                                // The tests go from 21 to 23 because index 22 was handled with
                                // RequestType above.
                                if (length > 23)
                                {
                                    ____result.AdditionalData = __AdditionalData__;
                                }

                                if (length > 24)
                                {
                                    ____result.StreamId = __StreamId__;
                                }

                                // StreamSize, the last slot, is set only for arrays of 26 or more
                                // elements.
                                if (length > 25)
                                {
                                    ____result.StreamSize = __StreamSize__;
                                }

                                // Undoes the DepthStep above so values read after this object
                                // start from the right depth.
                                reader.Depth--;
                                return ____result;
                            }
                        }

                        /// <summary>
                        /// Writes RemoteSignResponse as an 8-element array, RequestId at index 0
                        /// through CertificateSerial at index 7.
                        /// </summary>
                        internal sealed class RemoteSignResponseFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::CymeLor.Globals.PlugIns.RemoteSignPlugIn.RemoteSignResponse>
                        {
                            public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::CymeLor.Globals.PlugIns.RemoteSignPlugIn.RemoteSignResponse value, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (value == null)
                                {
                                    writer.WriteNil();
                                    return;
                                }

                                global::MessagePack.IFormatterResolver cimResolver = options.Resolver;
                                // Eight must match the number of writes below.
                                writer.WriteArrayHeader(8);
                                cimResolver.GetFormatterWithVerify<global::System.String>().Serialize(ref writer, value.RequestId, options);
                                // IsSuccess, index 1, is a plain boolean written directly.
                                writer.Write(value.IsSuccess);
                                cimResolver.GetFormatterWithVerify<global::System.String>().Serialize(ref writer, value.ErrorMessage, options);
                                // Index 3 is the signed file list, using the same IList formatter
                                // as the request's ToBeSigned.
                                cimResolver.GetFormatterWithVerify<global::System.Collections.Generic.IList<global::CymeLor.Globals.PlugIns.RemoteSignPlugIn.RemoteSigningFileData>>().Serialize(ref writer, value.SignedFiles, options);
                                cimResolver.GetFormatterWithVerify<global::System.String>().Serialize(ref writer, value.SignerId, options);
                                cimResolver.GetFormatterWithVerify<global::System.String>().Serialize(ref writer, value.SignerName, options);
                                cimResolver.GetFormatterWithVerify<global::System.String>().Serialize(ref writer, value.AuthToken, options);
                                cimResolver.GetFormatterWithVerify<global::System.String>().Serialize(ref writer, value.CertificateSerial, options);
                            }

                            /// <summary>
                            /// Reads by position like the request formatter, except that RequestId
                            /// and CertificateSerial are assigned with no length test.
                            /// </summary>
                            public global::CymeLor.Globals.PlugIns.RemoteSignPlugIn.RemoteSignResponse Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (reader.TryReadNil())
                                {
                                    return null;
                                }

                                // Depth bookkeeping, paired with the decrement before the return.
                                options.Security.DepthStep(ref reader);
                                global::MessagePack.IFormatterResolver cimResolver = options.Resolver;
                                // The header count drives both the read loop and the length tests
                                // below.
                                var length = reader.ReadArrayHeader();
                                var __RequestId__ = default(global::System.String);
                                var __IsSuccess__ = default(global::System.Boolean);
                                var __ErrorMessage__ = default(global::System.String);
                                var __SignedFiles__ = default(global::System.Collections.Generic.IList<global::CymeLor.Globals.PlugIns.RemoteSignPlugIn.RemoteSigningFileData>);
                                var __SignerId__ = default(global::System.String);
                                var __SignerName__ = default(global::System.String);
                                var __AuthToken__ = default(global::System.String);
                                var __CertificateSerial__ = default(global::System.String);
                                // Example: a 3-element array sets RequestId, IsSuccess and
                                // ErrorMessage from the stream, and CertificateSerial is still
                                // assigned, as null.
                                for (int i = 0; i < length; i++)
                                {
                                    switch (i)
                                    {
                                        case 0:
                                            __RequestId__ = cimResolver.GetFormatterWithVerify<global::System.String>().Deserialize(ref reader, options);
                                            break;
                                        case 1:
                                            __IsSuccess__ = reader.ReadBoolean();
                                            break;
                                        case 2:
                                            __ErrorMessage__ = cimResolver.GetFormatterWithVerify<global::System.String>().Deserialize(ref reader, options);
                                            break;
                                        case 3:
                                            __SignedFiles__ = cimResolver.GetFormatterWithVerify<global::System.Collections.Generic.IList<global::CymeLor.Globals.PlugIns.RemoteSignPlugIn.RemoteSigningFileData>>().Deserialize(ref reader, options);
                                            break;
                                        case 4:
                                            __SignerId__ = cimResolver.GetFormatterWithVerify<global::System.String>().Deserialize(ref reader, options);
                                            break;
                                        case 5:
                                            __SignerName__ = cimResolver.GetFormatterWithVerify<global::System.String>().Deserialize(ref reader, options);
                                            break;
                                        case 6:
                                            __AuthToken__ = cimResolver.GetFormatterWithVerify<global::System.String>().Deserialize(ref reader, options);
                                            break;
                                        case 7:
                                            __CertificateSerial__ = cimResolver.GetFormatterWithVerify<global::System.String>().Deserialize(ref reader, options);
                                            break;
                                        // Elements beyond index 7 are skipped.
                                        default:
                                            reader.Skip();
                                            break;
                                    }
                                }

                                // Fresh instance; members past the array's end keep their
                                // constructor values, apart from the two assigned unconditionally.
                                var ____result = new global::CymeLor.Globals.PlugIns.RemoteSignPlugIn.RemoteSignResponse();
                                // Assigned whatever the length, so an empty array gives a null
                                // RequestId rather than the constructor's value.
                                ____result.RequestId = __RequestId__;
                                // Index 7's value, set without a length test: a response shorter
                                // than 8 elements leaves CertificateSerial null.
                                ____result.CertificateSerial = __CertificateSerial__;
                                // From here on each member needs length greater than its index.
                                if (length > 1)
                                {
                                    ____result.IsSuccess = __IsSuccess__;
                                }

                                if (length > 2)
                                {
                                    ____result.ErrorMessage = __ErrorMessage__;
                                }

                                if (length > 3)
                                {
                                    ____result.SignedFiles = __SignedFiles__;
                                }

                                if (length > 4)
                                {
                                    ____result.SignerId = __SignerId__;
                                }

                                if (length > 5)
                                {
                                    ____result.SignerName = __SignerName__;
                                }

                                if (length > 6)
                                {
                                    ____result.AuthToken = __AuthToken__;
                                }

                                // Matches the DepthStep above.
                                reader.Depth--;
                                return ____result;
                            }
                        }

                        /// <summary>
                        /// Writes RemoteSigningFileData as two elements: the file id string and the
                        /// raw file bytes.
                        /// </summary>
                        internal sealed class RemoteSigningFileDataFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::CymeLor.Globals.PlugIns.RemoteSignPlugIn.RemoteSigningFileData>
                        {
                            /// <summary>
                            /// Nil for a null object, otherwise a 2-element array.
                            /// </summary>
                            public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::CymeLor.Globals.PlugIns.RemoteSignPlugIn.RemoteSigningFileData value, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (value == null)
                                {
                                    writer.WriteNil();
                                    return;
                                }

                                global::MessagePack.IFormatterResolver cimResolver = options.Resolver;
                                writer.WriteArrayHeader(2);
                                cimResolver.GetFormatterWithVerify<global::System.String>().Serialize(ref writer, value.RequestFileId, options);
                                // FileData goes to the writer as a MessagePack binary value; a
                                // null array is written as nil.
                                writer.Write(value.FileData);
                            }

                            /// <summary>
                            /// Reads the two-slot array; FileData is assigned whether or not index
                            /// 1 was present, RequestFileId only when the array is non-empty.
                            /// </summary>
                            public global::CymeLor.Globals.PlugIns.RemoteSignPlugIn.RemoteSigningFileData Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (reader.TryReadNil())
                                {
                                    return null;
                                }

                                options.Security.DepthStep(ref reader);
                                global::MessagePack.IFormatterResolver cimResolver = options.Resolver;
                                // With length 1 only the id is read, and FileData ends up null.
                                var length = reader.ReadArrayHeader();
                                var __RequestFileId__ = default(global::System.String);
                                var __FileData__ = default(byte[]);
                                for (int i = 0; i < length; i++)
                                {
                                    switch (i)
                                    {
                                        case 0:
                                            __RequestFileId__ = cimResolver.GetFormatterWithVerify<global::System.String>().Deserialize(ref reader, options);
                                            break;
                                        case 1:
                                            // ReadBytes gives a nullable byte sequence, null for a
                                            // nil token; the helper turns it into a new byte array
                                            // or null.
                                            __FileData__ = global::MessagePack.Internal.CodeGenHelpers.GetArrayFromNullableSequence(reader.ReadBytes());
                                            break;
                                        // Extra elements are skipped.
                                        default:
                                            reader.Skip();
                                            break;
                                    }
                                }

                                var ____result = new global::CymeLor.Globals.PlugIns.RemoteSignPlugIn.RemoteSigningFileData();
                                // Set unconditionally, so a missing slot yields null rather than
                                // the constructor's FileData.
                                ____result.FileData = __FileData__;
                                if (length > 0)
                                {
                                    ____result.RequestFileId = __RequestFileId__;
                                }

                                // Restores the depth raised by DepthStep.
                                reader.Depth--;
                                return ____result;
                            }
                        }

                        /// <summary>
                        /// Writes SignerDto as a 13-element array of strings, CommonName at index 0
                        /// through Description at index 12.
                        /// </summary>
                        internal sealed class SignerDtoFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::CymeLor.Globals.PlugIns.RemoteSignPlugIn.SignerDto>
                        {
                            public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::CymeLor.Globals.PlugIns.RemoteSignPlugIn.SignerDto value, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (value == null)
                                {
                                    writer.WriteNil();
                                    return;
                                }

                                global::MessagePack.IFormatterResolver cimResolver = options.Resolver;
                                // All thirteen members are strings, each written through the
                                // options' string formatter, with null becoming nil.
                                writer.WriteArrayHeader(13);
                                cimResolver.GetFormatterWithVerify<global::System.String>().Serialize(ref writer, value.CommonName, options);
                                cimResolver.GetFormatterWithVerify<global::System.String>().Serialize(ref writer, value.CommonSerial, options);
                                cimResolver.GetFormatterWithVerify<global::System.String>().Serialize(ref writer, value.CertificateSerial, options);
                                cimResolver.GetFormatterWithVerify<global::System.String>().Serialize(ref writer, value.CertificateStart, options);
                                cimResolver.GetFormatterWithVerify<global::System.String>().Serialize(ref writer, value.CertificateEnd, options);
                                cimResolver.GetFormatterWithVerify<global::System.String>().Serialize(ref writer, value.SlotSerial, options);
                                cimResolver.GetFormatterWithVerify<global::System.String>().Serialize(ref writer, value.SlotLabel, options);
                                cimResolver.GetFormatterWithVerify<global::System.String>().Serialize(ref writer, value.CertificateIssuer, options);
                                cimResolver.GetFormatterWithVerify<global::System.String>().Serialize(ref writer, value.MacAddress, options);
                                cimResolver.GetFormatterWithVerify<global::System.String>().Serialize(ref writer, value.IpAddress, options);
                                cimResolver.GetFormatterWithVerify<global::System.String>().Serialize(ref writer, value.MachineName, options);
                                cimResolver.GetFormatterWithVerify<global::System.String>().Serialize(ref writer, value.PublicKey, options);
                                cimResolver.GetFormatterWithVerify<global::System.String>().Serialize(ref writer, value.Description, options);
                            }

                            /// <summary>
                            /// Reads the thirteen strings by position; the first twelve are
                            /// assigned whatever the length, Description only when index 12 was
                            /// present.
                            /// </summary>
                            public global::CymeLor.Globals.PlugIns.RemoteSignPlugIn.SignerDto Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (reader.TryReadNil())
                                {
                                    return null;
                                }

                                options.Security.DepthStep(ref reader);
                                global::MessagePack.IFormatterResolver cimResolver = options.Resolver;
                                // Example: an 11-element array fills indices 0 to 10; PublicKey at
                                // index 11 is still assigned, as null, while Description keeps the
                                // constructor's value.
                                var length = reader.ReadArrayHeader();
                                var __CommonName__ = default(global::System.String);
                                var __CommonSerial__ = default(global::System.String);
                                var __CertificateSerial__ = default(global::System.String);
                                var __CertificateStart__ = default(global::System.String);
                                var __CertificateEnd__ = default(global::System.String);
                                var __SlotSerial__ = default(global::System.String);
                                var __SlotLabel__ = default(global::System.String);
                                var __CertificateIssuer__ = default(global::System.String);
                                var __MacAddress__ = default(global::System.String);
                                var __IpAddress__ = default(global::System.String);
                                var __MachineName__ = default(global::System.String);
                                var __PublicKey__ = default(global::System.String);
                                var __Description__ = default(global::System.String);
                                // Any position past 12 is skipped.
                                for (int i = 0; i < length; i++)
                                {
                                    switch (i)
                                    {
                                        case 0:
                                            __CommonName__ = cimResolver.GetFormatterWithVerify<global::System.String>().Deserialize(ref reader, options);
                                            break;
                                        case 1:
                                            __CommonSerial__ = cimResolver.GetFormatterWithVerify<global::System.String>().Deserialize(ref reader, options);
                                            break;
                                        case 2:
                                            __CertificateSerial__ = cimResolver.GetFormatterWithVerify<global::System.String>().Deserialize(ref reader, options);
                                            break;
                                        case 3:
                                            __CertificateStart__ = cimResolver.GetFormatterWithVerify<global::System.String>().Deserialize(ref reader, options);
                                            break;
                                        case 4:
                                            __CertificateEnd__ = cimResolver.GetFormatterWithVerify<global::System.String>().Deserialize(ref reader, options);
                                            break;
                                        case 5:
                                            __SlotSerial__ = cimResolver.GetFormatterWithVerify<global::System.String>().Deserialize(ref reader, options);
                                            break;
                                        case 6:
                                            __SlotLabel__ = cimResolver.GetFormatterWithVerify<global::System.String>().Deserialize(ref reader, options);
                                            break;
                                        case 7:
                                            __CertificateIssuer__ = cimResolver.GetFormatterWithVerify<global::System.String>().Deserialize(ref reader, options);
                                            break;
                                        case 8:
                                            __MacAddress__ = cimResolver.GetFormatterWithVerify<global::System.String>().Deserialize(ref reader, options);
                                            break;
                                        case 9:
                                            __IpAddress__ = cimResolver.GetFormatterWithVerify<global::System.String>().Deserialize(ref reader, options);
                                            break;
                                        case 10:
                                            __MachineName__ = cimResolver.GetFormatterWithVerify<global::System.String>().Deserialize(ref reader, options);
                                            break;
                                        case 11:
                                            __PublicKey__ = cimResolver.GetFormatterWithVerify<global::System.String>().Deserialize(ref reader, options);
                                            break;
                                        case 12:
                                            __Description__ = cimResolver.GetFormatterWithVerify<global::System.String>().Deserialize(ref reader, options);
                                            break;
                                        default:
                                            reader.Skip();
                                            break;
                                    }
                                }

                                // Twelve assignments with no length test follow, so the
                                // constructor's values for those members never survive a read.
                                var ____result = new global::CymeLor.Globals.PlugIns.RemoteSignPlugIn.SignerDto();
                                ____result.CommonName = __CommonName__;
                                ____result.CommonSerial = __CommonSerial__;
                                ____result.CertificateSerial = __CertificateSerial__;
                                ____result.CertificateStart = __CertificateStart__;
                                ____result.CertificateEnd = __CertificateEnd__;
                                ____result.SlotSerial = __SlotSerial__;
                                ____result.SlotLabel = __SlotLabel__;
                                ____result.CertificateIssuer = __CertificateIssuer__;
                                ____result.MacAddress = __MacAddress__;
                                ____result.IpAddress = __IpAddress__;
                                ____result.MachineName = __MachineName__;
                                ____result.PublicKey = __PublicKey__;
                                // Description alone is guarded, set only for arrays of 13 or more.
                                if (length > 12)
                                {
                                    ____result.Description = __Description__;
                                }

                                // Pairs with the DepthStep at the start.
                                reader.Depth--;
                                return ____result;
                            }
                        }

                        /// <summary>
                        /// Writes RemoteRequestType as its Int32 value; it is listed in lookup so
                        /// the request formatter's lookup for index 22 can find it.
                        /// </summary>
                        internal sealed class RemoteRequestTypeFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::CymeLor.Globals.PlugIns.RemoteSignPlugIn.RemoteRequestType>
                        {
                            public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::CymeLor.Globals.PlugIns.RemoteSignPlugIn.RemoteRequestType value, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                // Converted through Int32, so the wire carries a number, not the
                                // member name.
                                writer.Write((Int32)value);
                            }

                            public global::CymeLor.Globals.PlugIns.RemoteSignPlugIn.RemoteRequestType Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                // C# casts any Int32 to the enum, including numbers with no
                                // defined member, and such numbers pass through here unchanged.
                                return (global::CymeLor.Globals.PlugIns.RemoteSignPlugIn.RemoteRequestType)reader.ReadInt32();
                            }
                        }

                    }
                }
            }
        }
    }
}
