/*
 * Extends every signature in a content's document. It loads the signatures, builds a signed
 * document for each with the given parameters, and after every step reloads the signatures from
 * the latest result. The last built document replaces content.Data; when none was built, the
 * content returns unchanged.
 */
using System.Security.Cryptography;
using Signing2;
using DorsaRio;
using DorsaRio.Interfaces;
using Validation;

namespace Signing;

/// <summary>
/// Dokümandaki imzalara zaman damgası ekleyerek imzaları genişletir.
/// </summary>
internal partial class DocumentTimestamper : ISignatureApplier
{
    private SignatureSettings settings;

    private readonly RSA? rsa;

    public DocumentTimestamper(RSA? rsa = null)
    {
        this.rsa = rsa;
    }

    private RSA? GetRsa()
    {
        return rsa;
    }

    public IContent ExtendSignature(IContent content, SignatureParameters signatureParameters)
    {
        settings = new SignatureSettings { TimeStampSettings = signatureParameters.TimeStampSettings };

        var signer = new XadesSigner(settings);

        XadesDocument[] documents = signer.LoadSignatures(content.GetDocument().ToStream(), true);

        ICymeLorDocument? signedDocument = null;

        for (var i = 0; i < documents.Length; i++)
        {
            var document = documents[i];

            if (document != null)
            {
                signedDocument = signer.BuildSignedDocument(document, signatureParameters, null, true);
            }

            if (signedDocument != null)
            {
                // Reloading swaps in the updated document's signatures, so index i+1 next
                // addresses that document, and the loop bound follows its count.
                documents = signer.LoadSignatures(signedDocument.ToStream(), true);
            }
        }

        if (signedDocument != null)
        {
            content.Data = signedDocument.Content;
        }

        return content;
    }
}
