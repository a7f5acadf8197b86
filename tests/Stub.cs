using System;
using System.IO;
using System.Net;
using Stubs;
using Xunit;

// Mono deadlocks when System.Web's HttpRuntime (first HttpUtility.UrlEncode) and the web-service
// configuration (first SOAP client) are first used on two threads at once, and the program's
// singletons (web service, user, operators, main window) are shared, so test classes run one after
// another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// The stand-in servers, started in this process on a free port with an empty data folder;
    /// every request of the program's classes goes through it as through http_proxy at run time.
    /// </summary>
    public sealed class Stub : IDisposable
    {
        public readonly StubServer Server;

        public Stub()
        {
            string data = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Server = new StubServer(0, data, Path.Combine(Program.Root, "stubs"));
            Server.Start();
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + Server.Port);
        }

        public void Dispose()
        {
            Server.Stop();
        }
    }

    [CollectionDefinition("stub")]
    public class StubKolekce : ICollectionFixture<Stub>
    {
    }
}
