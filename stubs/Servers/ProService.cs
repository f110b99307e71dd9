// Stand-in for the Pro REST service (see StubServer); filled by its issue.
using System.Net;

namespace Servers
{
    public sealed class ProService : IStubService
    {
        public ProService(string dataFolder)
        {
        }

        public void Handle(HttpListenerContext context, string path) => StubServer.WriteText(context, 404, "not found");
    }
}
