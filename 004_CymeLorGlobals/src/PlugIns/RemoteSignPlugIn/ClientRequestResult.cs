/*
 * Reports one call's outcome: text, a success flag, an untyped payload and an error code.
 */
namespace CymeLor.Globals.PlugIns.RemoteSignPlugIn;

public class ClientRequestResult
{
    public string Message { get; set; }
    public bool IsSuccess { get; set; }
    public object Data { get; set; }
    public CymeLorErrorCodes ErrorCode { get; set; }
}
