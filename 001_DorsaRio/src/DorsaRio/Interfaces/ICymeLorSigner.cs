using DorsaRio.Enums;

namespace DorsaRio.Interfaces
{
    /// <summary>
    /// Defines methods for performing signature-related operations using different cryptographic signers.
    /// Implementations of this interface provide functionalities for:
    /// - Logging in and logging out from a cryptographic token
    /// - Retrieving available X509 certificates
    /// - Signing data with various cryptographic mechanisms
    /// - Adding parallel and serial signatures to existing signed content
    /// </summary>
    public interface ICymeLorSigner : IDisposable
    {
       
        /// <summary>
        /// Logs in the currently selected slot.
        /// </summary>
        void Login(string pin);
       
        /// <summary>
        /// Logs out the current user.
        /// </summary>
       
        void Logout();

        /// <summary>
        /// Retrieves a list of available X509 certificates.
        /// </summary>
        /// <param name="validCertificatesOnly">if set to <c>true</c> only the <see cref="X509Certificate"/> which is inside their valid date duration is retrieved.</param>
        /// <returns>List of <see cref="X509Certificate"/> that available in the token.</returns>
        List<X509Certificate> Certificates(bool validCertificatesOnly);


        /// <summary>
        /// Retrieves a list of available X509 certificates that can be used for signing.
        /// </summary>
        /// <param name="validCertificatesOnly">if set to <c>true</c> only the <see cref="X509Certificate"/> which is inside their valid date duration is retrieved.</param>
        /// <returns>List of signing <see cref="X509Certificate"/> that available in the token.</returns>
        List<X509Certificate> SigningCertificates(bool validCertificatesOnly);

        /// <summary>
        /// Signs the specified content by using the parameters.
        /// </summary>
        /// <param name="content">The content that to be Signed.</param>
        /// <param name="parameters">The parameters.</param>
        /// <returns><see cref="IContent"/>Signed content.</returns>
        /// <exception cref="CymeLorException">Eksik parametre değeri</exception>
        byte[] Sign(IContent content, SignatureParameters parameters);

        /// <summary>
        /// Adds additional signature to signed content. (Paralel signature).
        /// </summary>
        /// <param name="content">The content that to be added Signature.</param>
        /// <param name="parameters">The parameters.</param>
        /// <returns><see cref="IContent"/> with Additional Signature.</returns>
        /// <exception cref="CymeLorException">Yanliş parametre değeri.</exception>
        byte[] AddParalelSignature(IContent content, SignatureParameters parameters);


        /// <summary>
        /// Adds a serial signature to signed content(counter signature).
        /// </summary>
        /// <param name="content">The content that to be counter Signed.</param>
        /// <param name="parameters">The parameters.</param>
        /// <returns><see cref="IContent"/> with Counter Signature.</returns>
        /// <exception cref="CymeLorException">Yanliş parametre değeri.</exception>
        byte[] AddSerialSignature(IContent content, SignatureParameters parameters);


    }
}
