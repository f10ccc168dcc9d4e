/*
 * Builds and records certificate chains for signatures and timestamps, keeping every record it
 * meets (certificate entries, CRL-backed status entries, OCSP-backed revocation checks, timestamp
 * responses) in one dictionary whose value is null while the record is pending. BuildChain and
 * BuildChainForStatus register a starting record and hand off to ProcessChain. ProcessChain
 * repeatedly takes a pending record, looks up its issuer, validates certificates against
 * revocation sources, and registers any CRL or OCSP response it used as a new pending record,
 * until none remain. Issuer links are stored on each VerificationResult through SetInnerResult;
 * GetIssuer, ResolveStep and the Collect methods walk those links. Lookup, validation and outcome
 * methods then read the collected state, so they return little until a chain has been built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using App.Localization;
using App.TimeStamp.Settings;
using Signing;
using CymeLor.Globals;
using DorsaRio;
using Validation;
using Enums = DorsaRio.Enums;

namespace SignatureValidation
{
    internal class ChainValidator : ISigningContext
    {
        private const string ExpiredText = "Süresi Dolmuş";
        private const string NotYetValidText = "Henüz Geçerli Değil";
        private const string NotValidInTslText = "TSL'de Geçerli Değil";
        private const string VerifyOfflineText = "Çevrimdışı Doğrula";
        private const string VerifyOnlineText = "Çavrimiçi Doğrula";

        /// <summary>
        /// Wraps a VerificationResult into the CertificateEntry record that goes into the graph;
        /// used for the starting certificate and for every newly found issuer.
        /// </summary>
        private readonly Func<VerificationResult, CertificateEntry> entryFactory;

        /// <summary>
        /// Builds a verifier from an OCSP resolver and a CRL source; called with the caller's
        /// optional sources, the configured sources, or sources built from responses collected
        /// here.
        /// </summary>
        private readonly Func<IResolver, IChainSource, IValidationProvider> certificateVerifierFactory;
        
        private readonly ILogWriter logWriter;
        
        /// <summary>
        /// Holds OCSP-backed records, filled only by RegisterEntry alongside the dictionary.
        /// </summary>
        private readonly IList<RevocationCheck> revocationChecks;
        
        private readonly CertificateRecord rootCertificate;
        
        /// <summary>
        /// Holds CRL-backed records, filled only by RegisterEntry alongside the dictionary.
        /// </summary>
        private readonly IList<StatusEntry> statusEntries;
        
        /// <summary>
        /// Holds certificate records that are not self-issued (IssuerDN differs from SubjectDN), so
        /// Certificates() never returns a root that issued itself.
        /// </summary>
        private readonly IList<CertificateEntry> certificateEntries;
        
        /// <summary>
        /// Every registered record maps to its resolved value; a null value marks the record as
        /// pending, and FindPendingEntry and CountResolvedEntries rely on that.
        /// </summary>
        private readonly IDictionary<IEntryRecord, ValueContext> entryValues;
        
        private DateTime validationTime;
        
        private IChainSource crlSource;
        
        private IResolver ocspSource;
        
        private AuthorityInfo authorityInfo;

        /// <summary>
        /// Names for which no acceptable issuer was found; ResolveIssuerCertificate returns null
        /// for these at once instead of searching again.
        /// </summary>
        private readonly IList<X509Name> failedCertificates;

        /// <summary>
        /// The sources are set through the public setters, so they can be replaced later; the root
        /// certificate is logged and kept only when non-null, otherwise RootCertificate stays null.
        /// </summary>
        public ChainValidator(CertificateRecord rootCertificate, DateTime validationTime, ILogWriter logWriter, IResolver ocspSource, IChainSource crlSource, AuthorityInfo authorityInfo, Func<IResolver, IChainSource, IValidationProvider> certificateVerifierFactory, Func<VerificationResult, CertificateEntry> entryFactory)
        {
            this.revocationChecks = new List<RevocationCheck>();
            this.statusEntries = new List<StatusEntry>();
            this.certificateEntries = new List<CertificateEntry>();
            this.entryValues = new Dictionary<IEntryRecord, ValueContext>();
            this.failedCertificates = new List<X509Name>();
            this.entryFactory = entryFactory;
            SetOcspSource(ocspSource);
            SetCrlSource(crlSource);
            SetAuthorityInfo(authorityInfo);
            this.logWriter = logWriter;
            if (rootCertificate != null)
            {
                this.logWriter?.Write(LookupTable.GetCachedString774() + rootCertificate.SubjectDN + LookupTable.CachedString573() + rootCertificate.SerialNumber.ToString(16));
                this.rootCertificate = rootCertificate;
            }
            SetValidationTime(validationTime);
            this.certificateVerifierFactory = certificateVerifierFactory;
        }
        
        /// <summary>
        /// Projects a new list on each call, so adding to the result does not change the collected
        /// checks.
        /// </summary>
        public IList<BasicOcspResp> Entries()
        {
            return this.Conditions().Select(check => check.GetResponse()).ToList();
        }
        
        public IList<RevocationCheck> Conditions()
        {
            return this.revocationChecks;
        }
        
        public CertificateRecord RootCertificate => this.rootCertificate;

        /// <summary>
        /// Projects a new list of CRLs on each call from the collected status entries.
        /// </summary>
        public IList<X509Crl> Steps()
        {
            return this.Attributes().Select(step => step.GetRevocationSource()).ToList();
        }
        
        public IList<StatusEntry> Attributes()
        {
            return this.statusEntries;
        }
        
        /// <summary>
        /// Returns a new list of the signers of collected certificate entries; unlike Documents,
        /// changes to it are not kept.
        /// </summary>
        public IList<VerificationResult> Certificates()
        {
            return this.Documents().Select(entry => entry.GetSigner()).ToList();
        }
        
        public IList<CertificateEntry> Documents()
        {
            return this.certificateEntries;
        }
        
        public IDictionary<IEntryRecord, ValueContext> Properties()
        {
            return this.entryValues;
        }
        
        public DateTime SigningTime()
        {
            return this.validationTime;
        }
        
        public void SetValidationTime(DateTime time)
        {
            this.validationTime = time;
        }
        
        public IChainSource GetCrlSource()
        {
            return this.crlSource;
        }
        
        public void SetCrlSource(IChainSource source)
        {
            this.crlSource = source;
        }
        
        public IResolver Configuration()
        {
            return this.ocspSource;
        }
        
        public void SetOcspSource(IResolver source)
        {
            this.ocspSource = source;
        }
        
        public AuthorityInfo Profile()
        {
            return this.authorityInfo;
        }
        
        public void SetAuthorityInfo(AuthorityInfo info)
        {
            this.authorityInfo = info;
        }

        public IList<X509Name> Parts()
        {
            return failedCertificates;
        }

        /// <summary>
        /// Reuses the VerificationResult already known to the authority sources when an equivalent
        /// certificate exists under the same subject name, so issuer links land on that shared
        /// object; otherwise a new result is made with the certificate as its first message. If an
        /// equal entry is already registered, registration does nothing and ProcessChain just
        /// continues with whatever is pending.
        /// </summary>
        public void BuildChain(CertificateRecord certificate, DateTime validationTime, AuthorityInfo authorityInfo, IChainSource optionalCrlSource, IResolver optionalOcspSource, IList<VerificationResult> usedCertificates, ValidationParameters parameters)
        {
            CymeLorArgumentNullException.ThrowIfNullOrEmpty(certificate, LookupTable.GetCachedString775(), LookupTable.GetCachedString776());
            VerificationResult known = this.Profile().GetCertificates(certificate.SubjectDN).FirstOrDefault(candidate => ReferenceExtensions.IsEquivalent(certificate, candidate.GetCertificateData()));
            RegisterEntry(entryFactory(known ?? new VerificationResult(certificate) { Messages = new List<object>(1) { certificate } }));
            ProcessChain(certificate, validationTime, authorityInfo, optionalCrlSource, optionalOcspSource, usedCertificates, parameters);
        }

        /// <summary>
        /// The timestamp itself is the starting record, validated at its token's generation time,
        /// with its own record searched before the supplied authority.
        /// </summary>
        public void BuildChainForStatus(TimestampResponse timestamp, AuthorityInfo authorityInfo, IChainSource optionalCrlSource, IResolver optionalOcpsSource, IList<VerificationResult> usedCertificates, ValidationParameters parameters)
        {
            CymeLorArgumentNullException.ThrowIfNullOrEmpty(timestamp, LookupTable.GetCachedString777(), LookupTable.GetCachedString778());
            RegisterEntry(timestamp);
            ProcessChain(timestamp, timestamp.GetTokenInfo().GenTime, new CertificateSourceSet(new AuthorityInfo[] { timestamp.GetRecord(), authorityInfo }), optionalCrlSource, optionalOcpsSource, usedCertificates, parameters);
        }

        /// <summary>
        /// Matches CRLs only by issuer name, and only for a certificate whose issuer link is
        /// already set; otherwise the result is empty.
        /// </summary>
        public IList<X509Crl> FindStatusCertificates(VerificationResult certificate)
        {
            CymeLorArgumentNullException.ThrowIfNullOrEmpty(certificate, LookupTable.GetCachedString779(), LookupTable.GetCachedString752());
            List<X509Crl> result = new List<X509Crl>();
            result.AddRange(this.Steps().Where(crl => IsCrlForCertificate(crl, certificate)));
            return result;
        }
        
        /// <summary>
        /// Unlike FindStatusCertificates, picks only the CRLs that were actually stored as the
        /// resolved value of this certificate's own entry during ProcessChain.
        /// </summary>
        public IList<StatusEntry> FindAttributes(VerificationResult certificate)
        {
            CymeLorArgumentNullException.ThrowIfNullOrEmpty(certificate, LookupTable.GetCachedString780(), LookupTable.GetCachedString752());
            var crls = this.Properties().Where(entry => entry.Key is CertificateEntry certificateEntry && certificateEntry.GetSigner().Equals(certificate) && entry.Value?.Value is X509Crl)
                .Select(entry => entry.Value.Value as X509Crl).ToList();
            return this.Attributes().Where(step => crls.Contains(step.GetRevocationSource())).ToList();
        }
        
        /// <summary>
        /// A response matches when any of its single responses carries the CertID of this
        /// certificate under its linked issuer; see IsOcspResponseForCertificate.
        /// </summary>
        public IList<BasicOcspResp> FindEntries(VerificationResult certificate)
        {
            CymeLorArgumentNullException.ThrowIfNullOrEmpty(certificate, LookupTable.GetCachedString781(), LookupTable.GetCachedString752());
            List<BasicOcspResp> result = new List<BasicOcspResp>();
            result.AddRange(this.Entries().Where(response => IsOcspResponseForCertificate(response, certificate)));
            return result;
        }
        
        /// <summary>
        /// Same CertID match as FindEntries, but returns the records that wrap the matching
        /// responses.
        /// </summary>
        public IList<RevocationCheck> FindConditions(VerificationResult certificate)
        {
            CymeLorArgumentNullException.ThrowIfNullOrEmpty(certificate, LookupTable.GetCachedString782(), LookupTable.GetCachedString752());
            List<RevocationCheck> result = new List<RevocationCheck>();
            result.AddRange(this.Conditions().Where(check => IsOcspResponseForCertificate(check.GetResponse(), certificate)));
            return result;
        }
        
        public ValidationResult ValidateCertificate(VerificationResult certificate, ValidationParameters parameters)
        {
            CymeLorArgumentNullException.ThrowIfNullOrEmpty(certificate, LookupTable.GetCachedString783(), LookupTable.GetCachedString752());
            // A certificate with Partial status and certificate data is reported as VALID from the
            // trusted list, with no revocation lookup.
            if (certificate.GetStatus() == ResultCode.Partial && certificate.GetCertificateData() is { } data && ReferenceExtensions.IsEquivalent(data, certificate.GetCertificateData()))
            {
                return new ValidationResult
                {
                    Validity = Enums.CertificateValidity.VALID,
                    StatusSourceType = Enums.ValidatorSourceType.TRUSTED_LIST,
                    Certificate = new X509Certificate(certificate.GetCertificateData())
                };
            }

            // The issuer comes from the link set in ProcessChain; without a built chain there is
            // none and the method returns null.
            VerificationResult issuer = GetIssuer(certificate);
            if (issuer == null)
            {
                return null;
            }

            // Revocation data is limited to the OCSP responses and CRLs already collected here,
            // and validation uses SigningTime rather than the current time.
            IResolver responderSource = new OcspListSource(this.Entries());
            IChainSource crlProvider = new CrlListSource(this.Steps());
            return this.certificateVerifierFactory(responderSource, crlProvider).Validate(certificate.GetCertificateData(), issuer.GetCertificateData(), this.SigningTime(), parameters);
        }
        
        /// <summary>
        /// Walks issuer links upward, starting with the certificate's issuer, so the certificate
        /// itself is never tested; returns the first ancestor with Partial status and certificate
        /// data, or null after the top of the chain is reached.
        /// </summary>
        public VerificationResult ResolveStep(VerificationResult certificate)
        {
            VerificationResult step = certificate;
            while ((step = GetIssuer(step)) != null)
            {
                if (step.GetStatus() == ResultCode.Partial && step.GetCertificateData() != null && ReferenceExtensions.IsEquivalent(step.GetCertificateData(), step.GetCertificateData()))
                {
                    logWriter?.Write(LookupTable.GetCachedString784() + (step is { } ? step.ToString() : null));
                    return step;
                }
            }
            logWriter?.WriteWarning(LookupTable.GetCachedString785() + (step is { } ? step.ToString() : null));
            return null;
        }

        public CertificateValidationRecord Summary()
        {
            // Prefers the collected result equal to a wrapper of the root, because only that
            // object carries issuer links; a fresh wrapper has none, so ResolveStep then returns
            // null and so does Summary.
            var root = new VerificationResult(this.RootCertificate);
            return ResolveStep(this.Certificates().FirstOrDefault(root.Equals) ?? root)?.GetDetails();
        }

        public IList<string> Warnings()
        {
            var details = Summary();
            logWriter?.Write(LookupTable.GetCachedString786() + (details is { } ? details.ToString() : null));
            // Returns null whenever Summary found no trusted ancestor.
            return details?.FindMatchingKeys(new VerificationResult(this.RootCertificate));
        }

        /// <summary>
        /// Judges the chain that starts at the certificate recorded as the resolved value of this
        /// response's record, which is the issuer ProcessChain found for it.
        /// </summary>
        public SignatureValidationOutcome BuildChainForCertificate(BasicOcspResp response)
        {
            return this.BuildOutcome(this.CollectChainFromResponse(response));
        }
        
        /// <summary>
        /// Same as BuildChainForCertificate, starting from the certificate resolved for the entry's
        /// CRL.
        /// </summary>
        public SignatureValidationOutcome BuildChainForStatusEntry(StatusEntry entry)
        {
            return this.BuildOutcome(this.CollectChainFromCrl(entry.GetRevocationSource()));
        }

        /// <summary>
        /// Collects a certificate, the certificate behind the CRL or OCSP response its entry
        /// resolved to, and its issuer chain, recursively. The check for an item already in the
        /// list stops cycles; Union removes duplicates. For example a leaf resolved to a CRL signed
        /// by its CA yields the leaf, then the CA and the CA's own issuers.
        /// </summary>
        public List<VerificationResult> CollectCertificateChain(VerificationResult certificateAndContext, List<VerificationResult> certSet = null)
        {
            var certificate = certificateAndContext;
            var chain = certSet ?? new List<VerificationResult>();
            if (certificate == null || chain.Exists(item => item.Equals(certificate)))
            {
                return chain;
            }

            chain.Add(certificate);
            object value = this.GetResolvedValue(certificate);
            chain = value is BasicOcspResp response ? chain.Union(this.CollectChainFromResponse(response, chain)).ToList() : (value is X509Crl crl ? chain.Union(this.CollectChainFromCrl(crl, chain)).ToList() : chain);
            chain = chain.Union(this.CollectCertificateChain(certificate.GetInnerResult(), chain)).ToList();
            return chain;
        }
        
        /// <summary>
        /// Returns the first pending record in the dictionary's enumeration order, or null when
        /// every record is resolved.
        /// </summary>
        private IEntryRecord FindPendingEntry()
        {
            foreach (KeyValuePair<IEntryRecord, ValueContext> entry in this.Properties())
            {
                if (entry.Value == null)
                {
                    this.logWriter?.Write(LookupTable.GetCachedString787() + entry.Key?.ToString());
                    return entry.Key;
                }
            }

            return null;
        }

        /// <summary>
        /// Looks up issuers by the name the record reports, in the authority profile and then the
        /// given authority.
        /// </summary>
        private VerificationResult ResolveIssuerCertificate(IEntryRecord entry, AuthorityInfo authority, DateTime time)
        {
            X509Name content = entry.GetContent();
            // A null name, or one that already failed, is not searched again.
            if (content == null || this.Parts().Contains(content))
            {
                return null;
            }

            var sources = new CertificateSourceSet(new AuthorityInfo[] { this.Profile(), authority });
            IEnumerable<VerificationResult> candidates = content is { } ? sources.GetCertificates(content) : null;
            if (candidates != null)
            {
                foreach (VerificationResult candidate in candidates)
                {
                    logWriter?.Write(LookupTable.GetCachedString788() + candidate);
                    try
                    {
                        // Candidates outside their validity period at the given time throw one of
                        // the two exceptions below and are skipped.
                        candidate.GetCertificateData()?.CheckValidity(time);
                    }
                    catch (CertificateExpiredException)
                    {
                        this.logWriter?.Write(LookupTable.GetCachedString789());
                        continue;
                    }
                    catch (CertificateNotYetValidException)
                    {
                        this.logWriter?.Write(LookupTable.GetCachedString790());
                        continue;
                    }

                    // Partial-status candidates are also skipped when the time falls outside the
                    // ValidFrom/ValidTo of their details.
                    if (candidate != null && candidate.GetStatus() == ResultCode.Partial)
                    {
                        if (candidate.GetCertificateData() is { } data && candidate.GetDetails() is { } details && ReferenceExtensions.IsEquivalent(data, data) && (time.CompareTo(details.ValidFrom) < 0 || time.CompareTo(details.ValidTo) > 0))
                        {
                            logWriter?.Write(LookupTable.GetCachedString791());
                            continue;
                        }
                    }

                    // The first remaining candidate that the record accepts as its issuer wins;
                    // order follows the source set.
                    if (entry != null && candidate.GetCertificateData() != null && entry.IsValidFor(candidate.GetCertificateData()))
                    {
                        this.logWriter?.Write(LookupTable.GetCachedString792() + candidate);
                        return candidate;
                    }
                }
            }

            // Reaching here means no candidate qualified; the name is remembered so later records
            // with the same name return null without a search.
            this.logWriter?.WriteWarning(LookupTable.GetCachedString793() + (entry is { } ? entry.ToString() : null));
            this.Parts().Add(content);
            return null;
        }

        /// <summary>
        /// Adds a record as pending and files it in the list for its kind; a record already in the
        /// dictionary, by its equality, is ignored.
        /// </summary>
        private void RegisterEntry(IEntryRecord entry)
        {
            if (this.Properties().ContainsKey(entry))
            {
                this.logWriter?.Write(LookupTable.GetCachedString794() + (entry is { } ? entry.ToString() : null));
                return;
            }

            this.logWriter?.Write(LookupTable.GetCachedString795() + (entry is { } ? entry.ToString() : null) + LookupTable.GetCachedString796() + entry.GetHashCode());
            // The null value marks the record pending so the next ProcessChain pass picks it up.
            this.Properties()[entry] = null;
            switch (entry)
            {
                case StatusEntry statusEntry:
                    this.Attributes().Add(statusEntry);
                    break;
                case RevocationCheck check:
                    this.Conditions().Add(check);
                    break;
                // Timestamp responses match no case and are kept only in the dictionary.
                case CertificateEntry certificateEntry:
                {
                    var found = false;
                    VerificationResult certificate = certificateEntry.GetSigner();
                    // A certificate whose data equals an already listed certificate is not listed
                    // twice, though its entry stays pending in the dictionary.
                    foreach (VerificationResult known in this.Certificates())
                    {
                        if (known.GetCertificateData() != null && certificate.GetCertificateData() != null && known.GetCertificateData().Equals(certificate.GetCertificateData()))
                        {
                            found = true;
                            break;
                        }
                    }

                    if (found)
                    {
                        break;
                    }

                    // Self-issued certificates are kept out of Documents, so Certificates() and
                    // the issuer source in ProcessChain exclude them.
                    if (!certificateEntry.GetSigner().GetCertificateData().IssuerDN.Equals(certificateEntry.GetSigner().GetCertificateData().SubjectDN))
                    {
                        this.Documents().Add(certificateEntry);
                    }

                    break;
                }
            }
        }

        /// <summary>
        /// Only registered records can be resolved, and the value must be non-null, so a resolved
        /// record never goes back to pending through here.
        /// </summary>
        private void SetEntryValue(IEntryRecord entry, ValueContext value)
        {
            if (!Properties().ContainsKey(entry))
            {
                throw new ArgumentException(entry + LookupTable.GetCachedString797());
            }
            CymeLorArgumentNullException.ThrowIfNullOrEmpty(value, LookupTable.GetCachedString798(), LookupTable.cM());
            this.Properties()[entry] = value;
        }

        /// <summary>
        /// Resolves one pending record per pass and recurses; source is the starting object and is
        /// passed into issuers' messages and revocation records.
        /// </summary>
        private void ProcessChain(object source, DateTime time, AuthorityInfo authority, IChainSource optionalCrlSource, IResolver optionalOcpsSource,
            IList<VerificationResult> usedCerts, ValidationParameters parameters)
        {
            // Counts taken before the pass are compared at the end to decide whether to recurse.
            int count = Properties().Count;
            int resolvedCount = CountResolvedEntries();
            IEntryRecord node = FindPendingEntry();
            if (node == null)
            {
                return;
            }

            Logger.Trace(LookupTable.GetCachedString799() + source.GetType() + LookupTable.GetCachedString800() + node.GetType() + LookupTable.GetCachedString801() + node);
            // Issuer candidates come first from certificates already collected, then from the
            // caller's authority, then from the record's own embedded record.
            AuthorityInfo sources = new CertificateSourceSet(new AuthorityInfo[] { new CertificateListSource(Certificates().Select(certificate => certificate.GetCertificateData()).ToList()), authority, node.GetRecord() });
            VerificationResult issuer = ResolveIssuerCertificate(node, sources, time);
            ValueContext value;
            if (issuer != null)
            {
                Logger.Trace(LookupTable.GetCachedString802() + issuer);
                IList<VerificationResult> list = this.Certificates();
                VerificationResult existing = list.FirstOrDefault(known => known.GetCertificateData().Equals(issuer.GetCertificateData()));
                Logger.Trace(LookupTable.GetCachedString803());
                // A new issuer is recorded as used, tagged with the source and registered as a
                // pending certificate entry of its own.
                if (existing == null)
                {
                    usedCerts?.Add(issuer);
                    issuer.Messages.Add(source);
                    CertificateEntry issuerEntry = this.entryFactory(issuer);
                    this.RegisterEntry(issuerEntry);
                    if (issuer.GetCertificateData() != null)
                    {
                        // A self-signed issuer is resolved at once so it is not processed as
                        // pending; its value is Partial when its status is Partial, else an empty
                        // ValueContext, which still counts as resolved.
                        if (issuer.GetCertificateData().SubjectDN.Equals(issuer.GetCertificateData().IssuerDN) && ReferenceExtensions.IsEquivalent(issuer.GetCertificateData(), issuer.GetCertificateData()))
                        {
                            ValueContext trusted = new ValueContext();
                            if (issuer.GetStatus() == ResultCode.Partial)
                            {
                                trusted.Value = ResultCode.Partial;
                            }

                            this.SetEntryValue(issuerEntry, trusted);
                        }
                    }
                }
                else
                {
                    // The already collected instance replaces the new lookup result so all links
                    // point to one object; its whole chain is added to usedCerts without
                    // duplicates by certificate data.
                    issuer = existing;
                    if (usedCerts is { } && !usedCerts.Any(used => object.Equals(used.GetCertificateData(), issuer.GetCertificateData())))
                    {
                        usedCerts.Add(issuer);
                        IEnumerable<VerificationResult> values = this.CollectCertificateChain(issuer);
                        foreach (VerificationResult chained in values.Where(chained => !usedCerts.Any(used => object.Equals(used.GetCertificateData(), chained.GetCertificateData()))))
                        {
                            usedCerts.Add(chained);
                        }
                    }

                    // When the source is a certificate and this issuer has no certificate message
                    // yet, the source is added to the issuer, every certificate in its chain, and
                    // the CRL and OCSP records tied to them.
                    if (source is CertificateRecord)
                    {
                        if (!issuer.Messages.Any(message => message is CertificateRecord))
                        {
                            Logger.Trace(LookupTable.GetCachedString804());
                            issuer.Messages.Add(source);
                            IEnumerable<VerificationResult> chain = this.CollectCertificateChain(issuer);
                            foreach (VerificationResult chained in chain)
                            {
                                Logger.Trace(LookupTable.GetCachedString805() + chained);
                                chained.Messages.Add(source);
                                foreach (StatusEntry step in this.FindAttributes(chained))
                                {
                                    Logger.Trace(LookupTable.GetCachedString806() + step);
                                    step.GetItems().Add(source);
                                }

                                foreach (RevocationCheck check in this.FindConditions(chained))
                                {
                                    Logger.Trace(LookupTable.GetCachedString807() + check);
                                    check.Items.Add(source);
                                }
                            }
                        }
                    }
                }
            }

            if (node is CertificateEntry certificateEntry)
            {
                var subject = certificateEntry.GetSigner();
                if (usedCerts is { } && !usedCerts.Any(used => object.Equals(used.GetCertificateData(), subject.GetCertificateData())))
                {
                    usedCerts.Add(subject);
                }

                // The issuer link is set even when no issuer was found, in which case it is
                // cleared to null.
                subject.SetInnerResult(issuer);
                ValidationResult result = this.ValidateWithSources(subject, issuer, time, optionalCrlSource, optionalOcpsSource, parameters);
                subject.SetReason(result);
                // The certificate entry resolves to a non-null ValueContext even when validation
                // returns null, so it still counts as resolved.
                value = new ValueContext(node);
                if (result != null)
                {
                    value.Value = result.StatusSource;
                    // The CRL or OCSP response that decided the status becomes a new pending
                    // record, and a later pass resolves it to the certificate that issued it.
                    if (result.StatusSource is X509Crl crl)
                    {
                        this.RegisterEntry(new StatusEntry(crl, source));
                    }
                    else if (result.StatusSource is BasicOcspResp response)
                    {
                        this.RegisterEntry(new RevocationCheck(response, source));
                    }
                }
                else
                {
                    logWriter?.WriteWarning(node + LookupTable.GetCachedString808());
                }
            }
            else if (node is StatusEntry || node is RevocationCheck || node is TimestampResponse)
            {
                ValueContext resolved = new ValueContext(node);
                resolved.Value = issuer;
                value = resolved;
            }
            else
            {
                // Any other record type stops processing with an exception.
                throw new Exception(LookupTable.GetCachedString809() + node.GetType().Name);
            }

            this.SetEntryValue(node, value);
            logWriter?.Write(ToString());
            int newCount = this.Properties().Count;
            int newResolvedCount = CountResolvedEntries();
            // The chosen record was pending and now has a non-null value, so the resolved count
            // always rises and recursion goes on; it ends through the null check at the top once
            // nothing is pending, with depth growing with the number of records.
            if (newCount != count || newResolvedCount != resolvedCount)
            {
                this.ProcessChain(source, time, authority, optionalCrlSource, optionalOcpsSource, usedCerts, parameters);
            }
        }

        /// <summary>
        /// Counts dictionary entries with a non-null value, the same rule FindPendingEntry uses for
        /// pending ones.
        /// </summary>
        private int CountResolvedEntries()
        {
            int num = 0;
            foreach (var entry in Properties())
            {
                if (entry.Value != null)
                {
                    num++;
                }
            }

            return num;
        }

        /// <summary>
        /// Reports the total and resolved counts, then each resolved value, or the key itself for a
        /// pending record.
        /// </summary>
        public override string ToString()
        {
            int num = 0;
            StringBuilder stringBuilder = new StringBuilder();
            foreach (var dic in Properties())
            {
                if (dic.Value != null)
                {
                    stringBuilder.Append(dic.Value);
                    num++;
                }
                else
                {
                    stringBuilder.Append(dic.Key);
                }

                stringBuilder.Append(' ');
            }

            return LookupTable.GetCachedString810() + Properties().Count + LookupTable.GetCachedString811() + num + LookupTable.GetCachedString812() + stringBuilder;
        }
        
        /// <summary>
        /// The caller's optional sources are tried first when either is given; the configured OCSP
        /// and CRL sources are used if they are absent or give no result. A null issuer passes null
        /// issuer data to the verifier.
        /// </summary>
        private ValidationResult ValidateWithSources(VerificationResult cert, VerificationResult issuer, DateTime time, IChainSource optionalCrlSource, IResolver optionalOcspSource, ValidationParameters parameters)
        {
            if (optionalCrlSource != null || optionalOcspSource != null)
            {
                this.logWriter?.Write(LookupTable.GetCachedString813());
                ValidationResult result = this.certificateVerifierFactory(optionalOcspSource, optionalCrlSource).Validate(cert.GetCertificateData(), issuer?.GetCertificateData(), time, parameters);
                if (result != null)
                {
                    return result;
                }
            }
            
            this.logWriter?.Write(LookupTable.GetCachedString814());
            return this.certificateVerifierFactory(this.Configuration(), this.GetCrlSource()).Validate(cert.GetCertificateData(), issuer?.GetCertificateData(), time, parameters);
        }

        /// <summary>
        /// The issuer is only the link set by ProcessChain, not a lookup by name.
        /// </summary>
        private static VerificationResult GetIssuer(VerificationResult certificate)
        {
            return certificate.GetInnerResult();
        }

        /// <summary>
        /// Compares the CRL's issuer name with the certificate's issuer name; without an issuer
        /// link the result is false.
        /// </summary>
        private static bool IsCrlForCertificate(X509Crl crl, VerificationResult certificate)
        {
            if (GetIssuer(certificate) != null)
            {
                return object.Equals(crl.IssuerDN, certificate.GetCertificateData()?.IssuerDN);
            }

            return false;
        }

        /// <summary>
        /// Needs both the certificate data and a linked issuer with data, since the CertID is built
        /// from the issuer and the certificate's serial number.
        /// </summary>
        private static bool IsOcspResponseForCertificate(BasicOcspResp response, VerificationResult certificate)
        {
            if (certificate.GetCertificateData() == null)
            {
                return false;
            }

            VerificationResult issuer = GetIssuer(certificate);
            if (issuer == null || issuer.GetCertificateData() == null)
            {
                return false;
            }

            return response.Responses.Any((SingleResp extension) =>
            {
                CertificateID id = extension.GetCertID();
                // The expected CertID uses the hash algorithm of each response entry, so the
                // comparison holds whatever hash the responder chose.
                CertificateID expected = new CertificateID(new AlgorithmIdentifier(new DerObjectIdentifier(id.HashAlgOid), DerNull.Instance), issuer.GetCertificateData(), certificate.GetCertificateData().SerialNumber);
                return CmsExtensions.IsSameCertificateId(id, expected);
            });
        }

        /// <summary>
        /// Severity wins in order: any REVOKED makes the outcome invalid, otherwise any UNKNOWN
        /// makes it undetermined; an empty chain comes out VALID.
        /// </summary>
        private SignatureValidationOutcome BuildOutcome(IEnumerable<VerificationResult> chain)
        {
            SignatureValidationOutcome outcome = new SignatureValidationOutcome();
            var validities = chain.Select(GetValidity).ToArray();
            if (validities.Any(validity => validity == Enums.CertificateValidity.REVOKED))
            {
                outcome.SetStatus(Enums.ResultStatus.INVALID, Enums.ValidationStatement.CertificateRevoked);
            }
            else if (validities.Any(validity => validity == Enums.CertificateValidity.UNKNOWN))
            {
                outcome.SetStatus(Enums.ResultStatus.UNDETERMINED, Enums.ValidationStatement.Unknown);
            }
            else
            {
                outcome.SetStatus(Enums.ResultStatus.VALID, Enums.ValidationStatement.CertificateIsValid);
            }

            return outcome;
        }
        
        private List<VerificationResult> CollectChainFromResponse(BasicOcspResp response, List<VerificationResult> certSet = null)
        {
            var chain = certSet ?? new List<VerificationResult>();
            if (response == null)
            {
                return chain;
            }

            // Finds the record wrapping this response and takes its resolved certificate; an
            // unregistered or unresolved response leaves the chain unchanged.
            VerificationResult certificate = this.Properties().FirstOrDefault(entry => (entry.Key as RevocationCheck)?.GetResponse().Equals(response) ?? false).Value?.Value as VerificationResult;
            if (certificate != null)
            {
                chain = chain.Union(this.CollectCertificateChain(certificate, chain)).ToList();
            }

            return chain;
        }
        
        private List<VerificationResult> CollectChainFromCrl(X509Crl crl, List<VerificationResult> certSet = null)
        {
            var chain = certSet ?? new List<VerificationResult>();
            if (crl == null)
            {
                return chain;
            }

            // Same lookup as for responses, using the record that wraps this CRL.
            VerificationResult certificate = this.Properties().FirstOrDefault(entry => (entry.Key as StatusEntry)?.GetRevocationSource().Equals(crl) ?? false).Value?.Value as VerificationResult;
            if (certificate != null)
            {
                chain = chain.Union(this.CollectCertificateChain(certificate, chain)).ToList();
            }

            return chain;
        }
        
        /// <summary>
        /// Returns what the certificate's entry resolved to, such as a CRL, an OCSP response or a
        /// Partial result code, or null if it has no entry or is pending.
        /// </summary>
        private object GetResolvedValue(VerificationResult certificate)
        {
            return this.Properties().FirstOrDefault(entry => (entry.Key as CertificateEntry)?.GetSigner().Equals(certificate) ?? false).Value?.Value;
        }

        private Enums.CertificateValidity GetValidity(VerificationResult certificate)
        {
            // A stored validation reason decides the validity ahead of anything else.
            if (certificate.GetReason() != null)
            {
                return certificate.GetReason().Validity;
            }

            object value = this.GetResolvedValue(certificate);
            bool trusted = certificate.GetStatus() == ResultCode.Partial && ReferenceExtensions.IsEquivalent(certificate.GetCertificateData(), certificate.GetCertificateData());
            // With no reason, a certificate is UNKNOWN only when its entry has no resolved value
            // and it does not have Partial status; any other case counts as VALID.
            if (value == null && !trusted)
            {
                return Enums.CertificateValidity.UNKNOWN;
            }

            return Enums.CertificateValidity.VALID;
        }
    }
}
