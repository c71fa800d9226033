// The data types of the report web service: export formats (gears), stored reports, the request
// that runs a stored report, and the error body of a fault.
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FastReport.Service
{
    /// <summary>An export format the service offers: its name (PDF, XLSX, ...), file extension, MIME type and export properties.</summary>
    [DataContract]
    public class GearItem
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Extension { get; set; }

        [DataMember]
        public string MimeType { get; set; }

        [DataMember]
        public Dictionary<string, string> Properties { get; set; }
    }

    /// <summary>A stored report: its path below the reports folder, its ID (a hash of the path), name, description and parameter values.</summary>
    [DataContract]
    public class ReportItem
    {
        [DataMember]
        public string ID { get; set; }

        [DataMember]
        public string Path { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public Dictionary<string, string> Parameters { get; set; }
    }

    /// <summary>Runs a stored report and exports it with a gear.</summary>
    [DataContract]
    public class ReportRequest
    {
        [DataMember]
        public ReportItem Report { get; set; }

        [DataMember]
        public GearItem Gear { get; set; }
    }

    /// <summary>The body of a fault: its cause and an <see cref="ErrorType"/> code.</summary>
    [DataContract]
    public class ErrorHandler
    {
        [DataMember]
        public string Cause { get; set; }

        [DataMember]
        public int ErrorCode { get; set; }
    }

    /// <summary>The error codes of the service's faults.</summary>
    public enum ErrorType
    {
        BadInpuData = 1,
        ExportError = 2,
        UploadDisabled = 3,
        UploadDirNotFound = 4,
        UploadEmptyData = 5,
        UploadError = 6,
        FileNotFound = 7,
        ImageWrongParameters = 8,
        ImageExportError = 9,
        DirectoryNotFound = 10,
        DirectoryListError = 11,
        WrongReportGear = 12,
        ReportExecutionError = 13
    }
}
