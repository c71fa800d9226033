// Starts the report web service: hosts ReportService over HTTP (WebHttp) at the address of the
// setting FastReport.ServiceUrl (or the first argument) until the process is stopped. The
// service reads its other FastReport.* settings from this program's config file.
using System;
using System.Configuration;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Threading;

namespace FastReport.Service
{
    internal static class Program
    {
        private static void Main(string[] args)
        {
            Uri address = new Uri(args.Length > 0 ? args[0] : ConfigurationManager.AppSettings["FastReport.ServiceUrl"]);
            WebServiceHost host = new WebServiceHost(typeof(ReportService), address);
            // prepared reports and templates are posted whole: allow bodies up to 64 MB
            host.AddServiceEndpoint(typeof(IFastReportService), new WebHttpBinding { MaxReceivedMessageSize = 64 << 20 }, "");
            host.Description.Behaviors.Add(new WebFaultBehavior());
            host.Open();
            Console.WriteLine("Report service listening at " + address);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
