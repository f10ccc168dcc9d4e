/*
 * Declares four operations on IContent: first signing, extending, and adding parallel or serial
 * signatures. The three signing operations take a Pkcs11Interop session, key handle and mechanism,
 * and every parameter and result is nullable.
 */
using global::DorsaRio.Interfaces;
using Net.Pkcs11Interop.HighLevelAPI;
using global::DorsaRio;
using global::DorsaRio.Enums;
using Validation;
using global::DorsaRio.Helpers;

namespace Validation;

interface ISignatureApplier
{
    IContent? Sign(IContent? content, IObjectHandle? privateKey, ISession? session, IMechanism? mechanism, SignatureParameters? parameters);

    IContent? ExtendSignature(IContent? content, SignatureParameters? parameters);

    IContent? SignInParallel(IContent? content, IObjectHandle? privateKey, ISession? session, IMechanism? mechanism, SignatureParameters? parameters);

    IContent? SignInSerial(IContent? content, IObjectHandle? privateKey, ISession? session, IMechanism? mechanism, SignatureParameters? parameters);
}
