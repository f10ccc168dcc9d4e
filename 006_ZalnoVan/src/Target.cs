/*
 * Holds a document target structure (CT_BelgeHedef) and its array of CT_Hedef entries. Target
 * declares the surface, and TargetImpl keeps the structure in one field read through
 * GetDocumentTarget, so HedefleriAl, HedefEkle and Validate all act on the same object. HedefEkle
 * appends to a rebuilt array and Validate passes the structure to EypTools.KontrolEt.
 */
using Implementation;
using System;
using System.Linq;
using ZalnoVan;
using ZalnoVan.eyp;

namespace ZalnoVan
{
    public abstract class Target : IDisposable
    {
        #region Properties...
        internal abstract CT_BelgeHedef GetDocumentTarget();

        internal abstract void SetDocumentTarget(CT_BelgeHedef value);

        #endregion

        #region Constructors ...

        protected Target()
        {
        }
        #endregion
        #region Methods...

        public abstract CT_Hedef[] HedefleriAl();
        public abstract void HedefEkle(CT_Hedef hedef); 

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
    internal class TargetImpl : ZalnoVan.Target
    {
        #region Constructors ...

        public TargetImpl()
        {
            SetDocumentTarget(new CT_BelgeHedef());
        }

        internal TargetImpl(CT_BelgeHedef CT_BelgeHedefYapisi)
        {
            // Stores the given object without copying, so later additions change the caller's
            // structure.
            SetDocumentTarget(CT_BelgeHedefYapisi);
        }

        #endregion
        CT_BelgeHedef m_CT_BelgeHedefYapisi;

        internal override CT_BelgeHedef GetDocumentTarget()
        {
            return m_CT_BelgeHedefYapisi;
        }

        internal override void SetDocumentTarget(CT_BelgeHedef value)
        {
            m_CT_BelgeHedefYapisi = value;
        }

        #region Methods...

        public override CT_Hedef[] HedefleriAl()
        {
            // Returns the live array; it is null until the first HedefEkle if the structure had
            // none.
            return GetDocumentTarget().HedefListesi;
        }

        public override void HedefEkle(CT_Hedef hedef)
        {
            // A null list becomes empty so ToList below works.
            if (GetDocumentTarget().HedefListesi == null)
                GetDocumentTarget().HedefListesi = new CT_Hedef[0];

            // Appends with no duplicate or null check, so adding the same target twice yields two
            // entries.
            var hedefList = GetDocumentTarget().HedefListesi.ToList();
            hedefList.Add(hedef);
            GetDocumentTarget().HedefListesi = hedefList.ToArray();
        }

        internal override void Validate()
        {
            EypTools.KontrolEt(GetDocumentTarget());
        }
        #endregion
    }
}
