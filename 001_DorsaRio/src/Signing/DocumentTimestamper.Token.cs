/*
 * Drives three XAdES signing flows against a PKCS#11 token. Each flow builds a fresh XadesSigner,
 * gets the bytes to sign from it, has the session sign them with the given key and mechanism, and
 * writes the finished document back into content.Data. The flows differ in the signature they work
 * on: a new one, the re-signed first one, or a counter signature over the last one.
 */
using DorsaRio;
using DorsaRio.Interfaces;
using Net.Pkcs11Interop.HighLevelAPI;
using Signing2;
using Validation;

namespace Signing;

/// <summary>
/// XAdES imzası: XadesSigner imzalanacak SignedInfo verisini hazırlar, kart imzalar, imza değeri belgeye eklenir.
/// </summary>
internal partial class DocumentTimestamper
{
    public IContent Sign(IContent content, IObjectHandle privateKey, ISession session, IMechanism mechanism, SignatureParameters parameters)
    {
        XadesSigner signer = CreateSigner(parameters);
        ICymeLorDocument document = content.GetDocument();
        byte[] toBeSigned = signer.Sign(document, parameters, GetRsa());
        content.Data = signer.ApplySignatureValue(document, parameters, session.Sign(mechanism, privateKey, toBeSigned)).Content;
        return content;
    }

    public IContent SignInParallel(IContent content, IObjectHandle privateKey, ISession session, IMechanism mechanism, SignatureParameters parameters)
    {
        XadesSigner signer = CreateSigner(parameters);
        ICymeLorDocument document = content.GetDocument();
        XadesDocument[] signatures = signer.LoadSignatures(document.ToStream());
        // Works on the first loaded signature; if the document holds no signature, the index
        // throws.
        byte[] toBeSigned = signer.ResignDocument(signatures[0], parameters, GetRsa());
        content.Data = signer.FinishSignature(document, parameters, session.Sign(mechanism, privateKey, toBeSigned)).Content;
        return content;
    }

    public IContent SignInSerial(IContent content, IObjectHandle privateKey, ISession session, IMechanism mechanism, SignatureParameters parameters)
    {
        XadesSigner signer = CreateSigner(parameters);
        ICymeLorDocument document = content.GetDocument();
        // Only the serial flow passes true here. The last element of the returned array is the
        // signature that gets counter-signed.
        XadesDocument[] signatures = signer.LoadSignatures(document.ToStream(), true);
        byte[] toBeSigned = signer.Sign(signatures[signatures.Length - 1], parameters, GetRsa());
        content.Data = signer.AddCounterSignature(document, parameters, session.Sign(mechanism, privateKey, toBeSigned)).Content;
        return content;
    }

    private XadesSigner CreateSigner(SignatureParameters parameters)
    {
        // Replaces the shared settings field on every call, so the field always holds the
        // timestamp settings of the most recent signing.
        settings = new SignatureSettings { TimeStampSettings = parameters.TimeStampSettings };
        return new XadesSigner(settings);
    }
}
