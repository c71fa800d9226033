// Stand-in for System.ServiceModel.Web.WebFaultException<T> of .NET Framework's WCF, which Mono's
// WCF lacks (a method that throws it cannot even be compiled by Mono's JIT). It is a
// FaultException<T> that carries an HTTP status; WebFaultBehavior, which the host adds, turns it
// into a reply with that status and the detail as its JSON body. Other errors stay internal
// service faults (500).
using System;
using System.Collections.ObjectModel;
using System.Net;
using System.Runtime.Serialization.Json;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Web;

namespace System.ServiceModel.Web
{
    public class WebFaultException<T> : FaultException<T>
    {
        public WebFaultException(T detail, HttpStatusCode statusCode) : base(detail)
        {
            StatusCode = statusCode;
        }

        public HttpStatusCode StatusCode { get; private set; }
    }
}

namespace FastReport.Service
{
    /// <summary>Replies to a WebFaultException with its status code and its detail as JSON.</summary>
    public class WebFaultBehavior : IServiceBehavior, IErrorHandler
    {
        public bool HandleError(Exception error) => true;

        public void ProvideFault(Exception error, MessageVersion version, ref Message fault)
        {
            Type type = error.GetType();
            if (!type.IsGenericType || type.GetGenericTypeDefinition() != typeof(WebFaultException<>))
                return;
            object detail = type.GetProperty("Detail").GetValue(error);
            fault = Message.CreateMessage(version, null, detail, new DataContractJsonSerializer(detail.GetType()));
            fault.Properties[WebBodyFormatMessageProperty.Name] = new WebBodyFormatMessageProperty(WebContentFormat.Json);
            HttpResponseMessageProperty response = new HttpResponseMessageProperty { StatusCode = (HttpStatusCode)type.GetProperty("StatusCode").GetValue(error) };
            response.Headers[HttpResponseHeader.ContentType] = "application/json";
            fault.Properties[HttpResponseMessageProperty.Name] = response;
        }

        public void ApplyDispatchBehavior(ServiceDescription description, ServiceHostBase host)
        {
            foreach (ChannelDispatcher dispatcher in host.ChannelDispatchers)
                dispatcher.ErrorHandlers.Insert(0, this);
        }

        public void AddBindingParameters(ServiceDescription description, ServiceHostBase host, Collection<ServiceEndpoint> endpoints, BindingParameterCollection parameters) { }

        public void Validate(ServiceDescription description, ServiceHostBase host) { }
    }
}
