using System;
using System.Configuration;
using System.IO;
using System.ServiceModel;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace IT.Address.Tests
{
    /// <summary>
    /// Starts the address server in-process on a copy of its data file in a temp folder, at the
    /// address the test config gives FactoryHelper.
    /// </summary>
    public sealed class ServerFixture : IDisposable
    {
        private readonly System.ServiceModel.ServiceHostBase host;
        public string Dir { get; private set; }

        public ServerFixture()
        {
            Dir = Path.Combine(Path.GetTempPath(), "it-address-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Dir);
            var file = Path.Combine(Dir, "address-data.xml");
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "address-data.xml"), file);
            host = AddressServer.AddressHost.Start(ConfigurationManager.AppSettings["AddressServerUri"], file);
        }

        public void Dispose()
        {
            host.Abort();
            Directory.Delete(Dir, true);
        }
    }

    [CollectionDefinition("server")]
    public class ServerCollection : ICollectionFixture<ServerFixture> { }
}
