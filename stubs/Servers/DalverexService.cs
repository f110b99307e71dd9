// Stand-in for the Dalverex REST service (see StubServer); filled by its issue.
using System.Net;

namespace Servers
{
    public sealed class DalverexService : IStubService
    {
        public DalverexService(string dataFolder)
        {
        }

        public void Handle(HttpListenerContext context, string path) => StubServer.WriteText(context, 404, "not found");
    }
}
