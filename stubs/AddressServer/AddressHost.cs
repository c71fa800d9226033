// Stand-in for the address service of 017 (IT.Address): starts the WCF net.tcp host on this machine.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Threading;
using IT.Address.Common;

namespace AddressServer
{
    public static class AddressHost
    {
        /// <summary>
        /// Opens the address service at uri (net.tcp://127.0.0.1:port/Address) over the data file,
        /// which saves are written back to. Close the host to stop it.
        /// </summary>
        public static ServiceHostBase Start(string uri, string dataFile)
        {
            AddrServer.Store = new AddressStore(dataFile);
            var host = new Host();
            var binding = new NetTcpBinding(SecurityMode.None) { MaxReceivedMessageSize = int.MaxValue };
            host.AddServiceEndpoint(typeof(IAddrService).FullName, binding, uri);
            host.Open();
            return host;
        }

        /// <summary>
        /// Mono's ServiceHost recurses without end when it reads a service type whose contract
        /// inherits plain interfaces (IServerBase : IDisposable, ILogger), so the description is
        /// built here from the contract alone.
        /// </summary>
        private class Host : ServiceHostBase
        {
            public Host() { InitializeDescription(new UriSchemeKeyedCollection()); }

            protected override ServiceDescription CreateDescription(out IDictionary<string, ContractDescription> implementedContracts)
            {
                var sd = new ServiceDescription { ServiceType = typeof(AddrServer), Name = "AddrServer", Namespace = "http://tempuri.org/" };
                sd.Behaviors.Add((ServiceBehaviorAttribute)Attribute.GetCustomAttribute(typeof(AddrServer), typeof(ServiceBehaviorAttribute)));
                var cd = ContractDescription.GetContract(typeof(IAddrService));
                implementedContracts = new Dictionary<string, ContractDescription> { { cd.ConfigurationName, cd } };
                return sd;
            }
        }

        /// <summary> AddressServer.exe [uri [dataFile]]; the defaults are in AddressServer.exe.config. </summary>
        public static void Main(string[] args)
        {
            var uri = args.Length > 0 ? args[0] : ConfigurationManager.AppSettings["AddressServerUri"];
            var file = args.Length > 1 ? args[1]
                : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings["DataFile"]);
            Start(uri, file);
            Console.WriteLine("Address server at {0}, data {1}", uri, file);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
