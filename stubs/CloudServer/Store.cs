// Stand-in cloud server: what it keeps (workspaces, folders, files, data sources) in its data
// folder: the index in store.json, each file's content in files/<id>.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace CloudServer
{
    public class Subscription
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public bool Expired { get; set; }
        public string TemplatesFolder { get; set; }
        public string ReportsFolder { get; set; }
    }

    /// <summary>A folder or file of one store ("Templates" or "Reports") of a workspace.</summary>
    public class Entry
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public bool IsFolder { get; set; }
        public string ParentId { get; set; }
        public string SubscriptionId { get; set; }
        public DateTime EditedTime { get; set; }
        public long Size { get; set; }
    }

    public class DataSource
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string ConnectionType { get; set; }
        public string ConnectionString { get; set; }
        public string DataStructure { get; set; }
        public string Status { get; set; }
        public string SubscriptionId { get; set; }
    }

    public class Store
    {
        private static readonly JsonSerializerOptions Options = new JsonSerializerOptions { WriteIndented = true };
        private readonly string indexFile;

        public string Folder { get; }
        public List<Subscription> Subscriptions { get; set; } = new List<Subscription>();
        public List<Entry> Entries { get; set; } = new List<Entry>();
        public List<DataSource> DataSources { get; set; } = new List<DataSource>();

        public Store() { }

        /// <summary>Opens the data folder; a new one gets the named subscriptions ("Name" or "Name:expired").</summary>
        public Store(string folder, IEnumerable<string> subscriptions)
        {
            Folder = Path.GetFullPath(folder);
            indexFile = Path.Combine(Folder, "store.json");
            Directory.CreateDirectory(Path.Combine(Folder, "files"));
            if (File.Exists(indexFile))
            {
                Store saved = JsonSerializer.Deserialize<Store>(File.ReadAllText(indexFile), Options);
                Subscriptions = saved.Subscriptions;
                Entries = saved.Entries;
                DataSources = saved.DataSources;
                return;
            }
            foreach (string s in subscriptions)
            {
                string[] parts = s.Split(':');
                Subscription sub = new Subscription { Id = NewId(), Name = parts[0], Expired = parts.Length > 1 && parts[1] == "expired" };
                sub.TemplatesFolder = AddFolder(sub.Id, null, "Templates").Id;
                sub.ReportsFolder = AddFolder(sub.Id, null, "Reports").Id;
                Subscriptions.Add(sub);
            }
            Save();
        }

        public static string NewId() => Guid.NewGuid().ToString("N");

        public void Save() => File.WriteAllText(indexFile, JsonSerializer.Serialize(this, Options));

        public string ContentFile(string id) => Path.Combine(Folder, "files", id);

        public Entry AddFolder(string subscriptionId, string parentId, string name)
        {
            Entry e = new Entry { Id = NewId(), Name = name, IsFolder = true, ParentId = parentId, SubscriptionId = subscriptionId, EditedTime = DateTime.UtcNow };
            Entries.Add(e);
            return e;
        }

        public Entry Find(string id, bool folder) => Entries.FirstOrDefault(e => e.Id == id && e.IsFolder == folder);

        /// <summary>Removes an entry, and a folder's whole content with it.</summary>
        public void Remove(Entry entry)
        {
            foreach (Entry child in Entries.Where(e => e.ParentId == entry.Id).ToList())
                Remove(child);
            Entries.Remove(entry);
            if (!entry.IsFolder)
                File.Delete(ContentFile(entry.Id));
        }
    }
}
