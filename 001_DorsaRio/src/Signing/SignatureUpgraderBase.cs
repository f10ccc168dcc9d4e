using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xades;
using App.TimeStamp.Settings;
using Signing2;
using DorsaRio;
using DorsaRio.Enums;
using DorsaRio.Interfaces;
using Validation;


namespace Signing;

/// <summary>
/// Belge imzalamak için kullanılan sınıfı barındırır.
/// </summary>
internal abstract partial class SignatureUpgraderBase : ISignatureBuilder
{   
    private const string TIMESTAMP_ERROR = "İmza zaman damgası için döndürülen TimeStampToken boş.";
    private const string CMS_PARSE_ERROR = "CMS verileri ayrıştırılamıyor";

        private ISignatureSettings signatureSettings;

        private IReportBuilder currentSignature;

        public abstract SignatureType SignatureKind { get; }

        public ISignatureSettings GetSignatureSettings()
        {
            return signatureSettings;
        }

        public void SetSignatureSettings(ISignatureSettings value)
        {
            signatureSettings = value;
        }

        protected IReportBuilder GetCurrentSignature()
        {
            return currentSignature;
        }

        private void SetCurrentSignature(IReportBuilder value)
        {
            currentSignature = value;
        }

        /// <summary>
        /// İmzalanacak dokümanı imzalarına göre imzalar yada zaman damgasını ekler.
        /// <param name="document">İmzalanacak veriyi barındıran doküman.</param>
        /// <param name="signatureType">İmzalanan dokümanın tipi.</param>
        /// </summary>
        /// <returns>Zaman damgası verilmiş imzası ile birlikte imzalanmış doküman.</returns>
        /// <exception cref="IOException">İstenen imza seviyesi doküman ile uygun değil ise.</exception>
        public virtual (ICymeLorDocument document, ICollection<ISignatureBuilder>? deleteSigners) BuildSignature(ICymeLorDocument? document, ICymeLorDocument originalData, SignatureParameters signatureParameters, SignatureType signatureType, IReportBuilder reportBuilder, bool isLastPhase = false)
        {
            if (document is not XadesDocument signedDocument)
                return (null, null);

            ArgumentNullException.ThrowIfNull(signedDocument);

            SetCurrentSignature(reportBuilder);

            var unSignedProperties = signedDocument.GetSignedXml().UnsignedProperties;
            try
            {

                (XadesDocument item1, ISignatureBuilder? item2) = ExtendSignature(signedDocument, unSignedProperties, signatureParameters, signatureType,originalData);


                return (item1,item2 is null ? [] : [item2]);

            }
            catch (CmsException)
            {
                throw new IOException("imzalanmak istenen imza seviyesi ile uygun değil lütfen imza seviyesini kontrol edin.");
            }
        }

        /// <summary>
        /// İmzalama işlemi için parametrelere göre gerekli alanları doldurur.
        /// </summary>
        /// <param name="signedDocument">Dokümanın kendisi.</param>
        /// <param name="unSignedProperties">Doküman içerisine atılacak yeni bir değer ise burada gelecek. Mevcut değer ise dolu gelecek.</param>
        /// <param name="signatureParameters">İmzalama işleminin detayları.</param>
        /// <param name="signatureType">İmza formatı.</param>
        /// <returns>Gerekli alanların dolduruldğu doküman ve y.</returns>
        protected abstract (XadesDocument unSignedProperties, ISignatureBuilder? signer) ExtendSignature(XadesDocument signedDocument, UnsignedProperties unSignedProperties, SignatureParameters signatureParameters, SignatureType signatureType,ICymeLorDocument originalData);
}
