/*
 * Keeps a paraph summary structure (CT_ParafOzeti) and maintains its array of CT_Reference
 * entries, one per file URI, each holding a digest under the chosen algorithm plus a second
 * SHA-512 digest. The public abstract ParaphSummary declares adding, reading and validation, while
 * ParaphSummaryImpl keeps the structure in one field reached through GetParaphSummary and
 * SetParaphSummary, so every method works on the same object. Ekle rebuilds the Reference array on
 * each call, swapping out an entry whose URI matches case-insensitively, and Validate passes the
 * structure to EypTools.KontrolEt.
 */
using System;
using System.Linq;
using Implementation;
using StringResources;
using ZalnoVan;
using ZalnoVan.eyp;

namespace ZalnoVan
{
    /// <summary>
    /// Paraf özetine ait işlemlerin gerçekleştirildiği soyut sınıftır.
    /// </summary>
    public abstract class ParaphSummary : IDisposable
    {
        #region Constructors ...


        /// <summary>
        ///  Paraf özetine ait işlemlerin gerçekleştirildiği soyut sınıfa ait base Constructor'dır.
        /// </summary>
        protected ParaphSummary()
        {
        }

        #endregion

        #region Properties...

        /// <summary>
        /// Internal accessors let code in this assembly reach the raw structure without exposing it
        /// on the public surface.
        /// </summary>
        internal abstract CT_ParafOzeti GetParaphSummary();

        internal abstract void SetParaphSummary(CT_ParafOzeti value);
        #endregion



        #region Methods...

        /// <summary>
        /// Paraf özeti bilgisi ekler.
        /// </summary>
        /// <param name="ozetModu">Paraf özeti modu.</param>
        /// <param name="ozetDegeri">Özet Değeri</param>
        /// <param name="ozetDegeriSha512">SHA512 Özet Değeri</param>
        /// <param name="uri">Paraf özetinin ait olduğu dosyanın adresi</param>
        /// <param name="hariciBilesenMi">Harici bileşen mi</param>
        /// <exception cref="ArgumentException">Özet Modu Unknown olamaz</exception>
        public abstract void Ekle(SummaryMode ozetModu, byte[] ozetDegeri, byte[] ozetDegeriSha512, Uri uri, bool hariciBilesenMi = false);

        /// <summary>
        /// Tüm özetleri döndürür.
        /// </summary>
        /// <returns>Özetleri içeren nesne</returns>
        public abstract CT_Reference[] OzetleriAl();

        internal abstract void Validate();

        public void Dispose()
        {
            Dispose(true);
            // No finalizer is declared here, so this only matters for a subclass that adds one.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Override point for subclasses; the base class itself releases nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
        }
        #endregion
    }
}

namespace Implementation
{
    /// <summary>
    /// Paraf özetine ait bilgileri işlemlerinin yapıldığı sınıftır.
    /// </summary>
    class ParaphSummaryImpl : ZalnoVan.ParaphSummary
    {
        #region Constructors ...

        /// <summary>
        /// Starts with an empty structure so Ekle can dereference it; Reference stays null until
        /// the first Ekle.
        /// </summary>
        public ParaphSummaryImpl()
        {
            m_CT_ParafOzeti = new CT_ParafOzeti();
        }

        /// <summary>
        /// Keeps the given object itself, so changes made through Ekle show up in the caller's
        /// structure; it must be non-null, since every method dereferences it.
        /// </summary>
        internal ParaphSummaryImpl(CT_ParafOzeti CT_ParafOzetiStructure)
        {
            m_CT_ParafOzeti = CT_ParafOzetiStructure;
        }

        #endregion

        #region Properties ...

        CT_ParafOzeti m_CT_ParafOzeti;

        internal override CT_ParafOzeti GetParaphSummary()
        {
            return m_CT_ParafOzeti;
        }

        internal override void SetParaphSummary(CT_ParafOzeti value)
        {
            m_CT_ParafOzeti = value;
        }

        #endregion



        #region Methods ...

        public override void Ekle(SummaryMode ozetModu, byte[] ozetDegeri, byte[] ozetDegeriSha512, Uri uri, bool hariciBilesenMi = false)
        {
            // The check runs before anything is touched, so a rejected call leaves Reference
            // unchanged.
            if (ozetModu == SummaryMode.Unknown)
            {
                throw new ArgumentException(StringTable.GetString292());
            }

            var parafSummaryStructure = GetParaphSummary();

            // A null array becomes empty so the ToList call below works.
            if (parafSummaryStructure.Reference == null)
            {
                parafSummaryStructure.Reference = [];
            }

            var referenceList = GetParaphSummary().Reference.ToList();

            // URIs match ignoring case in invariant culture, so "Doc/A.xml" replaces "doc/a.xml";
            // only the first match is removed, and the new entry goes to the end, so [a, b] plus A
            // gives [b, A].
            var oldReferenceList = referenceList.Where(r => string.Compare(r.URI, uri.ToString(), StringComparison.InvariantCultureIgnoreCase) == 0).ToList();
            if (oldReferenceList.Count > 0)
            {
                referenceList.Remove(oldReferenceList.First());
            }

            // DigestItem uses the caller's algorithm, DigestItem1 always SHA-512; the byte arrays
            // are stored as passed, and Type takes one of two string table entries depending on
            // hariciBilesenMi.
            var reference = new CT_Reference()
            {
                DigestItem = new CT_DigestItem()
                {
                    DigestMethod = new CT_DigestMethod()
                    {
                        Algorithm = Tools.AlgoritmaAdresi(ozetModu)
                    },
                    DigestValue = ozetDegeri
                },
                DigestItem1 = new CT_DigestItem()
                {
                    DigestMethod = new CT_DigestMethod()
                    {
                        Algorithm = Tools.AlgoritmaAdresi(SummaryMode.SHA512),
                    },
                    DigestValue = ozetDegeriSha512
                },
                URI = uri.ToString(),
                Type = hariciBilesenMi ? StringTable.GetString259() : StringTable.GetString293()
            };

            referenceList.Add(reference);
            // A new array replaces the old one, so an array obtained earlier from OzetleriAl does
            // not see this entry.
            GetParaphSummary().Reference = referenceList.ToArray();
        }


        /// <summary>
        /// Returns the live array, which is null on a new default instance until Ekle runs.
        /// </summary>
        public override CT_Reference[] OzetleriAl()
        {
            return GetParaphSummary().Reference;
        }

        internal override void Validate()
        {
            EypTools.KontrolEt(GetParaphSummary());
        }
        #endregion

    }
}
