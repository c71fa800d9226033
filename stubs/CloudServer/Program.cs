// Stand-in for the cloud back end that the cloud client of the designer calls (workspaces, user
// settings, template and prepared-report folders and files, data sources). It listens on
// 127.0.0.1 and keeps everything in a data folder.
//
//   dotnet run --project stubs/CloudServer -- --port 5080 --data /tmp/cloud --apikey KEY
//                                             [--subscription Name[:expired]]...
//
// A request is signed in when it carries the API key as Basic credentials ("apikey:KEY").
// The subscriptions are made on the first start of a data folder (default: one named "Workspace");
// an expired one answers 402 Payment Required to whatever is done in it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;

namespace CloudServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = 5080;
            string data = "cloud-data", apiKey = null;
            List<string> subscriptions = new List<string>();
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--port": port = int.Parse(args[i + 1]); break;
                    case "--data": data = args[i + 1]; break;
                    case "--apikey": apiKey = args[i + 1]; break;
                    case "--subscription": subscriptions.Add(args[i + 1]); break;
                }
            }
            if (string.IsNullOrEmpty(apiKey))
            {
                Console.Error.WriteLine("usage: CloudServer --apikey KEY [--port 5080] [--data folder] [--subscription Name[:expired]]...");
                return 2;
            }
            Store store = new Store(data, subscriptions.Count > 0 ? subscriptions : new List<string> { "Workspace" });
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            Console.WriteLine($"Cloud server listening on http://127.0.0.1:{port}/ (data in {store.Folder})");
            Console.Out.Flush();
            Api api = new Api(store, apiKey);
            while (listener.IsListening)
            {
                HttpListenerContext context = listener.GetContext();
                ThreadPool.QueueUserWorkItem(_ => api.Handle(context));
            }
            return 0;
        }
    }
}
