// Starts one stand-in server on 127.0.0.1 for trying the programs by hand:
//   dotnet run --project stubs/StandIns -- tsa <port>
//   dotnet run --project stubs/StandIns -- update <port> <folder>
//   dotnet run --project stubs/StandIns -- ocsp <port>
//   dotnet run --project stubs/StandIns -- hub <port>
namespace StandIns
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = args.Length > 1 ? int.Parse(args[1]) : 8080;
            IDisposable server = args.FirstOrDefault() switch
            {
                "tsa" => new TimestampServer(port),
                "update" => new UpdateServer(port, args.Length > 2 ? args[2] : "."),
                "ocsp" => new OcspServer(port),
                "hub" => new RemoteSignHub(port),
                _ => null
            };
            if (server == null)
            {
                Console.WriteLine("usage: StandIns tsa <port> | update <port> <folder> | ocsp <port> | hub <port>");
                return;
            }
            Console.WriteLine("listening on 127.0.0.1:" + port + "; Enter stops");
            Console.ReadLine();
            server.Dispose();
        }
    }
}
