// Stand-in for the speech server: a Grpc.Core server on localhost:55001 (where LMApp's callers name it) that
// answers each AddSpeak with return code 0 and prints the item instead of speaking it.
// Start: dotnet run --project stubs/SpeakServer   (stop with Enter or Ctrl+C)
using Grpc.Core;
using SpeakCtrlRpcService;

namespace SpeakServer
{
    public class SpeakCtrlRpcServer : SpeakCtrlRpc.SpeakCtrlRpcBase
    {
        public const string Host = "localhost";
        public const int Port = 55001;

        readonly TextWriter output;

        public SpeakCtrlRpcServer(TextWriter output) => this.output = output;

        /// <summary>A started server on host:port answering with this service.</summary>
        public static Server Start(TextWriter output, string host = Host, int port = Port)
        {
            // Without SO_REUSEPORT a second server on the same port fails to start instead of sharing the calls.
            var server = new Server(new[] { new ChannelOption(ChannelOptions.SoReuseport, 0) })
            {
                Services = { SpeakCtrlRpc.BindService(new SpeakCtrlRpcServer(output)) },
                Ports = { new ServerPort(host, port, ServerCredentials.Insecure) },
            };
            server.Start();
            return server;
        }

        public override Task<AddSpeakRtn> AddSpeak(SpeakItem request, ServerCallContext context)
        {
            lock (output)
            {
                output.WriteLine($"[{DateTime.Now:HH:mm:ss}] {request.SpeakType}  game {request.GameNo}  place {request.Place} ({request.PlaceName})");
                output.WriteLine($"  wording: {request.Wording}");
                // The lists hold one entry per side, left first.
                int sides = Math.Max(request.TeamName.Count, Math.Max(request.LastName.Count, request.FirstName.Count));
                for (int i = 0; i < sides; i++)
                {
                    output.WriteLine($"  side {i + 1}: {At(request.TeamName, i)} {At(request.LastName, i)} {At(request.FirstName, i)}");
                }
                output.Flush();
            }
            return Task.FromResult(new AddSpeakRtn { ReturnCode = 0 });
        }

        static string At(IList<string> list, int i) => i < list.Count ? list[i] : "";
    }

    public static class Program
    {
        public static void Main()
        {
            Server server = SpeakCtrlRpcServer.Start(Console.Out);
            Console.WriteLine($"SpeakServer stand-in listening on {SpeakCtrlRpcServer.Host}:{server.Ports.First().BoundPort}. Press Enter to stop.");
            using var stop = new ManualResetEventSlim();
            Console.CancelKeyPress += (_, e) => { e.Cancel = true; stop.Set(); };
            // With no console input (e.g. started in the background) only Ctrl+C / SIGINT stops it.
            new Thread(() => { if (Console.ReadLine() != null) stop.Set(); }) { IsBackground = true }.Start();
            stop.Wait();
            server.ShutdownAsync().Wait();
        }
    }
}
