// Stand-in cloud server: the routes the cloud client calls, answered from the store.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace CloudServer
{
    public class Api
    {
        private readonly Store store;
        private readonly string apiKey;

        public Api(Store store, string apiKey)
        {
            this.store = store;
            this.apiKey = apiKey;
        }

        /// <summary>An answer with a status code other than 200.</summary>
        private class Status : Exception
        {
            public int Code { get; }
            public Status(int code) { Code = code; }
        }

        public void Handle(HttpListenerContext context)
        {
            HttpListenerResponse response = context.Response;
            try
            {
                string expected = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes("apikey:" + apiKey));
                // a browser opens the preview address without the key
                bool preview = context.Request.Url.AbsolutePath.StartsWith("/staticpreview/");
                if (!preview && context.Request.Headers["Authorization"] != expected)
                    throw new Status(401);
                object result;
                lock (store)
                {
                    result = Route(context.Request);
                    store.Save();
                }
                if (result is byte[] bytes)
                {
                    response.ContentType = "application/octet-stream";
                    response.OutputStream.Write(bytes, 0, bytes.Length);
                }
                else if (result is string html)
                {
                    byte[] b = Encoding.UTF8.GetBytes(html);
                    response.ContentType = "text/html; charset=utf-8";
                    response.OutputStream.Write(b, 0, b.Length);
                }
                else if (result == null)
                    response.StatusCode = 204;
                else
                {
                    byte[] b = Encoding.UTF8.GetBytes(((JsonNode)result).ToJsonString());
                    response.ContentType = "application/json; charset=utf-8";
                    response.OutputStream.Write(b, 0, b.Length);
                }
            }
            catch (Status s)
            {
                response.StatusCode = s.Code;
            }
            catch (Exception e) when (e is JsonException || e is FormatException || e is KeyNotFoundException || e is InvalidOperationException)
            {
                response.StatusCode = 400;
            }
            response.Close();
        }

        private object Route(HttpListenerRequest request)
        {
            string[] p = request.Url.AbsolutePath.Trim('/').Split('/').Select(Uri.UnescapeDataString).ToArray();
            string method = request.HttpMethod;
            string path = string.Join("/", p);
            if (path == "api/manage/v1/Subscriptions" && method == "GET")
                return new JsonObject { ["subscriptions"] = new JsonArray(store.Subscriptions.Select(SubscriptionJson).ToArray()) };
            if (path == "api/manage/v1/UserSettings" && method == "GET")
                return new JsonObject { ["defaultSubscription"] = store.Subscriptions.First().Id };
            if (p.Length >= 2 && p[0] == "download" && (p[1] == "t" || p[1] == "r") && p.Length == 3 && method == "GET")
                return File.ReadAllBytes(store.ContentFile(Usable(FindEntry(p[2], false)).Id));
            if (p.Length == 3 && p[0] == "staticpreview" && p[1] == "t" && method == "GET")
            {
                Entry t = Usable(FindEntry(p[2], false));
                return "<html><body><h1>" + WebUtility.HtmlEncode(t.Name) + "</h1><pre>" +
                    WebUtility.HtmlEncode(File.ReadAllText(store.ContentFile(t.Id))) + "</pre></body></html>";
            }
            if (p.Length >= 6 && p[0] == "api" && p[1] == "rp" && (p[3] == "Templates" || p[3] == "Reports"))
                return Files(request, p[3] == "Templates" ? ".frx" : ".fpx", p.Skip(4).ToArray(), method);
            if (p.Length >= 4 && path.StartsWith("api/data/v1/DataSources"))
                return DataSources(request, p.Skip(4).ToArray(), method);
            throw new Status(404);
        }

        private object Files(HttpListenerRequest request, string extension, string[] p, string method)
        {
            string kind = p[0], id = p[1], action = p.Length > 2 ? p[2] : "";
            if (kind == "Folder")
            {
                Entry folder = Usable(FindEntry(id, true));
                if (action == "ListFolderAndFiles" && method == "GET")
                    return List(folder, request);
                if (action == "Folder" && method == "POST")
                    return FileJson(store.AddFolder(folder.SubscriptionId, folder.Id, Name(ReadJson(request))));
                if (action == "File" && method == "POST")
                {
                    byte[] content = ReadFile(request, out string fileName);
                    if (fileName.EndsWith(extension, StringComparison.OrdinalIgnoreCase))
                        fileName = fileName.Substring(0, fileName.Length - extension.Length);
                    Entry file = new Entry { Id = Store.NewId(), Name = Path.GetFileName(fileName), ParentId = folder.Id, SubscriptionId = folder.SubscriptionId };
                    store.Entries.Add(file);
                    return FileJson(Write(file, content));
                }
                if (action == "Rename" && method == "PUT")
                    return FileJson(Rename(folder, ReadJson(request)));
                if (action == "" && method == "DELETE")
                {
                    if (folder.ParentId == null)
                        throw new Status(403);
                    store.Remove(folder);
                    return null;
                }
            }
            else if (kind == "File")
            {
                Entry file = Usable(FindEntry(id, false));
                if (action == "" && method == "GET")
                    return FileJson(file);
                if (action == "" && method == "DELETE")
                {
                    store.Remove(file);
                    return null;
                }
                if (action == "Rename" && method == "PUT")
                    return FileJson(Rename(file, ReadJson(request)));
                if (action == "Content" && method == "PUT")
                    return FileJson(Write(file, ReadFile(request, out _)));
            }
            throw new Status(404);
        }

        /// <summary>A folder's entries: searched by name, ordered, one page of them; count is all that match.</summary>
        private JsonObject List(Entry folder, HttpListenerRequest request)
        {
            var q = request.QueryString;
            IEnumerable<Entry> items = store.Entries.Where(e => e.ParentId == folder.Id);
            string search = q["searchPattern"];
            if (!string.IsNullOrEmpty(search))
                items = items.Where(e => e.Name.IndexOf(search, StringComparison.OrdinalIgnoreCase) >= 0);
            bool desc = string.Equals(q["desc"], "true", StringComparison.OrdinalIgnoreCase);
            switch (q["orderBy"])
            {
                case "Name": items = desc ? items.OrderByDescending(e => e.Name, StringComparer.OrdinalIgnoreCase) : items.OrderBy(e => e.Name, StringComparer.OrdinalIgnoreCase); break;
                case "EditedTime": items = desc ? items.OrderByDescending(e => e.EditedTime) : items.OrderBy(e => e.EditedTime); break;
                case "Size": items = desc ? items.OrderByDescending(e => e.Size) : items.OrderBy(e => e.Size); break;
            }
            List<Entry> all = items.ToList();
            int skip = int.Parse(q["skip"] ?? "0"), take = int.Parse(q["take"] ?? all.Count.ToString());
            return new JsonObject
            {
                ["files"] = new JsonArray(all.Skip(skip).Take(take).Select(FileJson).ToArray()),
                ["count"] = all.Count,
                ["skip"] = skip,
                ["take"] = take
            };
        }

        private object DataSources(HttpListenerRequest request, string[] p, string method)
        {
            if (p.Length == 0 && method == "GET")
            {
                var q = request.QueryString;
                IEnumerable<DataSource> items = store.DataSources;
                if (q["subscriptionId"] != null)
                {
                    Usable(FindSubscription(q["subscriptionId"]));
                    items = items.Where(d => d.SubscriptionId == q["subscriptionId"]);
                }
                List<DataSource> all = items.ToList();
                int skip = int.Parse(q["skip"] ?? "0"), take = int.Parse(q["take"] ?? all.Count.ToString());
                return new JsonObject
                {
                    ["dataSources"] = new JsonArray(all.Skip(skip).Take(take).Select(DataSourceJson).ToArray()),
                    ["count"] = all.Count,
                    ["skip"] = skip,
                    ["take"] = take
                };
            }
            if (p.Length == 0 && method == "POST")
            {
                JsonNode body = ReadJson(request);
                DataSource d = new DataSource
                {
                    Id = Store.NewId(),
                    Name = Name(body),
                    ConnectionType = (string)body["connectionType"],
                    ConnectionString = (string)body["connectionString"],
                    SubscriptionId = Usable(FindSubscription((string)body["subscriptionId"])).Id,
                    Status = "Created"
                };
                store.DataSources.Add(d);
                return DataSourceJson(d);
            }
            // ids are 32 hex digits; anything else is a bad request, an unknown one is not found
            if (p[0].Length != 32 || !p[0].All(Uri.IsHexDigit))
                throw new Status(400);
            DataSource ds = store.DataSources.FirstOrDefault(d => d.Id == p[0]) ?? throw new Status(404);
            string action = p.Length > 1 ? p[1] : "";
            if (action == "" && method == "GET")
                return DataSourceJson(ds);
            if (action == "fetch" && method == "GET")
            {
                ds.Status = "Connected";
                return null;
            }
            if (method == "PUT")
            {
                JsonNode body = ReadJson(request);
                switch (action)
                {
                    case "updateSubscription": ds.SubscriptionId = Usable(FindSubscription((string)body["subscriptionId"])).Id; return null;
                    case "rename": ds.Name = Name(body); return null;
                    case "ConnectionString": ds.ConnectionString = (string)body["connectionString"] ?? throw new Status(400); return null;
                }
            }
            throw new Status(404);
        }

        private Entry FindEntry(string id, bool folder) => store.Find(id, folder) ?? throw new Status(404);

        private Subscription FindSubscription(string id) => store.Subscriptions.FirstOrDefault(s => s.Id == id) ?? throw new Status(400);

        /// <summary>What belongs to an expired subscription answers 402 Payment Required.</summary>
        private Entry Usable(Entry e)
        {
            Usable(FindSubscription(e.SubscriptionId));
            return e;
        }

        private Subscription Usable(Subscription s) => s.Expired ? throw new Status(402) : s;

        private static string Name(JsonNode body)
        {
            string name = (string)body["name"];
            return string.IsNullOrWhiteSpace(name) ? throw new Status(400) : name;
        }

        private static Entry Rename(Entry e, JsonNode body)
        {
            e.Name = Name(body);
            e.EditedTime = DateTime.UtcNow;
            return e;
        }

        private Entry Write(Entry file, byte[] content)
        {
            File.WriteAllBytes(store.ContentFile(file.Id), content);
            file.Size = content.Length;
            file.EditedTime = DateTime.UtcNow;
            return file;
        }

        private static JsonNode ReadJson(HttpListenerRequest request)
        {
            using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
                return JsonNode.Parse(reader.ReadToEnd()) ?? throw new Status(400);
        }

        /// <summary>The first part of a multipart/form-data body: its bytes and its file name.</summary>
        private static byte[] ReadFile(HttpListenerRequest request, out string fileName)
        {
            string boundary = request.ContentType?.Split(';').Select(s => s.Trim())
                .FirstOrDefault(s => s.StartsWith("boundary="))?.Substring(9).Trim('"') ?? throw new Status(400);
            MemoryStream ms = new MemoryStream();
            request.InputStream.CopyTo(ms);
            byte[] body = ms.ToArray();
            string text = Encoding.Latin1.GetString(body);
            int start = text.IndexOf("--" + boundary);
            int headersEnd = text.IndexOf("\n\n", start) is int lf && lf >= 0 ? lf + 2 : -1;
            int crlf = text.IndexOf("\r\n\r\n", start);
            if (crlf >= 0 && (headersEnd < 0 || crlf + 4 <= headersEnd))
                headersEnd = crlf + 4;
            int end = text.IndexOf("--" + boundary, headersEnd);
            if (start < 0 || headersEnd < 0 || end < 0)
                throw new Status(400);
            string headers = text.Substring(start, headersEnd - start);
            int fn = headers.IndexOf("filename=\"");
            fileName = fn < 0 ? "" : Encoding.UTF8.GetString(body, fn + start + 10, headers.IndexOf('"', fn + 10) - fn - 10);
            // the line break before the closing boundary belongs to the boundary
            if (end > 0 && text[end - 1] == '\n') end--;
            if (end > 0 && text[end - 1] == '\r') end--;
            return body.Skip(headersEnd).Take(end - headersEnd).ToArray();
        }

        private static JsonNode SubscriptionJson(Subscription s) => new JsonObject
        {
            ["id"] = s.Id,
            ["name"] = s.Name,
            ["templatesFolder"] = new JsonObject { ["folderId"] = s.TemplatesFolder },
            ["reportsFolder"] = new JsonObject { ["folderId"] = s.ReportsFolder }
        };

        private static JsonNode FileJson(Entry e) => new JsonObject
        {
            ["id"] = e.Id,
            ["name"] = e.Name,
            ["type"] = e.IsFolder ? "Folder" : "File",
            ["editedTime"] = e.EditedTime.ToString("o"),
            ["size"] = e.Size
        };

        private static JsonNode DataSourceJson(DataSource d) => new JsonObject
        {
            ["id"] = d.Id,
            ["name"] = d.Name,
            ["connectionType"] = d.ConnectionType,
            ["connectionString"] = d.ConnectionString,
            ["dataStructure"] = d.DataStructure,
            ["status"] = d.Status
        };
    }
}
