/*
 * Raises errors that carry a CymeLorErrorCodes object together with a message and optional
 * end-user text. The strings are passed on to AbstractCymeLorException.
 */
namespace CymeLor.Globals;

[Serializable]
public class CymeLorException : AbstractCymeLorException
{
    public CymeLorException(string message, string endUserMessage = null)
        : base(message, endUserMessage)
    {
        CymeLorErrorCode = CymeLorErrorCodes.BEKLENMEYEN_HATA_OLUSTU;
    }

    /// <summary>
    /// Chains through the first constructor, so the default code is set first and then replaced by
    /// the given one, even when the given one is null.
    /// </summary>
    public CymeLorException(string message, CymeLorErrorCodes cymeLorErrorCodes, string endUserMessage = null)
        : this(message, endUserMessage)
    {
        CymeLorErrorCode = cymeLorErrorCodes;
    }

    public CymeLorException(string hataYeri, string message, CymeLorErrorCodes cymeLorErrorCodes, string endUserMessage = null)
        : base(hataYeri, message, endUserMessage)
    {
        CymeLorErrorCode = cymeLorErrorCodes;
    }

    public CymeLorException(string hataYeri, string message, CymeLorErrorCodes cymeLorErrorCodes, Exception kokHata, string endUserMessage = null)
        : base(hataYeri, message, kokHata, endUserMessage)
    {
        CymeLorErrorCode = cymeLorErrorCodes;
    }

    /// <summary>
    /// Get-only, so only these constructors can set it.
    /// </summary>
    public CymeLorErrorCodes CymeLorErrorCode { get; }
}
