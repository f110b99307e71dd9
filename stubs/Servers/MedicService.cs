// Stand-in for the Medic REST service (see StubServer); filled by its issue.
using System.Net;

namespace Servers
{
    public sealed class MedicService : IStubService
    {
        public MedicService(string dataFolder)
        {
        }

        public void Handle(HttpListenerContext context, string path) => StubServer.WriteText(context, 404, "not found");
    }
}
