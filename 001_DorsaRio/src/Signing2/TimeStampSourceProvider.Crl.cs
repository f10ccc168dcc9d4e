using System.IO;
using Org.BouncyCastle.X509;

namespace Signing2
{
    // The CRL readers the source calls: a CRL fetched through the loader or read from a file (DER or PEM), parsed by BouncyCastle.
    internal partial class TimeStampSourceProvider
    {
        private X509Crl DownloadCrl(string url)
        {
            using Stream stream = Loader.OpenEntry(url);
            if (stream == null)
            {
                return null;
            }
            ActiveUrl = url;
            return new X509CrlParser().ReadCrl(stream);
        }

        private static X509Crl LoadCrlFromFile(string path)
        {
            using Stream stream = File.OpenRead(path);
            return new X509CrlParser().ReadCrl(stream);
        }
    }
}
