/*
 * Presents a CmsSignedData as an ICymeLorDocument. Stream re-encodes the signed data into a new
 * MemoryStream on every read. Content and DocumentName are separate settable values that the
 * constructor leaves unset.
 */
using System.IO;
using DorsaRio.Interfaces;

namespace Signing2;

internal class DocumentWrapper : ICymeLorDocument
{
    private readonly CmsSignedData signedData;

    private string documentName;

    private byte[] content;

    public Stream Stream
    {
        get
        {
            MemoryStream memoryStream = new MemoryStream();
            Org.BouncyCastle.Asn1.Asn1OutputStream.Create(memoryStream).WriteObject(Asn1Object.FromByteArray(signedData.GetEncoded()));
            // Rewinding lets the caller, who owns each returned stream, read it from the first
            // byte.
            memoryStream.Seek(0L, SeekOrigin.Begin);
            return memoryStream;
        }
    }

    public string DocumentName
    {
        get
        {
            return documentName;
        }
        set
        {
            documentName = value;
        }
    }

    public virtual CmsSignedData SourceDocument()
    {
        return signedData;
    }

    public byte[] Content { get => content; set => content = value; }

    public DocumentWrapper(CmsSignedData i)
	{
		signedData = i;
	}
}
