/*
 * Base exception that carries a location string, the underlying cause and a nullable flag. Only
 * the four-argument constructor sets these; the message-only one leaves them null.
 */
namespace DalriRo;

[Serializable]
public abstract class AbstractDorsaRioException : Exception
{
    protected AbstractDorsaRioException(string message)
        : base(message)
    {
    }

    protected AbstractDorsaRioException(string hataYeri, string message, Exception kokHata, bool ozelHata)
        : this(message)
    {
        KokHata = kokHata;
        HataYeri = hataYeri;
        OzelHata = ozelHata;
    }

    public Exception KokHata { get; }
    public string HataYeri { get; }
    public bool? OzelHata { get; set; } 

}
