// The report web service's contract: REST operations over HTTP (WebHttp). Exports take a
// prepared report (.fpx) as the POST body (raw, or as the file of a multipart form) or name one
// stored on the server by its uuid; results are the exported files. Lists come as JSON, or as
// XML from the operations whose names end in Xml. (A folder is passed as a query value, not as a
// "{*path}" wildcard, which Mono's WCF fills with the whole path.)
using System.Collections.Generic;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace FastReport.Service
{
    [ServiceContract]
    public interface IFastReportService
    {
        // a posted prepared report exported to a format

        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "fpx")]
        Stream GetFPX(Stream preparedReport);

        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "pdf")]
        Stream GetPDF(Stream preparedReport);

        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "xlsx")]
        Stream GetXLSX(Stream preparedReport);

        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "docx")]
        Stream GetDOCX(Stream preparedReport);

        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "pptx")]
        Stream GetPPTX(Stream preparedReport);

        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "ods")]
        Stream GetODS(Stream preparedReport);

        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "odt")]
        Stream GetODT(Stream preparedReport);

        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "mht")]
        Stream GetMHT(Stream preparedReport);

        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "csv")]
        Stream GetCSV(Stream preparedReport);

        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "dbf")]
        Stream GetDBF(Stream preparedReport);

        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "xml")]
        Stream GetXML(Stream preparedReport);

        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "txt")]
        Stream GetTXT(Stream preparedReport);

        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "rtf")]
        Stream GetRTF(Stream preparedReport);

        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "html")]
        Stream GetHTML(Stream preparedReport);

        // a stored prepared report exported to a format

        [OperationContract]
        [WebGet(UriTemplate = "fpx/{uuid}")]
        Stream GetFPXByUUID(string uuid);

        [OperationContract]
        [WebGet(UriTemplate = "pdf/{uuid}")]
        Stream GetPDFByUUID(string uuid);

        [OperationContract]
        [WebGet(UriTemplate = "xlsx/{uuid}")]
        Stream GetXLSXByUUID(string uuid);

        [OperationContract]
        [WebGet(UriTemplate = "docx/{uuid}")]
        Stream GetDOCXByUUID(string uuid);

        [OperationContract]
        [WebGet(UriTemplate = "pptx/{uuid}")]
        Stream GetPPTXByUUID(string uuid);

        [OperationContract]
        [WebGet(UriTemplate = "ods/{uuid}")]
        Stream GetODSByUUID(string uuid);

        [OperationContract]
        [WebGet(UriTemplate = "odt/{uuid}")]
        Stream GetODTByUUID(string uuid);

        [OperationContract]
        [WebGet(UriTemplate = "mht/{uuid}")]
        Stream GetMHTByUUID(string uuid);

        [OperationContract]
        [WebGet(UriTemplate = "csv/{uuid}")]
        Stream GetCSVByUUID(string uuid);

        [OperationContract]
        [WebGet(UriTemplate = "dbf/{uuid}")]
        Stream GetDBFByUUID(string uuid);

        [OperationContract]
        [WebGet(UriTemplate = "xml/{uuid}")]
        Stream GetXMLByUUID(string uuid);

        [OperationContract]
        [WebGet(UriTemplate = "txt/{uuid}")]
        Stream GetTXTByUUID(string uuid);

        [OperationContract]
        [WebGet(UriTemplate = "rtf/{uuid}")]
        Stream GetRTFByUUID(string uuid);

        [OperationContract]
        [WebGet(UriTemplate = "html/{uuid}")]
        Stream GetHTMLByUUID(string uuid);

        [OperationContract]
        [WebGet(UriTemplate = "about", ResponseFormat = WebMessageFormat.Json)]
        string About();

        // prepared reports stored on the server

        [OperationContract]
        [WebGet(UriTemplate = "prepared/check/{uuid}", ResponseFormat = WebMessageFormat.Json)]
        bool CheckPreparedReport(string uuid);

        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "prepared", ResponseFormat = WebMessageFormat.Json)]
        string PutPreparedReport(Stream preparedReport);

        /// <summary>Prepares a posted report template (.frx) and stores the prepared report.</summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "report/put", ResponseFormat = WebMessageFormat.Json)]
        string PutReport(Stream report);

        [OperationContract]
        [WebGet(UriTemplate = "prepared/{uuid}")]
        Stream GetPreparedByUUID(string uuid);

        [OperationContract]
        [WebGet(UriTemplate = "logo/{uuid}")]
        Stream GetLogoByUUIDFixed(string uuid);

        [OperationContract]
        [WebGet(UriTemplate = "logo/{uuid}/{width}/{height}")]
        Stream GetLogoByUUID(string uuid, string width, string height);

        /// <summary>Echoes the posted body (the file of a multipart form).</summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "test")]
        Stream GetTest(Stream preparedReport);

        // export formats and stored reports

        [OperationContract]
        [WebGet(UriTemplate = "gears", ResponseFormat = WebMessageFormat.Json)]
        List<GearItem> GetGearList();

        [OperationContract]
        [WebGet(UriTemplate = "gears/xml", ResponseFormat = WebMessageFormat.Xml)]
        List<GearItem> GetGearListXml();

        [OperationContract]
        [WebGet(UriTemplate = "reports", ResponseFormat = WebMessageFormat.Json)]
        List<ReportItem> GetReportsList();

        [OperationContract]
        [WebGet(UriTemplate = "reports/xml", ResponseFormat = WebMessageFormat.Xml)]
        List<ReportItem> GetReportsListXml();

        [OperationContract]
        [WebGet(UriTemplate = "reports/path?path={path}", ResponseFormat = WebMessageFormat.Json)]
        List<ReportItem> GetReportsListByPath(string path);

        [OperationContract]
        [WebGet(UriTemplate = "reports/xml/path?path={path}", ResponseFormat = WebMessageFormat.Xml)]
        List<ReportItem> GetReportsListByPathXml(string path);

        /// <summary>Runs a stored report (by its ID) and returns the prepared report.</summary>
        [OperationContract]
        [WebGet(UriTemplate = "report/{id}")]
        Stream GetPreparedReportByID(string id);

        /// <summary>Runs a stored report and exports it: the request as JSON.</summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "report", RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
        Stream GetReport(ReportRequest request);

        /// <summary>Runs a stored report and exports it: the request as XML.</summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "report/xml", RequestFormat = WebMessageFormat.Xml, BodyStyle = WebMessageBodyStyle.Bare)]
        Stream GetReportXml(ReportRequest request);
    }
}
