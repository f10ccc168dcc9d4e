/*
 * Handles certificate revocation and time-stamp plumbing for signature validation. A factory hands
 * out per-certificate handlers that read the Authority Information Access extension. An HTTP
 * loader fetches remote data and wraps failures in DataLoadException. A CRL provider yields CRLs
 * from the packaging settings, then from the certificate's distribution points or a configured
 * location, and an OCSP source sends a nonce-bearing request and keeps only replies that echo that
 * nonce. The CRL and OCSP classes each take one of three packaging settings kinds and create their
 * loader from a factory at construction, raising its timeout, while an adapter exposes time-stamp
 * settings through its base type's property names.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using App.Localization;
using App.TimeStamp.Settings;
using Signing;
using Signing2;
using SignatureValidation;
using CymeLor.Globals;
using DorsaRio.Interfaces;
using Validation;

namespace SignatureValidation
{
    /// <summary>
    /// Creates one TimeStampRequestHandler per lookup; the loader factory is passed on without
    /// being called, so no loader exists until a handler invokes it.
    /// </summary>
    internal class TimeStampRequestFactory : ILookup
    {
        private readonly Func<ISettingsStore> loaderFactory;

        public TimeStampRequestFactory(Func<ISettingsStore> loaderFactory)
        {
            this.loaderFactory = loaderFactory;
        }

        /// <summary>
        /// Returns a new handler on every call with no caching; the certificate is stored as given,
        /// null included.
        /// </summary>
        public virtual AuthorityInfo Find(CertificateRecord certificate)
        {
            return new TimeStampRequestHandler(certificate, loaderFactory);
        }
    }
}

namespace Signing2
{
    internal partial class TimeStampRequestHandler : AuthorityInfo
    {
        private readonly CertificateRecord certificate;
        private readonly Func<ISettingsStore> loaderFactory;

        public TimeStampRequestHandler(CertificateRecord certificate, Func<ISettingsStore> loaderFactory)
        {
            this.certificate = certificate;
            this.loaderFactory = loaderFactory;
        }

        /// <summary>
        /// Scans the certificate's Authority Information Access entries in order and returns the
        /// first URI location whose access method equals accessMethod, or null when the extension
        /// is absent or nothing matches. The raw extension octets go straight to
        /// AuthorityInformationAccess.GetInstance.
        /// </summary>
        private static string GetAccessLocation(CertificateRecord certificate, DerObjectIdentifier accessMethod)
        {
            Asn1OctetString extensionValue = ((IX509Extension)certificate).GetExtensionValue(X509Extensions.AuthorityInfoAccess);
            if (extensionValue == null)
            {
                return null;
            }
            foreach (AccessDescription description in AuthorityInformationAccess.GetInstance(extensionValue.GetOctets()).GetAccessDescriptions())
            {
                Logger.Trace(LookupTable.GetCachedString892() + description.AccessMethod?.ToString());
                // Entries with other access methods are passed over; a matching entry whose
                // location is not a URI is logged and the scan goes on to later entries.
                if (description.AccessMethod.Equals(accessMethod))
                {
                    GeneralName location = description.AccessLocation;
                    // GeneralName tag 6 is uniformResourceIdentifier in X.509, the only form read
                    // as an IA5 string URL here.
                    if (location.TagNo != 6)
                    {
                        Logger.Trace(LookupTable.GetCachedString893());
                    }
                    else
                    {
                        // The location's ASN.1 form is a tagged object wrapping a DerIA5String;
                        // either cast throws InvalidCastException if its layer has another type.
                        string url = ((DerIA5String)((DerTaggedObject)location.ToAsn1Object()).GetObject()).GetString();
                        Logger.Trace(LookupTable.GetCachedString894() + url);
                        return url;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Drains the whole stream into memory, then reads the bytes as UTF-8 text holding base64
        /// when they decode that way; otherwise the raw bytes come back unchanged. For example the
        /// bytes of the text "AQID" return as 01 02 03, while binary DER that is not valid base64
        /// falls through to the catch.
        /// </summary>
        private static byte[] ReadResponse(Stream stream)
        {
            using (MemoryStream buffer = new MemoryStream())
            {
                stream.CopyTo(buffer);
                byte[] data = buffer.ToArray();
                try
                {
                    return Convert.FromBase64String(System.Text.Encoding.UTF8.GetString(data));
                }
                catch
                {
                    return data;
                }
            }
        }
    }
}

namespace Validation
{
    /// <summary>
    /// Carries the URL whose load failed alongside the causing exception; OcspSource.Resolve
    /// catches it to report no response.
    /// </summary>
    [Serializable]
    internal class DataLoadException : Exception
    {
        private readonly Exception innerException;
        private readonly string url;

        /// <summary>
        /// The four constructors differ only in parameter type; none passes anything to the base
        /// Exception, so its Message is the default and its own InnerException stays null.
        /// </summary>
        public DataLoadException(IOException innerException, string url)
        {
            this.innerException = innerException;
            this.url = url;
        }

        public DataLoadException(WebException innerException, string url)
        {
            this.innerException = innerException;
            this.url = url;
        }

        public DataLoadException(NotSupportedException innerException, string url)
        {
            this.innerException = innerException;
            this.url = url;
        }

        public DataLoadException(Exception innerException, string url)
        {
            this.innerException = innerException;
            this.url = url;
        }

        /// <summary>
        /// Hides Exception.InnerException with new, so only code holding a DataLoadException
        /// reference reads the stored cause, while code typed as Exception sees the base value.
        /// </summary>
        public new Exception InnerException
        {
            get { return innerException; }
        }

        public string Url
        {
            get { return url; }
        }
    }
}

namespace Signing2
{
    internal partial class HttpDataLoader : ISettingsStore
    {
        /// <summary>
        /// When toggle.Enabled is true, OpenEntry returns null without touching the network.
        /// </summary>
        private IToggle toggle;
        private string requestMethod;
        private string contentType;
        private int timeoutMs;
        /// <summary>
        /// Each pair is copied onto every request opened by OpenEntry, overwriting a same-named
        /// header.
        /// </summary>
        private Dictionary<string, string> headers = new Dictionary<string, string>();

        public HttpDataLoader(IToggle toggle)
        {
            // The default timeout is 500 ms; the CRL and OCSP providers raise it to 100000 ms
            // right after creating a loader.
            TimeoutMs = 500;
            this.toggle = toggle;
        }

        public string RequestMethod
        {
            get { return requestMethod; }
            set { requestMethod = value; }
        }

        public string ContentType
        {
            get { return contentType; }
            set { contentType = value; }
        }

        public int TimeoutMs
        {
            get { return timeoutMs; }
            set { timeoutMs = value; }
        }

        public Dictionary<string, string> Headers
        {
            get { return headers; }
            set { headers = value; }
        }

        /// <summary>
        /// Sends a request to url with the configured timeout and headers and returns the live
        /// response stream on HTTP 200, which the caller then owns. Any other status that gets this
        /// far closes the response and yields an empty stream, so callers see zero bytes rather
        /// than an error.
        /// </summary>
        public Stream OpenEntry(string url)
        {
            if (toggle.Enabled)
            {
                return null;
            }
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.Timeout = TimeoutMs;
                foreach (KeyValuePair<string, string> header in Headers)
                {
                    request.Headers[header.Key] = header.Value;
                }
                // GetResponse throws WebException for error statuses, so those reach the catch
                // rather than the status check below.
                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    return response.GetResponseStream();
                }
                response.Close();
                return new MemoryStream(new byte[0]);
            }
            catch (Exception ex)
            {
                // Every failure, including a malformed URL from WebRequest.Create or a timeout, is
                // rethrown as DataLoadException tagged with the URL.
                throw new DataLoadException(ex, url);
            }
        }

        /// <summary>
        /// Copies the stream to its end in 32768-byte chunks, stopping only when Read returns 0,
        /// since a read may return fewer bytes than asked. A 70000-byte stream takes at least three
        /// reads, for example 32768, 32768 and 4464. The stream is not closed here.
        /// </summary>
        public byte[] ReadToEnd(Stream stream)
        {
            byte[] buffer = new byte[32768];
            MemoryStream result = new MemoryStream();
            int read;
            while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
            {
                result.Write(buffer, 0, read);
            }
            return result.ToArray();
        }
    }

    internal partial class TimeStampSourceProvider : IChainSource
    {
        /// <summary>
        /// Each constructor sets exactly one of these three settings fields and leaves the other
        /// two null; the getters below check attached, then enveloping, then detached.
        /// </summary>
        private readonly IAttachedPackaging attachedSettings;
        private readonly IDetachedPackaging detachedSettings;
        private readonly IEnvelopingPackaging envelopingSettings;
        private readonly ISettingsStore loader;
        private string activeUrl;

        /// <summary>
        /// Creates the loader at once through the factory and raises its timeout to 100000 ms; the
        /// factory must return a non-null store or the timeout assignment throws.
        /// </summary>
        public TimeStampSourceProvider(IAttachedPackaging settings, Func<ISettingsStore> loaderFactory)
        {
            attachedSettings = settings;
            detachedSettings = null;
            envelopingSettings = null;
            ActiveUrl = null;
            loader = loaderFactory();
            Loader.TimeoutMs = 100000;
        }

        public TimeStampSourceProvider(IEnvelopingPackaging settings, Func<ISettingsStore> loaderFactory)
        {
            envelopingSettings = settings;
            attachedSettings = null;
            detachedSettings = null;
            ActiveUrl = null;
            loader = loaderFactory();
            Loader.TimeoutMs = 100000;
        }

        public TimeStampSourceProvider(IDetachedPackaging settings, Func<ISettingsStore> loaderFactory)
        {
            detachedSettings = settings;
            attachedSettings = null;
            envelopingSettings = null;
            ActiveUrl = null;
            loader = loaderFactory();
            Loader.TimeoutMs = 100000;
        }

        /// <summary>
        /// CRL location from whichever settings object is set; null when all three are null.
        /// </summary>
        private string ConfiguredUrl
        {
            get
            {
                if (attachedSettings == null)
                {
                    if (envelopingSettings == null)
                    {
                        return ((ICrlSettings)detachedSettings)?.CrlUrl;
                    }
                    return envelopingSettings.CrlUrl;
                }
                return attachedSettings.CrlUrl;
            }
        }

        private ISettingsStore Loader
        {
            get { return loader; }
        }

        public string ActiveUrl
        {
            get { return activeUrl; }
            set { activeUrl = value; }
        }

        /// <summary>
        /// Runs lazily: nothing executes until enumeration, and each CRL is produced on demand. It
        /// first yields the CRLs held in the settings, then those reached through URLs. A
        /// configured URL replaces the certificate's distribution-point URLs only when the
        /// certificate lists at least one, so with none nothing beyond the settings CRLs is
        /// fetched, even if a URL is configured.
        /// </summary>
        public IEnumerable<X509Crl> GetChainLinks(CertificateRecord certificate, CertificateRecord issuer)
        {
            IList<X509Crl> configuredCrls;
            if (attachedSettings == null)
            {
                if (envelopingSettings == null)
                {
                    configuredCrls = detachedSettings == null ? null : detachedSettings.GetCrls();
                }
                else
                {
                    configuredCrls = envelopingSettings.GetCrls();
                }
            }
            else
            {
                configuredCrls = attachedSettings.GetCrls();
            }
            if (configuredCrls != null)
            {
                foreach (X509Crl crl in configuredCrls)
                {
                    yield return crl;
                }
            }

            List<string> certificateUrls = GetCrlUrls(certificate);
            List<string> urls;
            // Example: the certificate lists U1 and U2 and the settings hold C, so only C is
            // tried; with C null or empty, U1 then U2 are tried; with no certificate URLs the list
            // stays empty.
            if (certificateUrls.Count <= 0)
            {
                urls = certificateUrls;
            }
            else if (string.IsNullOrEmpty(ConfiguredUrl))
            {
                urls = certificateUrls;
            }
            else
            {
                urls = new List<string>();
                urls.Add(ConfiguredUrl);
            }

            foreach (string url in urls)
            {
                Logger.Trace(string.Concat(LookupTable.GetCachedString973(), certificate.IssuerDN?.ToString(), LookupTable.GetCachedString974(), url));
                if (url == null)
                {
                    continue;
                }
                List<X509Crl> crls = new List<X509Crl>();
                // URLs with either recognised prefix go to DownloadCrl, which contributes at most
                // one CRL; anything else is treated as a local file or directory path.
                if (url.StartsWith(LookupTable.GetCachedString905()) || url.StartsWith(LookupTable.GetCachedString906()))
                {
                    X509Crl downloaded = DownloadCrl(url);
                    if (downloaded != null)
                    {
                        crls.Add(downloaded);
                    }
                }
                else
                {
                    crls = LoadCrls(url);
                }
                // A location that yields no CRLs is skipped and the next URL is tried; errors
                // inside LoadCrls never reach here because that method logs and swallows them.
                if (crls.Count == 0)
                {
                    continue;
                }
                foreach (X509Crl crl in crls)
                {
                    yield return crl;
                }
            }
        }

        /// <summary>
        /// Loads every file matching the search pattern when path is a directory, or the single
        /// file otherwise, and drops null results from LoadCrlFromFile. Any exception, including a
        /// missing path from File.GetAttributes, is logged and the CRLs gathered so far are
        /// returned, so a partly read directory still contributes.
        /// </summary>
        private List<X509Crl> LoadCrls(string path)
        {
            List<X509Crl> crls = new List<X509Crl>();
            if (path == null)
            {
                return crls;
            }
            try
            {
                if ((File.GetAttributes(path) & FileAttributes.Directory) == FileAttributes.Directory)
                {
                    foreach (string file in Directory.EnumerateFiles(path, LookupTable.GetCachedString899()))
                    {
                        X509Crl crl = LoadCrlFromFile(file);
                        if (crl != null)
                        {
                            crls.Add(crl);
                        }
                    }
                }
                else
                {
                    X509Crl crl = LoadCrlFromFile(path);
                    if (crl != null)
                    {
                        crls.Add(crl);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message, new CymeLorException(LookupTable.GetCachedString900(), ex.Message + (ex.InnerException == null ? LookupTable.GetEmptyText() : LookupTable.GetCachedString901() + ex.InnerException.Message), CymeLorErrorCodes.UYGULAMA_IC_HATA, ex.InnerException ?? ex, null));
            }
            return crls;
        }

        /// <summary>
        /// Collects URLs from the certificate's CRL Distribution Points extension and returns an
        /// empty list when the extension is absent. Only full-name points (PointType 0) are read,
        /// and within them only URI names that start with one of the two recognised prefixes and
        /// whose upper-case form contains the required marker; other names are logged and skipped.
        /// </summary>
        private List<string> GetCrlUrls(CertificateRecord certificate)
        {
            List<string> urls = new List<string>();
            Asn1OctetString extensionValue = ((IX509Extension)certificate).GetExtensionValue(X509Extensions.CrlDistributionPoints);
            if (extensionValue == null)
            {
                return urls;
            }
            Asn1Sequence sequence;
            try
            {
                sequence = (Asn1Sequence)new Asn1InputStream(extensionValue.GetOctets()).ReadObject();
            }
            catch (IOException ex)
            {
                // A malformed extension surfaces as a plain Exception wrapping the IOException,
                // which escapes GetChainLinks during enumeration.
                throw new Exception(LookupTable.GetCachedString903() + ex.Message, ex);
            }
            foreach (DistributionPoint point in CrlDistPoint.GetInstance(sequence).GetDistributionPoints())
            {
                DistributionPointName pointName = point.DistributionPointName;
                if (pointName.PointType == 0)
                {
                    foreach (GeneralName name in ((GeneralNames)pointName.Name).GetNames())
                    {
                        if (name.TagNo != 6)
                        {
                            Logger.Trace(LookupTable.GetCachedString904());
                        }
                        else
                        {
                            string url;
                            // Accepts the name's ASN.1 form either as a tagged wrapper around the
                            // IA5 string or as the bare string.
                            DerTaggedObject tagged = name.ToAsn1Object() as DerTaggedObject;
                            if (tagged != null)
                            {
                                url = DerIA5String.GetInstance(tagged.GetObject()).GetString();
                            }
                            else
                            {
                                url = DerIA5String.GetInstance(name.ToAsn1Object()).GetString();
                            }
                            if (url != null)
                            {
                                if (url.StartsWith(LookupTable.GetCachedString905()) || url.StartsWith(LookupTable.GetCachedString906()))
                                {
                                    if (url.ToUpperInvariant().Contains(LookupTable.GetCachedString907()))
                                    {
                                        urls.Add(url);
                                        // continue skips the rejection trace below for an accepted
                                        // URL.
                                        continue;
                                    }
                                }
                            }
                            Logger.Trace(LookupTable.GetCachedString908());
                        }
                    }
                }
            }
            return urls;
        }
    }

    /// <summary>
    /// Fetches an OCSP response for a certificate and its issuer and returns it only when it
    /// carries the nonce that was sent. Every constructor gives the loader a 100000 ms timeout plus
    /// the request method and content type from the lookup table.
    /// </summary>
    internal class OcspSource : IResolver
    {
        private readonly IAttachedPackaging attachedSettings;
        private readonly IEnvelopingPackaging envelopingSettings;
        private readonly IDetachedPackaging detachedSettings;
        private ISettingsStore loader;
        private string serviceUrl;

        public OcspSource(IAttachedPackaging settings, Func<ISettingsStore> loaderFactory)
        {
            attachedSettings = settings;
            ISettingsStore store = loaderFactory();
            store.TimeoutMs = 100000;
            store.RequestMethod = LookupTable.GetCachedString909();
            store.ContentType = LookupTable.GetCachedString910();
            Loader = store;
        }

        public OcspSource(IEnvelopingPackaging settings, Func<ISettingsStore> loaderFactory)
        {
            envelopingSettings = settings;
            ISettingsStore store = loaderFactory();
            store.TimeoutMs = 100000;
            store.RequestMethod = LookupTable.GetCachedString909();
            store.ContentType = LookupTable.GetCachedString910();
            Loader = store;
        }

        public OcspSource(IDetachedPackaging settings, Func<ISettingsStore> loaderFactory)
        {
            detachedSettings = settings;
            ISettingsStore store = loaderFactory();
            store.TimeoutMs = 100000;
            store.RequestMethod = LookupTable.GetCachedString909();
            store.ContentType = LookupTable.GetCachedString910();
            Loader = store;
        }

        /// <summary>
        /// OCSP location from whichever settings object is set; null when all three are null.
        /// </summary>
        private string ConfiguredUrl
        {
            get
            {
                if (attachedSettings == null)
                {
                    if (envelopingSettings == null)
                    {
                        return detachedSettings?.GetOcspUrl();
                    }
                    return envelopingSettings.GetOcspUrl();
                }
                return attachedSettings.GetOcspUrl();
            }
        }

        private ISettingsStore Loader
        {
            get { return loader; }
            set { loader = value; }
        }

        private string ServiceUrl
        {
            get { return serviceUrl; }
            set { serviceUrl = value; }
        }

        /// <summary>
        /// Returns null when no service URL is chosen, when loading fails with DataLoadException,
        /// when the response object is null or its nonce does not match, or on OcspException, which
        /// is also logged. Other exceptions propagate to the caller.
        /// </summary>
        public BasicOcspResp Resolve(CertificateRecord certificate, CertificateRecord issuer)
        {
            try
            {
                string location = GetAccessLocation(certificate, AccessMethodOids.Ocsp);
                // The certificate's own OCSP location gates the choice. With location L and
                // configured URL C the request goes to C, with L and no C it goes to L, and with
                // no L the result is null even if C is set.
                ServiceUrl = !string.IsNullOrEmpty(location) ? !string.IsNullOrEmpty(ConfiguredUrl) ? ConfiguredUrl : location : null;
                Logger.Trace(LookupTable.GetCachedString911() + ServiceUrl);
                if (ServiceUrl == null)
                {
                    return null;
                }
                OcspReqGenerator generator = new OcspReqGenerator();
                // The ID hashes the issuer with SHA-1 and pairs it with the certificate's serial
                // number, then is rebuilt from its ASN.1 parts with a fresh algorithm identifier
                // holding only the hash OID.
                CertificateID certificateId = new CertificateID(new AlgorithmIdentifier(HashOids.Sha1), issuer, certificate.SerialNumber);
                CertID certId = certificateId.ToAsn1Object();
                certificateId = new CertificateID(new CertID(new AlgorithmIdentifier(certId.HashAlgorithm.Algorithm), certId.IssuerNameHash, certId.IssuerKeyHash, certId.SerialNumber));
                generator.AddRequest(certificateId);
                // The generator seed is the sum of the current clock ticks and
                // Environment.TickCount.
                NonceGenerator random = NonceGenerator.Create(DateTime.Now.Ticks + Environment.TickCount);
                List<DerObjectIdentifier> oids = new List<DerObjectIdentifier>() { OcspOids.Nonce };
                // The random nonce is wrapped in two octet strings; this outer object is the
                // extension value and is what IsNonceValid compares against the reply.
                DerOctetString nonce = new DerOctetString(new DerOctetString(random.NextNonce()));
                // The nonce extension is marked non-critical.
                List<X509Extension> values = new List<X509Extension>() { new X509Extension(false, nonce) };
                generator.SetRequestExtensions(new X509Extensions(oids, values));
                byte[] request = generator.Generate().GetEncoded();
                // Hands the encoded request to the loader's SaveEntry with the chosen URL and
                // parses the returned stream as a DER OCSP response.
                Org.BouncyCastle.Ocsp.OcspResp response = new Org.BouncyCastle.Ocsp.OcspResp(new Asn1InputStream(Loader.SaveEntry(ServiceUrl, new MemoryStream(request))));
                try
                {
                    // GetResponseObject can yield null, which IsNonceValid rejects with
                    // ArgumentNullException; the catch below turns that into a null result.
                    BasicOcspResp basicResponse = (BasicOcspResp)response.GetResponseObject();
                    return IsNonceValid(basicResponse, nonce) ? basicResponse : null;
                }
                catch (ArgumentNullException)
                {
                    return null;
                }
            }
            catch (DataLoadException)
            {
                return null;
            }
            catch (OcspException ex)
            {
                Logger.Error(LookupTable.GetCachedString912(), new CymeLorException(LookupTable.GetCachedString913(), LookupTable.GetOcspErrorText(), CymeLorErrorCodes.UYGULAMA_IC_HATA, ex, null));
                return null;
            }
        }

        /// <summary>
        /// Performs the same scan as the handler's version, but parses the extension octets into a
        /// sequence first and skips matching non-URI locations without logging them.
        /// </summary>
        private static string GetAccessLocation(CertificateRecord certificate, DerObjectIdentifier accessMethod)
        {
            Asn1OctetString extensionValue = ((IX509Extension)certificate).GetExtensionValue(X509Extensions.AuthorityInfoAccess);
            if (extensionValue == null)
            {
                return null;
            }
            Asn1Sequence sequence = (Asn1Sequence)new Asn1InputStream(extensionValue.GetOctets()).ReadObject();
            foreach (AccessDescription description in AuthorityInformationAccess.GetInstance(sequence).GetAccessDescriptions())
            {
                Logger.Trace(LookupTable.GetCachedString914() + description.AccessMethod?.ToString());
                if (description.AccessMethod.Equals(accessMethod))
                {
                    GeneralName location = description.AccessLocation;
                    if (location.TagNo == 6)
                    {
                        string url = ((DerIA5String)((DerTaggedObject)location.ToAsn1Object()).GetObject()).GetString();
                        Logger.Trace(LookupTable.GetCachedString915() + url);
                        return url;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Reads the nonce extension from the basic response and accepts it only when it equals the
        /// sent value. A missing extension, or one that is not a DerOctetString, gives false
        /// silently, while a different value is logged as an error and gives false. Null arguments
        /// throw ArgumentNullException.
        /// </summary>
        private static bool IsNonceValid(BasicOcspResp response, DerOctetString nonce)
        {
            ArgumentNullException.ThrowIfNull(response, LookupTable.GetCachedString916());
            ArgumentNullException.ThrowIfNull(nonce, LookupTable.GetCachedString917());
            DerOctetString responseNonce = ((IX509Extension)response).GetExtensionValue(OcspOids.Nonce) as DerOctetString;
            if (responseNonce == null)
            {
                return false;
            }
            if (!responseNonce.Equals(nonce))
            {
                Logger.Error(LookupTable.GetCachedString918(), new CymeLorException(LookupTable.GetCachedString919(), LookupTable.GetCachedString918(), CymeLorErrorCodes.UYGULAMA_IC_HATA, null));
                return false;
            }
            Logger.Trace(LookupTable.GetCachedString920());
            return true;
        }
    }
}

namespace App.TimeStamp.Settings
{
    internal partial class TimeStampSettingsAdapter : HttpDigestLoader, ITimeStampSource, IDocumentMetadata
    {
        /// <summary>
        /// Holds the time-stamp settings read by the overridden properties; each constructor except
        /// the last dereferences its source, so a null packaging object throws there.
        /// </summary>
        private readonly ITimeStampSettings settings;

        /// <summary>
        /// The optional loader factory goes to HttpDigestLoader unchanged, null included.
        /// </summary>
        public TimeStampSettingsAdapter(IAttachedPackaging source, Func<ISettingsStore> httpDataLoader = null) : base(httpDataLoader)
        {
            settings = source.TimeStampSettings;
        }

        public TimeStampSettingsAdapter(IEnvelopingPackaging source, Func<ISettingsStore> httpDataLoader = null) : base(httpDataLoader)
        {
            settings = source.TimeStampSettings;
        }

        public TimeStampSettingsAdapter(IDetachedPackaging source, Func<ISettingsStore> httpDataLoader = null) : base(httpDataLoader)
        {
            settings = source.TimeStampSettings;
        }

        public TimeStampSettingsAdapter(ITimeStampSettings source, Func<ISettingsStore> httpDataLoader = null) : base(httpDataLoader)
        {
            settings = source;
        }

        /// <summary>
        /// Url, Creator and Reason forward the settings' host URL, login id and password with no
        /// null check, so they throw when the last constructor received null.
        /// </summary>
        public override string Url
        {
            get { return settings.HostUrl; }
        }

        public override string Creator
        {
            get { return settings.LoginId; }
        }

        public override string Reason
        {
            get { return settings.Password; }
        }

        /// <summary>
        /// Returns the settings' digest algorithm OID, or the default digest OID when that OID is
        /// null or the settings are null; a null DigestAlgorithm still throws.
        /// </summary>
        public override string Location
        {
            get
            {
                if (settings != null)
                {
                    return settings.DigestAlgorithm.OID ?? LookupTable.GetDefaultDigestOid();
                }
                return LookupTable.GetDefaultDigestOid();
            }
        }
    }
}
