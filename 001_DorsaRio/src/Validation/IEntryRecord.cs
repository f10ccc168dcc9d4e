/*
 * Declares three small contracts. IEntryRecord, the key type of ISigningContext.Properties,
 * returns an X509Name and an AuthorityInfo and tests a certificate. ISettingsStore carries request
 * settings, headers and named stream entries, and IDocumentMetadata exposes nullable document
 * strings.
 */
using System.Collections.Generic;
using System.IO;
using Validation;

namespace Validation;

interface IEntryRecord
{
    X509Name GetContent();

    AuthorityInfo GetRecord();

    bool IsValidFor(CertificateRecord certificate);
}

interface ISettingsStore
{
    string? RequestMethod
    {
        get;
        set;
    }

    string? ContentType
    {
        get;
        set;
    }

    int TimeoutMs
    {
        get;
        set;
    }

    Dictionary<string, string>? Headers
    {
        get;
        set;
    }

    Stream? OpenEntry(string name);

    Stream? SaveEntry(string name, Stream content);
}

interface IDocumentMetadata
{
    string? Url { get; }

    string? Creator { get; }

    string? Reason { get; }

    string? Location { get; }
}
