/*
 * Exception that attaches one of the shared CymeLorErrorCodes descriptors to the message, optional
 * end-user message, error location and root cause that it hands to the AbstractCymeLorException
 * base.
 */
using System;

namespace PelriVio;

[Serializable]
public class CymeLorException : AbstractCymeLorException
{
    /// <summary>
    /// This overload sets no code, so CymeLorErrorCode stays null and readers must allow for that.
    /// </summary>
    public CymeLorException( string message, string endUserMessage = null) : base(message, endUserMessage)
    {
    }

    public CymeLorException( string message, CymeLorErrorCodes cymeLorErrorCodes, string endUserMessage = null) : this(message, endUserMessage)
    {
        CymeLorErrorCode = cymeLorErrorCodes;
    }

    public CymeLorException( string hataYeri, string message, CymeLorErrorCodes cymeLorErrorCodes, string endUserMessage = null) : base(hataYeri, message, endUserMessage)
    {
        CymeLorErrorCode = cymeLorErrorCodes;
    }

    public CymeLorException(string hataYeri, string message, CymeLorErrorCodes cymeLorErrorCodes, Exception kokHata, string endUserMessage = null) : base(hataYeri, message, kokHata, endUserMessage)
    {
        CymeLorErrorCode = cymeLorErrorCodes;
    }

    public CymeLorException(string funcName, string hataDetayi, Exception kokHata = null) : base(funcName, hataDetayi, kokHata)
    {
    }

    public CymeLorErrorCodes CymeLorErrorCode { get; }
}
