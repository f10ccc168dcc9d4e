/*
 * Wraps a byte array as a document; Stream builds a new MemoryStream over the content on each
 * read, or returns null when no content is set.
 */
using DorsaRio.Interfaces;
using System.IO;

namespace Signing;

internal class ByteDocument : ICymeLorDocument
{

    private byte[] _Content;
    public byte[] Content
    {
        get { return _Content; }
        set { _Content = value; }
    }

    public ByteDocument(byte[] content)
    {
        Content = content;
    }

    public Stream Stream
    {
        get
        {
            if (Content is null)
                return null;
            return new MemoryStream(Content);
        }
    }
}
