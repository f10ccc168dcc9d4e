using Implementation;
using StringResources;
using System;
using System.Linq;
using ZalnoVan;
using ZalnoVan.eyp;

namespace ZalnoVan
{
    /// <summary>
    /// Referans paket özetine ait işlemlerin gerçekleştirildiği soyut sınıftır.
    /// </summary>
    /// <remarks>
    /// EYP dosyası 'CT_PaketOzeti' tipinde bir nesneye, paket sıkıştırıcılara ait referansların özetlerini içermek için
    /// ihtiyaç duyabilir. EYP nesnesinde özellik olarak bulunan CT_PaketOzeti tipindeki bilginin tutulduğu ve paket özetine
    /// ait işlemlerin gerçekleştirildiği soyut sınıftır.
    /// </remarks>
    public abstract class PackageSummary : IDisposable
    {
        #region Constructors ...

        /// <summary>
        /// Referans paket özetine ait işlemlerin gerçekleştirildiği soyut sınıfa ait Constructor'dır.
        /// </summary>
        protected PackageSummary() { }

        #endregion

        #region Properties...
        internal abstract CT_PaketOzeti GetPackageSummary();

        internal abstract void SetPackageSummary(CT_PaketOzeti value);
        #endregion

        #region Methods...

        /// <summary>
        /// Paket referans özetlerine belirtilen özete ait bilgileri ekler.
        /// </summary>
        /// <param name="ozetModu">Referansın özetlenmesinde kullanılacak test algoritması.</param>
        /// <param name="ozetDegeri">Özet değeri</param>
        /// <param name="ozetDegeriSha512">SHA512 özet değeri</param>
        /// <param name="uri">Paket içerisindeki dosyanın adresi.</param>
        /// <param name="hariciBilesenMi">Referans Harici bir bileşene mi ait.</param>
        /// <exception cref="ArgumentException">Özet Modu Unknown olamaz</exception>
        public abstract void Ekle(SummaryMode ozetModu, byte[] ozetDegeri, byte[] ozetDegeriSha512, Uri uri, bool hariciBilesenMi = false);

        /// <summary>
        /// Paket referans özetleri bilgisi döndürülür.
        /// </summary>
        public abstract CT_Reference[] OzetleriAl();

        internal abstract void Validate();

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }

        #endregion
    }
}

namespace Implementation
{
    class PackageSummaryImpl : ZalnoVan.PackageSummary
    {
        #region Constructors ...

        /// <summary>
        /// Yeni Instance Oluştur
        /// </summary>
        public PackageSummaryImpl()
        {
            Init(null);
        }

        internal PackageSummaryImpl(CT_PaketOzeti CT_PackageSummaryStructure)
        {
            Init(CT_PackageSummaryStructure);
        }
        #endregion

        void Init(CT_PaketOzeti CT_PaketOzeti)
        {
            SetPackageSummary(CT_PaketOzeti ?? new CT_PaketOzeti());
        }

        CT_PaketOzeti m_CT_PackageSummaryStructure;

        internal override CT_PaketOzeti GetPackageSummary()
        {
            return m_CT_PackageSummaryStructure;
        }

        internal override void SetPackageSummary(CT_PaketOzeti value)
        {
            m_CT_PackageSummaryStructure = value;
        }

        #region Methods ...

        public override void Ekle(SummaryMode ozetModu, byte[] ozetDegeri, byte[] ozetDegeriSha512, Uri uri, bool hariciBilesenMi = false)
        {
            if (ozetModu == SummaryMode.Unknown)
            {
                throw new ArgumentException(StringTable.GetString292());
            }

            var packageSummaryStructure = GetPackageSummary();
            if (packageSummaryStructure.Reference == null)
            {
                packageSummaryStructure.Reference = [];
            }

            var referencelist = GetPackageSummary().Reference.ToList();
            var oldReferenceList = referencelist.Where(r => string.Compare(r.URI, uri.ToString(), StringComparison.InvariantCultureIgnoreCase) == 0).ToList();


            if (oldReferenceList.Count > 0)
            {
                referencelist.Remove(oldReferenceList.First());
            }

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



            referencelist.Add(reference);
            GetPackageSummary().Reference = referencelist.ToArray();
        }

        public override CT_Reference[] OzetleriAl()
        {
            return GetPackageSummary().Reference;
        }

        internal override void Validate()
        {
            EypTools.KontrolEt(GetPackageSummary());
        }
        #endregion
    }
}
