/*
 * Lists the remote request kinds: sign, login, renew, offline sign and signer check.
 */
using System.Numerics;
using Microsoft.AspNetCore.Http;
using CymeLor.Globals.Interfaces;

namespace CymeLor.Globals.PlugIns.RemoteSignPlugIn
{
    #region Enums
    public enum RemoteRequestType
    {
        Sign,
        Login,
        Renew,
        OfflineSign,
        CheckSigner
    }
    #endregion

}
