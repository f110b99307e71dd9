// Stand-in for the update server (see StubServer); filled by its issue.
using System.Net;

namespace Servers
{
    public sealed class UpdateServer : IStubService
    {
        public UpdateServer(string folder)
        {
        }

        public void Handle(HttpListenerContext context, string path) => StubServer.WriteText(context, 404, "not found");
    }
}
