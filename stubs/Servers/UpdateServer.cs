// Stand-in for the update server (see StubServer): serves {branch}/Update.json and {branch}/{system}/{file}
// from a folder that a test or a try writes; GET and HEAD (with Content-Length). The query (?v=…) is ignored.
using System;
using System.IO;
using System.Net;

namespace Servers
{
    public sealed class UpdateServer : IStubService
    {
        private readonly string _Folder;

        public UpdateServer(string folder)
        {
            _Folder = Path.GetFullPath(folder);
        }

        public void Handle(HttpListenerContext context, string path)
        {
            var file = Path.GetFullPath(Path.Combine(_Folder, Uri.UnescapeDataString(path)));
            if (!file.StartsWith(_Folder + Path.DirectorySeparatorChar) || !File.Exists(file))
                StubServer.WriteText(context, 404, "not found");
            else
                StubServer.WriteBytes(context, 200, file.EndsWith(".json") ? "application/json; charset=utf-8" : "application/octet-stream", File.ReadAllBytes(file));
        }
    }
}
