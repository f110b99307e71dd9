// Stand-in for the GelbeListe newsletter REST service (see StubServer); filled by its issue.
using System.Net;

namespace Servers
{
    public sealed class GelbeListeService : IStubService
    {
        public void Handle(HttpListenerContext context, string path) => StubServer.WriteText(context, 404, "not found");
    }
}
