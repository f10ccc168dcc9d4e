// Stand-in for the update server: a static file server on 127.0.0.1 that serves the files of one
// folder (patch zips, setup files) by their relative path, and answers 404 for anything else.
using System.Net;

namespace StandIns
{
    /// <summary>
    /// Serves files under the folder for any request method, by the URL path unescaped and resolved
    /// against the full root; paths outside it or missing give 404, read errors 500.
    /// </summary>
    public sealed class UpdateServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly string root;

        public UpdateServer(int port, string root)
        {
            this.root = Path.GetFullPath(root);
            Url = $"http://127.0.0.1:{port}/";
            listener.Prefixes.Add(Url);
            listener.Start();
            _ = Task.Run(ServeAsync);
        }

        public string Url { get; }

        private async Task ServeAsync()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = await listener.GetContextAsync(); }
                catch { return; }
                string relative = Uri.UnescapeDataString(context.Request.Url!.AbsolutePath).TrimStart('/');
                string path = Path.GetFullPath(Path.Combine(root, relative));
                try
                {
                    if (path.StartsWith(root, StringComparison.Ordinal) && File.Exists(path))
                    {
                        byte[] data = await File.ReadAllBytesAsync(path);
                        context.Response.ContentType = "application/octet-stream";
                        context.Response.ContentLength64 = data.Length;
                        await context.Response.OutputStream.WriteAsync(data);
                    }
                    else
                    {
                        context.Response.StatusCode = 404;
                    }
                }
                catch (Exception)
                {
                    context.Response.StatusCode = 500;
                }
                context.Response.Close();
            }
        }

        public void Dispose() => listener.Close();
    }
}
