/*
 * Wraps one PKCS#11 slot and manages a single read-write session on it, handing out a TokenSigner
 * bound to that session and the token serial number. SetSlot must be called before OpenSession or
 * any slot-info property. CurrentSigner reuses the cached signer while the session still answers
 * and otherwise opens a new session. Slot info and token strings are returned with a LookupTable
 * substring removed.
 */
using Net.Pkcs11Interop.Common;
using Net.Pkcs11Interop.HighLevelAPI;
using ISlotInfo = DorsaRio.Interfaces.ISlotInfo;
using System;
using CymeLor.Globals;
using DorsaRio;
using DorsaRio.Enums;
using DorsaRio.Interfaces;
using App.Localization;

namespace Signing;
internal class PkcsSlot : ISlotInfo
{

    /// <summary>
    /// At most one session is held per slot object; OpenSession closes the old one before opening
    /// another.
    /// </summary>
    private ISession _session;
    private ISlot _Slot;
    /// <summary>
    /// HSM ek kartı Net.Pkcs11Interop üzerinde ISlot sınıf olarak karşılığı bulunmaktadır.
    /// </summary>
    public ISlot GetSlot()
    {
        // Throws when no slot has been set, so SlotDescription, ManufacturerId and ToString all
        // need SetSlot first.
        return _Slot ?? throw new ArgumentNullException(LookupTable.CachedString641());
    }

    public void SetSlot(ISlot slot)
    {
        _Slot = slot ?? throw new ArgumentNullException(LookupTable.Bc());
    }

    /// <summary>
    /// HSM ek kartı açıklaması
    /// </summary>
    public string SlotDescription { get { return GetSlot().GetSlotInfo().SlotDescription.Replace(LookupTable.CachedString642(), string.Empty); } }

    /// <summary>
    ///  HSM ek kartı fabrikatör idsi
    /// </summary>
    public string ManufacturerId { get { return GetSlot().GetSlotInfo().ManufacturerId.Replace(LookupTable.CachedString642(), string.Empty); } }

    public ulong SlotId { get; set; }

    /// <summary>
    /// The token setters below refuse null, and their getters strip the same substring as the
    /// slot-info properties on every read.
    /// </summary>
    private string _TokenSerialNumber = string.Empty;
    /// <summary>
    /// HSM ek kartı token seri numarsı
    /// </summary>
    public string TokenSerialNumber { get { return _TokenSerialNumber.Replace(LookupTable.CachedString642(), string.Empty); } set { _TokenSerialNumber = value ?? throw new ArgumentNullException(LookupTable.Bc()); } }

    private string _TokenModel = string.Empty;
    /// <summary>
    /// HSM ek kartı token modeli
    /// </summary>
    public string TokenModel { get { return _TokenModel.Replace(LookupTable.CachedString642(), string.Empty); } set { _TokenModel = value ?? throw new ArgumentNullException(LookupTable.Bc()); } }

    private string _TokenLabel = string.Empty;
    /// <summary>
    /// HSM ek kartı token etiketi
    /// </summary>
    public string TokenLabel { get { return _TokenLabel.Replace(LookupTable.CachedString642(), string.Empty); } set { _TokenLabel = value ?? throw new ArgumentNullException(LookupTable.Bc()); } }

    /// <summary>
    /// HSM ek kartını şifre ile açılması
    /// </summary>
    /// <returns></returns>
    public ICymeLorSigner OpenSession()
    {
        try
        {
            if (_Slot is not null)
            {
                // Closes any earlier session first, so this object never holds two sessions at
                // once.
                CloseSession();
                _session = _Slot.OpenSession(SessionType.ReadWrite);
            }
            else
            {
                // Thrown inside the try, but it is not a Pkcs11Exception, so it passes out
                // unchanged with the internal-error code.
                throw new CymeLorException(LookupTable.CachedString643(), LookupTable.CachedString644(), CymeLorErrorCodes.UYGULAMA_IC_HATA, null);
            }

            // A new signer is created for each new session and replaces the cached one.
            _CurrentSigner = new TokenSigner(_session, TokenSerialNumber);
        }
        catch (Pkcs11Exception ex)
        {
            // Library failures become a CymeLorException with the session-open error code and the
            // original message appended.
            throw new CymeLorException(LookupTable.CachedString643(), LookupTable.CachedString645() + ex.Message, CymeLorErrorCodes.SLOT_OTURUM_ACMA_HATASI, ex, null);
        }
        // Reads through the property, which probes the new session before returning the signer
        // just built.
        return CurrentSigner;
    }

    /// <summary>
    /// HSM ek kartı mevcut oturum kapatma
    /// </summary>
    public void CloseSession()
    {
        if (_session is null)
            return;

        try
        {
            // Closes only a session that still answers and ignores errors, and the finally block
            // always clears the field. The cached signer is not cleared here; CurrentSigner sees
            // the missing session and reopens.
            if (IsSessionValid())
                _session.CloseSession();
        }
        catch (Exception)
        {
            /* Olmasa da olur */
        }
        finally
        {
            _session = null;
        }
    }

    public ThreadType ThreadType { get; set; }

    private ICymeLorSigner _CurrentSigner;
    public ICymeLorSigner CurrentSigner
    {
        get
        {
            //Devam eden bir oturum varsa ve süresi henüz geçmediyse aynı nesneyi dön
            if (IsSessionValid())
                return _CurrentSigner ?? OpenSession();
            else
                return OpenSession();
        }
        internal set { _CurrentSigner = value; }
    }

    public override string ToString()
    {
        return SlotDescription;
    }

    /// <summary>
    /// Probes the session with GetSessionInfo. An invalid handle or any other exception counts as
    /// not valid, so callers reopen instead of failing.
    /// </summary>
    private bool IsSessionValid()
    {
        try
        {
            if (_session is null)
                return false;
            _session.GetSessionInfo();
            return true;
        }
        catch (Pkcs11Exception ex) when (ex.RV == CKR.CKR_SESSION_HANDLE_INVALID)
        {
            return false;
        }
        catch
        {
            return false;
        }
    }
}
