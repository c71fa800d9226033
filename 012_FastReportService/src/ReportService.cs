/*
 * Serves FastReport reports over a WCF web interface and turns report data into downloadable
 * files. Three routes meet in PrepareOutput, which switches on an upper-case format name. A
 * prepared report posted in the body is converted directly. One stored earlier under a GUID is
 * read back from the prepared-report folder and either converted the same way or drawn as a PNG
 * thumbnail. A .frx template from the reports folder is run with request parameters and then
 * exported. Uploaded streams pass through PreparePostStream, which unwraps a multipart file part
 * when one is present. Apart from FastReport's static Config.WebMode, which each load path sets,
 * state lives in appSettings and in the prepared-report folder, where last write times decide when
 * stored files expire.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Data;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Web;
using System.Text;
using FastReport;
using System.Linq;
using System.Net;
using FastReport.Export;
using FastReport.Export.RichText;
using FastReport.Export.Text;
using FastReport.Export.Xml;
using FastReport.Export.Dbf;
using FastReport.Export.Csv;
using FastReport.Export.Mht;
using FastReport.Export.Odf;
using FastReport.Export.OoXML;
using FastReport.Export.Pdf;
using FastReport.Export.Html;
using FastReport.Export.Image;
using FastReport.Utils;
using System.Web.Hosting;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

namespace FastReport.Service
{
    /// <summary>
    /// Holds no instance fields. Each operation reads its settings from appSettings
    /// (FastReport.PreparedPath, FastReport.ReportsPath, FastReport.PreparedCleanupDelay,
    /// FastReport.ConnectionStringName, FastReport.Gear) and works on the files in those folders,
    /// so an instance carries no per-request state.
    /// </summary>
    public class ReportService : IFastReportService
    {
        #region Export

        /// <summary>
        /// Shared body of the format endpoints. It reads the request body (raw or multipart) into
        /// memory and loads it as an already prepared report. It then exports it in the named
        /// format, using only the default properties from GetDefaultProp: zoom 1.0, all pages. A
        /// null or empty body gives a 400 BadInpuData error. Any exception while loading or
        /// exporting becomes a 500 ExportError whose Cause is the exception message.
        /// </summary>
        private Stream Export(Stream preparedReport, string format)
        {
            MemoryStream PreparedInput = PreparePostStream(preparedReport);         // Метод принимает вызовы POST и PUT. Мы пока только POST. По этому такой костыль
            MemoryStream output = new MemoryStream();
            // PreparePostStream returns an empty stream for a null body, so a missing body and an
            // empty body both fail this test and end in the 400 branch.
            if (preparedReport != null && PreparedInput.Length > 0)
            {
                using (Report r = new Report())
                {
                    // Config.WebMode is a static FastReport setting, not a per-report one. Every
                    // path in this class sets it to true just before loading a report.
                    Config.WebMode = true;
                    try
                    {
                        r.LoadPrepared(PreparedInput);
                        GearItem gear = new GearItem();
                        // Upper-casing lets PrepareOutput's case-sensitive switch match. A name
                        // the switch doesn't know writes nothing, and the caller then receives an
                        // empty stream instead of an error.
                        gear.Name = format.ToUpper();
                        gear.Properties = GetDefaultProp();
                        PrepareOutput(gear, r, output);
                    }
                    catch (Exception ex)
                    {
                        throw new WebFaultException<ErrorHandler>(new ErrorHandler() { Cause = ex.Message, ErrorCode = (int)ErrorType.ExportError }, HttpStatusCode.InternalServerError);
                    }
                    // The exporter leaves the position where it stopped writing. Rewinding makes
                    // whoever reads the returned stream start at the first byte.
                    output.Position = 0;
                }
            }
            else
                throw new WebFaultException<ErrorHandler>(new ErrorHandler() { Cause = "Bad input data", ErrorCode = (int)ErrorType.BadInpuData }, HttpStatusCode.BadRequest);
            return output;
        }
        #endregion

        #region FPX

        /// <summary>
        /// Each format endpoint from here on only forwards the body to Export with a fixed
        /// upper-case name that matches a PrepareOutput case. For FPX this means the posted
        /// prepared report is loaded and saved again in the prepared format.
        /// </summary>
        public Stream GetFPX(Stream preparedReport)
        {
            return Export(preparedReport, "FPX");
        }

        #endregion

        #region PDF

        public Stream GetPDF(Stream preparedReport)
        {
            return Export(preparedReport, "PDF");
        }
        #endregion

        #region XLSX

        public Stream GetXLSX(Stream preparedReport)
        {
            return Export(preparedReport, "XLSX");
        }
        #endregion

        #region DOCX

        public Stream GetDOCX(Stream preparedReport)
        {
            return Export(preparedReport, "DOCX");
        }

        #endregion

        #region PPTX

        public Stream GetPPTX(Stream preparedReport)
        {
            return Export(preparedReport, "PPTX");
        }

        #endregion

        #region ODS

        public Stream GetODS(Stream preparedReport)
        {
            return Export(preparedReport, "ODS");
        }

        #endregion

        #region ODT

        public Stream GetODT(Stream preparedReport)
        {
            return Export(preparedReport, "ODT");
        }

        #endregion

        #region MHT

        public Stream GetMHT(Stream preparedReport)
        {
            return Export(preparedReport, "MHT");
        }

        #endregion

        #region CSV

        public Stream GetCSV(Stream preparedReport)
        {
            return Export(preparedReport, "CSV");
        }

        #endregion

        #region DBF

        public Stream GetDBF(Stream preparedReport)
        {
            return Export(preparedReport, "DBF");
        }

        #endregion

        #region XML

        public Stream GetXML(Stream preparedReport)
        {
            return Export(preparedReport, "XML");
        }

        #endregion

        #region TXT

        public Stream GetTXT(Stream preparedReport)
        {
            return Export(preparedReport, "TXT");
        }

        #endregion

        #region RTF

        public Stream GetRTF(Stream preparedReport)
        {
            return Export(preparedReport, "RTF");
        }

        #endregion

        #region HTML

        public Stream GetHTML(Stream preparedReport)
        {
            return Export(preparedReport, "HTML");
        }

        #endregion

        #region FPX

        /// <summary>
        /// Each ByUUID variant reads a stored prepared report through GetPreparedByUUID and hands
        /// that memory stream to the matching upload endpoint. An unknown id therefore fails with
        /// GetPreparedByUUID's 404 before any export starts, and the stored bytes still go through
        /// PreparePostStream's multipart check.
        /// </summary>
        public Stream GetFPXByUUID(string uuid)
        {
            return GetFPX(GetPreparedByUUID(uuid));
        }

        #endregion

        #region PDF

        public Stream GetPDFByUUID(string uuid)
        {
            return GetPDF(GetPreparedByUUID(uuid));
        }
        #endregion

        #region XLSX

        public Stream GetXLSXByUUID(string uuid)
        {
            return GetXLSX(GetPreparedByUUID(uuid));
        }
        #endregion

        #region DOCX

        public Stream GetDOCXByUUID(string uuid)
        {
            return GetDOCX(GetPreparedByUUID(uuid));
        }
        #endregion

        #region PPTX

        public Stream GetPPTXByUUID(string uuid)
        {
            return GetPPTX(GetPreparedByUUID(uuid));
        }
        #endregion

        #region ODS

        public Stream GetODSByUUID(string uuid)
        {
            return GetODS(GetPreparedByUUID(uuid));
        }

        #endregion

        #region ODT
        public Stream GetODTByUUID(string uuid)
        {
            return GetODT(GetPreparedByUUID(uuid));
        }
        #endregion

        #region MHT

        public Stream GetMHTByUUID(string uuid)
        {
            return GetMHT(GetPreparedByUUID(uuid));
        }

        #endregion

        #region CSV

        public Stream GetCSVByUUID(string uuid)
        {
            return GetCSV(GetPreparedByUUID(uuid));
        }

        #endregion

        #region DBF

        public Stream GetDBFByUUID(string uuid)
        {
            return GetDBF(GetPreparedByUUID(uuid));
        }

        #endregion

        #region XML

        public Stream GetXMLByUUID(string uuid)
        {
            return GetXML(GetPreparedByUUID(uuid));
        }

        #endregion

        #region TXT

        public Stream GetTXTByUUID(string uuid)
        {
            return GetTXT(GetPreparedByUUID(uuid));
        }

        #endregion

        #region RTF

        public Stream GetRTFByUUID(string uuid)
        {
            return GetRTF(GetPreparedByUUID(uuid));
        }

        #endregion

        #region HTML

        public Stream GetHTMLByUUID(string uuid)
        {
            return GetHTML(GetPreparedByUUID(uuid));
        }

        #endregion

        #region Другие методы

        /// <summary>
        /// Appends Config.Version to a fixed label. The version reported is the one the FastReport
        /// Config class exposes.
        /// </summary>
        public String About()
        {
            return "FastReport.NET Service " + Config.Version;
        }
        #endregion

        #region Методы для работы с подготовленными отчетами

        /// <summary>
        /// Reports whether a prepared report with this id is on disk, and does not touch its
        /// timestamp. Unlike GetPreparedByUUID, it therefore does not extend the file's life
        /// against CleanStorage. An empty or invalid id maps to an empty file name, Path.Combine
        /// then yields the folder itself, and File.Exists is false for a directory, so the answer
        /// is false rather than an error.
        /// </summary>
        public bool CheckPreparedReport(string uuid)
        {
            // Only the setting is checked here. A configured but absent folder is not an error for
            // this call; the method simply returns false.
            if (!PreparedPathExists()) //если не определена папка для подготовленных отчетов
                throw new WebFaultException<ErrorHandler>(new ErrorHandler() { Cause = "Upload disabled", ErrorCode = (int)ErrorType.UploadDisabled }, HttpStatusCode.InternalServerError);

            string PreparedPath = GetPreparedPath();
            string PreparedName = GetPreparedFileName(uuid);
            return File.Exists(Path.Combine(PreparedPath, PreparedName));
        }

        /// <summary>
        /// Accepts an already prepared report, either raw or as a multipart file part, and proves
        /// it can be parsed by loading it. Only then are the bytes stored unchanged under a fresh
        /// GUID, which is returned for later ByUUID calls. Errors: no PreparedPath setting gives
        /// 500 UploadDisabled, a missing folder gives 400 UploadDirNotFound, an empty body gives
        /// 400 UploadEmptyData, and unparsable content or a failed write gives 500 UploadError.
        /// </summary>
        public string PutPreparedReport(Stream preparedReport)
        {
            if (!PreparedPathExists()) //если не определена папка для подготовленных отчетов
                throw new WebFaultException<ErrorHandler>(new ErrorHandler() { Cause = "Upload disabled", ErrorCode = (int)ErrorType.UploadDisabled }, HttpStatusCode.InternalServerError);// то возвращаем ошибку
            string uuid = "";
            string preparedPath = GetPreparedPath();

            if (Directory.Exists(preparedPath)) // если папка существует, то работаем дальше
            {
                MemoryStream PreparedInput = PreparePostStream(preparedReport);   // Метод принимает вызовы POST и PUT. Мы пока только POST. По этому такой костыль

                // Same input rule as Export: the call is rejected when the body is null or when
                // nothing is left after multipart extraction.
                if (preparedReport != null && PreparedInput.Length > 0)     // если данные в теле запроса не являются пустыми
                {
                    using (Report r = new Report())
                    {
                        Config.WebMode = true;

                        try
                        {
                            // The validating load reads a separate copy. Whatever LoadPrepared
                            // does with its input stream, PreparedInput still holds the original
                            // bytes for StorePrepared.
                            MemoryStream tempPreparedInput = new MemoryStream();
                            PreparedInput.WriteTo(tempPreparedInput);
                            tempPreparedInput.Position = 0;
                            r.LoadPrepared(tempPreparedInput);      //Downloading from a client's savaed stream to check
                            PreparedInput.Position = 0;
                            // The id is created only after the load succeeded, so a rejected
                            // upload leaves no file behind. StorePrepared removes the hyphens when
                            // it names the file.
                            string newUUID = Guid.NewGuid().ToString();
                            // StorePrepared may first delete expired prepared files from the
                            // folder, and only then writes this one.
                            StorePrepared(newUUID, preparedPath, PreparedInput);
                            uuid = newUUID;
                        }
                        catch (Exception ex)
                        {
                            throw new WebFaultException<ErrorHandler>(new ErrorHandler() { Cause = ex.Message, ErrorCode = (int)ErrorType.UploadError }, HttpStatusCode.InternalServerError);
                        }
                    }
                }
                else
                    throw new WebFaultException<ErrorHandler>(new ErrorHandler() { Cause = "Empty input data", ErrorCode = (int)ErrorType.UploadEmptyData }, HttpStatusCode.BadRequest);
            }
            else
                throw new WebFaultException<ErrorHandler>(new ErrorHandler() { Cause = "Upload directory not found", ErrorCode = (int)ErrorType.UploadDirNotFound }, HttpStatusCode.BadRequest);
            // An empty string is never returned here: every path that leaves uuid empty throws
            // first.
            return uuid;
        }


        /// <summary>
        /// Works like PutPreparedReport, except that the body is a report template. The template is
        /// loaded, run through both preparation phases on the server, and the resulting prepared
        /// report is stored under a new GUID instead of the uploaded template. Unlike GetReport, no
        /// configured connection string and no request parameters are applied; the template's own
        /// data settings are used as they stand.
        /// </summary>
        public string PutReport(Stream report)
        {
            if (!PreparedPathExists()) //если не определена папка для подготовленных отчетов
                throw new WebFaultException<ErrorHandler>(new ErrorHandler() { Cause = "Upload disabled", ErrorCode = (int)ErrorType.UploadDisabled }, HttpStatusCode.InternalServerError);// то возвращаем ошибку
            string uuid = "";
            // Preconditions and error codes are the same as in PutPreparedReport and are checked
            // in the same order: setting, folder, body, then load.
            string preparedPath = GetPreparedPath();

            if (Directory.Exists(preparedPath)) // если папка существует, то работаем дальше
            {
                MemoryStream PreparedInput = PreparePostStream(report);   // Метод принимает вызовы POST и PUT. Мы пока только POST. По этому такой костыль

                if (report != null && PreparedInput.Length > 0)     // если данные в теле запроса не являются пустыми
                {
                    using (Report r = new Report())
                    {
                        Config.WebMode = true;

                        try
                        {
                            PreparedInput.Position = 0;
                            r.Load(PreparedInput);      //Downloading from a client's savaed stream to check
                            // Phase 1 runs before phase 2, the same pair and order GetReport uses.
                            // SavePrepared below writes the pages they produce.
                            r.PreparePhase1();
                            r.PreparePhase2();
                            MemoryStream tempPreparedInput = new MemoryStream();
                            // No rewind is needed after SavePrepared. StorePrepared copies with
                            // MemoryStream.WriteTo, which always writes the whole buffer whatever
                            // the Position is.
                            r.SavePrepared(tempPreparedInput);
                            string newUUID = Guid.NewGuid().ToString();
                            StorePrepared(newUUID, preparedPath, tempPreparedInput);
                            uuid = newUUID;
                        }
                        catch (Exception ex)
                        {
                            throw new WebFaultException<ErrorHandler>(new ErrorHandler() { Cause = ex.Message, ErrorCode = (int)ErrorType.UploadError }, HttpStatusCode.InternalServerError);
                        }
                    }
                }
                else
                    throw new WebFaultException<ErrorHandler>(new ErrorHandler() { Cause = "Empty input data", ErrorCode = (int)ErrorType.UploadEmptyData }, HttpStatusCode.BadRequest);
            }
            else
                throw new WebFaultException<ErrorHandler>(new ErrorHandler() { Cause = "Upload directory not found", ErrorCode = (int)ErrorType.UploadDirNotFound }, HttpStatusCode.BadRequest);
            return uuid;
        }

        /// <summary> Saving prepared report </summary>
        /// <param name="uuid">Unique UUID value</param>
        /// <param name="preparedPath">Path to upload folder</param>
        /// <param name="preparedStream">MemoryStream with prepared report</param>
        private void StorePrepared(string uuid, string preparedPath, MemoryStream preparedStream)
        {
            // This repeats the callers' folder check. If it fails, nothing is written and no error
            // is raised.
            if (Directory.Exists(preparedPath))
            {
                int storageTimeoutMinutes = 0;
                // Every store first tries to expire old prepared files. With PreparedCleanupDelay
                // = 60, .fpx files whose last write is more than 60 minutes old are deleted. The
                // last argument, 1, limits the scan to about once a minute through the FRS-touch
                // marker in CleanStorage. A missing or non-numeric setting skips cleanup, and
                // CleanStorage ignores 0 or negative values.
                if (int.TryParse(ConfigurationManager.AppSettings["FastReport.PreparedCleanupDelay"], out storageTimeoutMinutes))
                    CleanStorage(preparedPath, "*.fpx", storageTimeoutMinutes, 1);

                string preparedFileName = GetPreparedFileName(uuid);
                // FileMode.Create overwrites an existing file of the same name. Because each call
                // uses a fresh GUID, two uploads only share a name if their GUIDs collide.
                using (FileStream file = new FileStream(Path.Combine(preparedPath, preparedFileName), FileMode.Create))
                {
                    preparedStream.WriteTo(file);
                }
            }
        }

        /// <summary>
        /// Cleans the storage from old files (files older than allowed timeout)
        /// </summary>
        /// <param name="FileStoragePath">Path to storage folder</param>
        /// <param name="maskStorage">File mask for cleaning (e.g. "*.fpx")</param>
        /// <param name="StorageTimeoutInMinutes">Files older than the time set are deleted</param>
        /// <param name="CleanupInMinutes">Time for file storage check in minutes</param>
        /// <returns>Count of remaining files in the folder</returns>
        private int CleanStorage(string FileStoragePath, string maskStorage,
            int StorageTimeoutInMinutes, int CleanupInMinutes)
        {
            // The marker file records, through its last write time, when the last sweep ran. With
            // the *.fpx mask that StorePrepared passes, the marker itself is never a deletion
            // candidate because it has no extension.
            string Path2Check = System.IO.Path.Combine(FileStoragePath, "FRS-touch");
            int filesCnt = 0;

            // All four conditions must hold. Otherwise nothing is touched and 0 is returned, which
            // is also what happens when cleanup is switched off with a zero timeout.
            if ((StorageTimeoutInMinutes > 0) & (CleanupInMinutes > 0) &
                (!string.IsNullOrEmpty(FileStoragePath)) &
                (Directory.Exists(FileStoragePath)))
            {
                // checking the time of the last storage cleanup
                if (File.Exists(Path2Check))
                {
                    // Example with CleanupInMinutes = 1 and the marker last written at 10:00:00. A
                    // call at 10:00:40 compares against 10:01:00 and skips the sweep. A call at
                    // 10:01:05 passes, restamps the marker and sweeps.
                    DateTime fileData = File.GetLastWriteTime(Path2Check);
                    if (DateTime.Now > fileData.AddMinutes(CleanupInMinutes))
                    {
                        // determining the main steps taken so as to prevent thread 
                        // conflicts (processing the same files simultaneously)
                        File.SetLastWriteTime(Path2Check, DateTime.Now);
                        // The marker is restamped before this loop, so a concurrent request
                        // arriving during the sweep sees a fresh time and skips. Each file is
                        // judged by its own last write time, which GetPreparedByUUID refreshes on
                        // every read. Example: with a 60-minute timeout and a last read at 09:30,
                        // the file goes at the first sweep after 10:30.
                        foreach (string file in Directory.GetFiles(FileStoragePath, maskStorage))
                            try
                            {
                                if (DateTime.Now > File.GetLastWriteTime(file).AddMinutes(StorageTimeoutInMinutes))
                                    File.Delete(file);
                            }
                            catch { } // NOTE: several threads are cleaning the storage - some
                        // files might not be found because of the simultaneous calls
                    }
                }
                else
                { // creating a file to check when executing the cleanup process
                    // The first call only creates the marker and performs no sweep. The first
                    // sweep can happen once the marker is older than CleanupInMinutes.
                    using (File.Create(Path2Check))
                    { } // so as to close the thread
                }

                // checking the folder for cached files
                filesCnt = Directory.GetFiles(FileStoragePath, maskStorage).Length;
            }

            // Returns 0 whenever the guard failed, even if the folder holds matching files.
            // StorePrepared discards this value.
            return filesCnt;
        }

        /// <summary>
        /// Return file name for prepared report.
        /// </summary>
        /// <param name="uuid">UUID a report hash.</param>
        /// <returns>File name.</returns>
        private string GetPreparedFileName(string uuid)
        {
            // Example: "ab12-cd34" becomes "ab12cd34.fpx", the form StorePrepared writes, so a
            // lookup matches whether or not the caller keeps the hyphens. A null or empty id gives
            // an empty name, which the callers' Path.Combine turns into the folder path itself.
            if (!string.IsNullOrEmpty(uuid))
            {
                string name = uuid.Replace("-", "");
                // Any character listed by Path.GetInvalidFileNameChars, which includes directory
                // separators, makes the whole name empty. An id therefore cannot name a file in
                // another folder, and callers end with not-found or false.
                if (name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
                    return string.Empty;
                return name + ".fpx";
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// Checks prepared report storage is set.
        /// </summary>
        /// <returns>True if storage is set.</returns>
        private bool PreparedPathExists()
        {
            // Only checks that the setting is present and non-empty, not that the folder exists.
            // The upload methods check Directory.Exists themselves.
            return !string.IsNullOrEmpty(ConfigurationManager.AppSettings["FastReport.PreparedPath"]);
        }

        /// <summary>
        /// Checks reports storage is set.
        /// </summary>
        /// <returns>True if storage is set.</returns>
        private bool ReportsPathExists()
        {
            return !string.IsNullOrEmpty(ConfigurationManager.AppSettings["FastReport.ReportsPath"]);
        }

        /// <summary>
        /// Gets full path to prepared report storage.
        /// </summary>
        /// <returns>Path to prepared reports storage.</returns>
        private string GetPreparedPath()
        {
            // A virtual path such as ~/App_Data/Prepared is mapped to a physical folder by the
            // hosting environment. When MapPath gives null or empty, the setting is used as
            // written.
            String updatePath = ConfigurationManager.AppSettings["FastReport.PreparedPath"];
            String remapPath = HostingEnvironment.MapPath(updatePath);
            if (String.IsNullOrEmpty(remapPath))
                remapPath = updatePath;
            return remapPath;
        }

        /// <summary>
        /// Uses the same mapping and fallback as GetPreparedPath, applied to the
        /// FastReport.ReportsPath setting.
        /// </summary>
        private string GetReportsPath()
        {
            String updatePath = ConfigurationManager.AppSettings["FastReport.ReportsPath"];
            String remapPath = HostingEnvironment.MapPath(updatePath);
            if (String.IsNullOrEmpty(remapPath))
                remapPath = updatePath;
            return remapPath;
        }

        /// <summary>
        /// Gets prepared report data stream by UUID.
        /// </summary>
        /// <param name="uuid">Report hash as a string.</param>
        /// <returns>MemoryStream for arbitrary wcf method.</returns>
        public Stream GetPreparedByUUID(string uuid)
        {
            if (!PreparedPathExists()) //если не определена папка для подготовленных отчетов
                throw new WebFaultException<ErrorHandler>(new ErrorHandler() { Cause = "Upload disabled", ErrorCode = (int)ErrorType.UploadDisabled }, HttpStatusCode.InternalServerError);// то возвращаем ошибку

            String preparedPath = GetPreparedPath();
            String preparedFileName = GetPreparedFileName(uuid);      // Получаем имя файла
            string preparedFileFullPath = Path.Combine(preparedPath, preparedFileName);

            MemoryStream ReportOutput = new MemoryStream();           // Место для полученного потока (результата выполнения метода)
            // An empty name from GetPreparedFileName makes the full path the folder itself, and
            // File.Exists is false for a directory. Bad or unknown ids therefore end in the 404
            // FileNotFound branch.
            if (File.Exists(preparedFileFullPath))
            {
                // This restamp keeps a stored report alive. CleanStorage deletes by last write
                // time, so every fetch restarts the expiry countdown.
                File.SetLastWriteTime(preparedFileFullPath, DateTime.Now);                // Обновляем время обращения к файлу
                // The file is copied whole into memory and closed before returning. The caller
                // gets a memory copy, and later exports of it never touch the file.
                using (FileStream file = new FileStream(preparedFileFullPath, FileMode.Open))
                {
                    file.CopyTo(ReportOutput);
                    ReportOutput.Position = 0;
                }
            }
            else
                throw new WebFaultException<ErrorHandler>(new ErrorHandler() { Cause = "File not found", ErrorCode = (int)ErrorType.FileNotFound }, HttpStatusCode.NotFound);          // Если не находит файл, то и ошибка, соответственно
            return ReportOutput;
        }

        /// <summary>
        /// Returns standard 200x200 thumbnail in PNG format.
        /// </summary>
        /// <param name="uuid">Report hash as a string.</param>
        /// <returns>Stream as a MemoryStream.</returns>
        public Stream GetLogoByUUIDFixed(string uuid)
        {
            return GetLogoByUUID(uuid, "200", "200"); //дефолтный лого 200*200
        }

        /// <summary>
        /// Returns thumbnail in PNG format.
        /// </summary>
        /// <param name="uuid">Report hash as a string.</param>
        /// <param name="width">Requested width in pixels.</param>
        /// <param name="height">Requested height in pixels.</param>
        /// <returns></returns>
        public Stream GetLogoByUUID(string uuid, string width, string height)
        {
            // Renders only page 1 of the stored prepared report to PNG at 96 dpi, then scales it
            // to fit inside width × height while keeping the aspect ratio. The result is therefore
            // usually smaller than requested in one dimension. A non-integer width or height gives
            // 400 ImageWrongParameters before any report is read.
            int intW, intH;
            MemoryStream ReportOutput = new MemoryStream();           // Место для полученного потока (результата выполнения метода)

            if (Int32.TryParse(width, out intW) && Int32.TryParse(height, out intH))
            {
                // This call sits outside the try, so its 500 UploadDisabled or 404 FileNotFound
                // errors reach the client as they are instead of being wrapped as
                // ImageExportError.
                Stream preparedReport = GetPreparedByUUID(uuid);        // Словили подготовленный отчет
                using (Report r = new Report())
                {
                    Config.WebMode = true;
                    try
                    {
                        r.LoadPrepared(preparedReport);     // Загрузка подготовленного отчета
                        MemoryStream PictureExportStream = new MemoryStream(); // Экспортируем результат в PNG

                        ImageExport ie = new ImageExport();
                        ie.ImageFormat = ImageExportFormat.Png;
                        // At 96 dpi the bitmap size in pixels equals the page size in screen
                        // pixels; for an A4 page that is about 794×1123.
                        ie.Resolution = 96;
                        ie.PageRange = PageRange.PageNumbers;
                        // PageNumbers mode with "1" limits the export to the first page, so a
                        // report with many pages still yields a single image.
                        ie.PageNumbers = "1";
                        r.Export(ie, PictureExportStream); //сохранили в поток

                        PictureExportStream.Position = 0; // Масштабируем картинку под желаемые размеры
                        ResizePNG(PictureExportStream, ReportOutput, intW, intH);
                    }
                    catch (Exception ex)
                    {
                        throw new WebFaultException<ErrorHandler>(new ErrorHandler() { Cause = ex.Message, ErrorCode = (int)ErrorType.ImageExportError }, HttpStatusCode.InternalServerError);
                    }

                    ReportOutput.Position = 0;
                }
            }
            else
                throw new WebFaultException<ErrorHandler>(new ErrorHandler() { Cause = "Wrong width or height", ErrorCode = (int)ErrorType.ImageWrongParameters }, HttpStatusCode.BadRequest);

            return ReportOutput;
        }

        /// <summary>
        /// Resize PNG format
        /// </summary>
        /// <param name="sourceStream">Source PNG stream</param>
        /// <param name="targetStream">Resized stream</param>
        /// <param name="maxWidth">Max width</param>
        /// <param name="maxHeight">Max height</param>
        private void ResizePNG(Stream sourceStream, Stream targetStream, int maxWidth, int maxHeight)
        {
            // Scales by the smaller of the two ratios so the whole page fits the box. Example:
            // 794×1123 into 200×200 gives ratios 0.2519 and 0.1781; 0.1781 wins, and the result is
            // 141×200. A source smaller than the box is scaled up in the same way.
            Bitmap sourceBitmap = new Bitmap(sourceStream);

            float widthRatio = (float)maxWidth / (float)sourceBitmap.Width;
            float heightRatio = (float)maxHeight / (float)sourceBitmap.Height;
            float scaleRatio = System.Math.Min(widthRatio, heightRatio);

            int newWidth = (int)System.Math.Round(sourceBitmap.Width * scaleRatio);
            int newHeight = (int)System.Math.Round(sourceBitmap.Height * scaleRatio);

            // Format24bppRgb has no alpha channel, so the thumbnail is opaque. A zero or negative
            // requested size gives a zero or negative dimension, which makes this constructor
            // throw; GetLogoByUUID reports that as a 500 ImageExportError.
            Bitmap newImage = new Bitmap(newWidth, newHeight, PixelFormat.Format24bppRgb);
            using (Graphics graph = Graphics.FromImage(newImage))
            {
                graph.CompositingQuality = CompositingQuality.HighQuality;
                graph.InterpolationMode = InterpolationMode.HighQualityBicubic;
                // High-quality compositing, bicubic interpolation and smoothing trade speed for a
                // less jagged downscale of text and lines.
                graph.SmoothingMode = SmoothingMode.HighQuality;
                graph.DrawImage(sourceBitmap, 0, 0, newWidth, newHeight);
            }
            // The PNG is written into the caller's stream and leaves its position at the end.
            // GetLogoByUUID rewinds it afterwards.
            newImage.Save(targetStream, System.Drawing.Imaging.ImageFormat.Png);
        }

        private void Write(Stream stream, string line) // Метод для записи
        {
            var data = System.Text.Encoding.UTF8.GetBytes(line);
            stream.Write(data, 0, data.Length);
        }


        /// <summary>
        /// Returns exactly what PreparePostStream extracts from the body. This makes it possible to
        /// see whether a multipart upload is unwrapped or passed through raw.
        /// </summary>
        public Stream GetTest(Stream preparedReport)
        {
            return (PreparePostStream(preparedReport));
        }

        /// <summary>
        /// Buffers the whole body in memory first, so the multipart parser and the raw fallback
        /// both see the same bytes. If the parser reports success, the result becomes its extracted
        /// file bytes. Otherwise the raw body is used as is, so both a plain POST of the file and a
        /// form upload work. A null body yields an empty stream, which every caller treats as
        /// missing input.
        /// </summary>
        private MemoryStream PreparePostStream(Stream preparedReport)
        {
            MemoryStream result = new MemoryStream();

            if (preparedReport != null)
            {
                preparedReport.CopyTo(result);
                result.Position = 0;

                // Разбираем multipart данные
                MultipartParser parser = new MultipartParser(result);

                if (parser.Success)
                    result = new MemoryStream(parser.FileContents);
                else
                    result.Position = 0;
            }
            return result;
        }

        #endregion

        /// <summary>
        /// Same operation as GetReport under a second entry point; it returns the same stream.
        /// </summary>
        public Stream GetReportXml(ReportRequest request)
        {
            return GetReport(request);
        }

        /// <summary>
        /// Prepare report and export it in one step.
        /// </summary>
        /// <param name="request">Request object.</param>
        /// <returns>Stream as a MemoryStream.</returns>
        public Stream GetReport(ReportRequest request)
        {
            // Runs a .frx template from the reports folder from start to finish. It resolves
            // ri.Path under the reports root, applies the request parameters and, when configured,
            // a connection string. It then prepares the report and exports it through
            // PrepareOutput with the request's gear. Any exception inside the try reaches the
            // client as a 500 ReportExecutionError carrying its message.
            ReportItem ri = request.Report;
            GearItem gi = request.Gear;
            MemoryStream output = new MemoryStream();
            try
            {
                string root = GetReportsPath();
                // GetFullPath collapses segments such as "..", so the access check compares the
                // real target. Example: root C:\Reports with Path "..\Other\x.frx" resolves to
                // C:\Other\x.frx, which CheckReportAccess rejects.
                string fullPath = Path.GetFullPath(Path.Combine(root, ri.Path));
                if (ri != null && gi != null && CheckReportAccess(fullPath, root))
                {
                    using (Report report = new Report())
                    {
                        Config.WebMode = true;
                        report.Load(fullPath);
                        // Проверяем на наличие параметров
                        // Specify parameters if needed
                        if (ri.Parameters != null)
                        {
                            foreach (var item in ri.Parameters)
                            {
                                // Each request parameter is set by name, with its value passed as
                                // the string received in the request.
                                report.SetParameterValue(item.Key, item.Value);
                            }
                        }

                        string connectionStringName = ConfigurationManager.AppSettings["FastReport.ConnectionStringName"];
                        string connectionString = null;
                        if (!string.IsNullOrEmpty(connectionStringName))
                        {
                            // FastReport.ConnectionStringName names an entry in the
                            // connectionStrings section. For a name with no such entry the indexer
                            // returns null and the .ConnectionString access throws, which the
                            // catch reports as ReportExecutionError.
                            connectionString = ConfigurationManager.ConnectionStrings[connectionStringName].ConnectionString;
                        }

                        if (!string.IsNullOrEmpty(connectionString))
                        {
                            foreach (FastReport.Data.DataConnectionBase item in report.Dictionary.Connections)
                            {
                                item.ConnectionString = connectionString;
                                // Only the first connection in the report's dictionary receives
                                // the configured string, because the break stops after one. In a
                                // report with several connections, the others keep their own
                                // strings.
                                break;
                            }
                        }

                        // Готовим данные для экспорта
                        report.PreparePhase1();
                        // Both phases run before PrepareOutput, which saves or exports the pages
                        // they build.
                        report.PreparePhase2();
                        // A gear name PrepareOutput doesn't recognise leaves output empty, and the
                        // client gets a zero-length response rather than an error.
                        PrepareOutput(gi, report, output);
                    }
                }
                else
                    throw new WebFaultException<ErrorHandler>(new ErrorHandler() { Cause = "Wrong report or gear", ErrorCode = (int)ErrorType.WrongReportGear }, HttpStatusCode.InternalServerError);
            }
            catch (Exception ex)
            {
                throw new WebFaultException<ErrorHandler>(new ErrorHandler() { Cause = ex.Message, ErrorCode = (int)ErrorType.ReportExecutionError }, HttpStatusCode.InternalServerError);
            }
            output.Position = 0;
            return output;
        }

        /// <summary>
        /// Gets prepared report by ID. ID is a hash of the report path.
        /// </summary>
        /// <param name="id">ID (report path hash).</param>
        /// <returns>Stream as a MemoryStream.</returns>
        public Stream GetPreparedReportByID(string id)
        {
            // Finds the report whose ID, a hash of its relative path computed in
            // GetReportsListByPath, equals id. It does this by listing the whole reports tree,
            // which loads every .frx file in it. The match is then run through GetReport with the
            // FPX gear, and the prepared report is returned. No match gives 404 FileNotFound.
            List<ReportItem> fileList = GetReportsList();
            ReportItem ri = null;
            GearItem gi = new GearItem();
            // The FPX gear is given no properties; PrepareOutput's FPX branch doesn't read them.
            gi.Name = "FPX";
            foreach (ReportItem item in fileList)
            {
                if (item.ID == id)
                {
                    ri = item;
                    break;
                }
            }

            if (ri != null)
            {
                ReportRequest request = new ReportRequest();
                request.Gear = gi;
                request.Report = ri;
                return GetReport(request);
            }
            else
                throw new WebFaultException<ErrorHandler>(new ErrorHandler() { Cause = "File not found", ErrorCode = (int)ErrorType.FileNotFound }, HttpStatusCode.NotFound);          // Если не находит файл, то и ошибка, соответственно
        }

        /// <summary>
        /// Exports report.
        /// </summary>
        /// <param name="gear">GearItem object.</param>
        /// <param name="r">Report instance.</param>
        /// <param name="stream">Stream as a MemoryStream.</param>
        private void PrepareOutput(GearItem gear, Report r, MemoryStream stream)
        {
            // Dispatches on the exact, case-sensitive gear name. Each branch writes into the given
            // stream and leaves its position where writing stopped, so the callers rewind it. Gear
            // properties go on to the exporters, which skip all option handling when they are
            // null.
            string gearname = gear.Name;
            switch (gearname)
            {
                case "FPX":
                    // FPX saves the prepared report itself instead of running an exporter.
                    r.SavePrepared(stream);
                    break;
                case "PDF":
                    ExportPDF(r, stream, gear.Properties);
                    break;
                case "XLSX":
                    ExportXLSX(r, stream, gear.Properties);
                    break;
                case "DOCX":
                    ExportDOCX(r, stream, gear.Properties);
                    break;
                case "PPTX":
                    ExportPPTX(r, stream, gear.Properties);
                    break;
                case "ODS":
                    ExportODS(r, stream, gear.Properties);
                    break;
                case "ODT":
                    ExportODT(r, stream, gear.Properties);
                    break;
                case "MHT":
                    ExportMHT(r, stream, gear.Properties);
                    break;
                case "CSV":
                    ExportCSV(r, stream, gear.Properties);
                    break;
                case "DBF":
                    ExportDBF(r, stream, gear.Properties);
                    break;
                case "XML":
                    ExportXML(r, stream, gear.Properties);
                    break;
                case "TXT":
                    ExportTXT(r, stream, gear.Properties);
                    break;
                case "RTF":
                    ExportRTF(r, stream, gear.Properties);
                    break;
                case "HTML":
                    ExportHTML(r, stream, gear.Properties);
                    break;
            }
        }

        #region Последести Export

        /// <summary>
        /// The plain exporters here differ only in type. Each applies the general options from
        /// FillGeneralProperties when parameters exist, otherwise keeps its defaults, and exports
        /// into the stream.
        /// </summary>
        private void ExportRTF(Report r, MemoryStream stream, Dictionary<string, string> parameters)
        {
            RTFExport exp = new RTFExport();
            if (parameters != null)
            {
                FillGeneralProperties(exp, parameters);
            }
            r.Export(exp, stream);
        }

        private void ExportTXT(Report r, MemoryStream stream, Dictionary<string, string> parameters)
        {
            TextExport exp = new TextExport();
            if (parameters != null)
            {
                FillGeneralProperties(exp, parameters);
            }
            r.Export(exp, stream);
        }

        private void ExportXML(Report r, MemoryStream stream, Dictionary<string, string> parameters)
        {
            XMLExport exp = new XMLExport();
            if (parameters != null)
            {
                FillGeneralProperties(exp, parameters);
            }
            r.Export(exp, stream);
        }

        private void ExportDBF(Report r, MemoryStream stream, Dictionary<string, string> parameters)
        {
            DBFExport exp = new DBFExport();
            if (parameters != null)
            {
                FillGeneralProperties(exp, parameters);
            }
            r.Export(exp, stream);
        }

        private void ExportCSV(Report r, MemoryStream stream, Dictionary<string, string> parameters)
        {
            CSVExport exp = new CSVExport();
            if (parameters != null)
            {
                FillGeneralProperties(exp, parameters);
            }
            r.Export(exp, stream);
        }

        private void ExportMHT(Report r, MemoryStream stream, Dictionary<string, string> parameters)
        {
            MHTExport exp = new MHTExport();
            if (parameters != null)
            {
                FillGeneralProperties(exp, parameters);
            }
            r.Export(exp, stream);
        }

        private void ExportODT(Report r, MemoryStream stream, Dictionary<string, string> parameters)
        {
            ODTExport exp = new ODTExport();
            if (parameters != null)
            {
                FillGeneralProperties(exp, parameters);
            }
            r.Export(exp, stream);
        }

        private void ExportODS(Report r, MemoryStream stream, Dictionary<string, string> parameters)
        {
            ODSExport exp = new ODSExport();
            if (parameters != null)
            {
                FillGeneralProperties(exp, parameters);
            }
            r.Export(exp, stream);
        }

        private void ExportPPTX(Report r, MemoryStream stream, Dictionary<string, string> parameters)
        {
            PowerPoint2007Export exp = new PowerPoint2007Export();
            if (parameters != null)
            {
                FillGeneralProperties(exp, parameters);
            }
            r.Export(exp, stream);
        }

        private void ExportDOCX(Report r, MemoryStream stream, Dictionary<string, string> parameters)
        {
            Word2007Export exp = new Word2007Export();
            if (parameters != null)
            {
                FillGeneralProperties(exp, parameters);
            }
            r.Export(exp, stream);
        }

        private void ExportXLSX(Report r, MemoryStream stream, Dictionary<string, string> parameters)
        {
            Excel2007Export exp = new Excel2007Export();
            if (parameters != null)
            {
                FillGeneralProperties(exp, parameters);
            }
            r.Export(exp, stream);
        }

        private void ExportPDF(Report r, MemoryStream stream, Dictionary<string, string> parameters)
        {
            // Boolean options are applied only when the key is present and bool.TryParse accepts
            // the value ("true" or "false" in any letter case); anything else keeps the exporter's
            // default. Text fields are copied whenever their key exists. The empty Title, Author,
            // Subject and Keywords that RegisterPDF advertises therefore overwrite the exporter's
            // values with empty strings.
            PDFExport exp = new PDFExport();
            if (parameters != null)
            {
                FillGeneralProperties(exp, parameters);
                bool outResult = false;
                if (parameters.ContainsKey("EmbeddingFonts") && bool.TryParse(parameters["EmbeddingFonts"], out outResult))
                {
                    exp.EmbeddingFonts = outResult;
                }
                if (parameters.ContainsKey("PdfA") && bool.TryParse(parameters["PdfA"], out outResult))
                {
                    // PdfA true selects PDF/A-2a; false explicitly sets the compliance to None.
                    exp.PdfCompliance = outResult ? PDFExport.PdfStandard.PdfA_2a : PDFExport.PdfStandard.None;
                }
                if (parameters.ContainsKey("Background") && bool.TryParse(parameters["Background"], out outResult))
                {
                    exp.Background = outResult;
                }
                if (parameters.ContainsKey("PrintOptimized") && bool.TryParse(parameters["PrintOptimized"], out outResult))
                {
                    exp.PrintOptimized = outResult;
                }
                if (parameters.ContainsKey("Title"))
                {
                    exp.Title = parameters["Title"];
                }
                if (parameters.ContainsKey("Author"))
                {
                    exp.Author = parameters["Author"];
                }
                if (parameters.ContainsKey("Subject"))
                {
                    exp.Subject = parameters["Subject"];
                }
                if (parameters.ContainsKey("Keywords"))
                {
                    exp.Keywords = parameters["Keywords"];
                }
                if (parameters.ContainsKey("Creator"))
                {
                    exp.Creator = parameters["Creator"];
                }
                if (parameters.ContainsKey("Producer"))
                {
                    exp.Producer = parameters["Producer"];
                }
            }
            // The export runs even when parameters is null; the PDF then uses the exporter's own
            // defaults.
            r.Export(exp, stream);
        }

        /// <summary>
        /// HTML export produces several files. They are kept in memory streams and packed into a
        /// zip written to the target stream, which is why RegisterHTML advertises .zip and
        /// application/zip.
        /// </summary>
        private void ExportHTML(Report r, MemoryStream stream, Dictionary<string, string> parameters)
        {
            HTMLExport exp = new HTMLExport();
            ZipArchive archive;
            if (parameters != null)
            {
                FillGeneralProperties(exp, parameters);
                bool outResult = false;
                // Unlike PDF, a missing or unparsable Layers or SinglePage value is forced to
                // false instead of keeping the exporter's default. This happens only when
                // parameters is non-null.
                if (parameters.ContainsKey("Layers") && bool.TryParse(parameters["Layers"], out outResult))
                {
                    exp.Layers = outResult;
                }
                else
                {
                    exp.Layers = false;
                }
                if (parameters.ContainsKey("SinglePage") && bool.TryParse(parameters["SinglePage"], out outResult))
                {
                    exp.SinglePage = outResult;
                }
                else
                {
                    exp.SinglePage = false;
                }
            }

            //Принудительные настройки
            exp.Navigator = false;
            // With no subfolder and SaveStreams on, each generated file stays as an in-memory
            // stream named in GeneratedFiles, which is what the zip loop below reads.
            exp.SubFolder = false;
            exp.SaveStreams = true;

            // The export target is null; all the output the archive uses comes from
            // GeneratedStreams.
            r.Export(exp, (Stream)null);

            archive = new ZipArchive();
            // GeneratedFiles[i] names GeneratedStreams[i]. Both lists are read by the same index,
            // so each stream lands in the archive under its own file name.
            for (int i = 0; i < exp.GeneratedStreams.Count; i++)
            {
                archive.AddStream(exp.GeneratedFiles[i], exp.GeneratedStreams[i]);
            }
            archive.SaveToStream(stream);
        }

        /// <summary>
        /// PageRange "All" selects all pages. Any other value, including "all" or an empty string,
        /// since the comparison is exact, selects explicit PageNumbers. PageNumbers is copied as
        /// given. Zoom is parsed with float.TryParse under the current culture and ignored if
        /// parsing fails. Absent keys leave the exporter's defaults.
        /// </summary>
        private void FillGeneralProperties(ExportBase export, Dictionary<string, string> parameters)
        {
            if (parameters.ContainsKey("PageRange"))
            {
                if (parameters["PageRange"] == "All")
                {
                    export.PageRange = PageRange.All;
                }
                else
                {
                    export.PageRange = PageRange.PageNumbers;
                }
            }
            if (parameters.ContainsKey("PageNumbers"))
            {
                export.PageNumbers = parameters["PageNumbers"];
            }
            float outResult;
            if (parameters.ContainsKey("Zoom") && float.TryParse(parameters["Zoom"], out outResult))
            {
                export.Zoom = outResult;
            }
        }

        #endregion

        #region Работа с отчетами

        /// <summary>
        /// Checks report path for access. The report must lie inside the reports directory.
        /// </summary>
        /// <param name="reportPath">ReportPath value.</param>
        /// <param name="reportsRoot">Reports directory.</param>
        /// <returns>True, if report path corresponds to rules.</returns>
        private bool CheckReportAccess(string reportPath, string reportsRoot)
        {
            // Three conditions must hold. The file must exist. The extension must be exactly
            // ".frx", compared case-sensitively, so ".FRX" fails. The full path must start with
            // the root plus a trailing separator. The separator matters: with root C:\Reports,
            // C:\Reports2\a.frx shares the prefix text but fails against C:\Reports\. reportPath
            // must already be a full path, as GetReport passes one from Path.GetFullPath.
            if (string.IsNullOrEmpty(reportsRoot))
                return false;
            string rootPath = Path.GetFullPath(reportsRoot).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return File.Exists(reportPath) &&
                Path.GetExtension(reportPath) == ".frx" &&
                reportPath.StartsWith(rootPath, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Gets list of available gears as XML.
        /// </summary>
        /// <returns>List of available gears as XML.</returns>
        public List<GearItem> GetGearListXml()
        {
            // Returns the same list as GetGearList.
            return GetGearList();
        }

        /// <summary>
        /// Gets list of available gears.
        /// </summary>
        /// <returns>List of available gears.</returns>
        public List<GearItem> GetGearList()
        {
            // Builds the gear list in the order of the comma-separated FastReport.Gear setting.
            // Entries are compared exactly, without trimming. Example: "PDF, XLSX" yields only
            // PDF, because " XLSX" hits default and is skipped. A name listed twice appears twice.
            // Each entry is a fresh GearItem.
            List<GearItem> list = new List<GearItem>();
            foreach (string gear in ConfigurationManager.AppSettings["FastReport.Gear"].Split(','))
            {
                switch (gear)
                {
                    case "FPX":
                        list.Add(RegisterFPX());
                        break;
                    case "PDF":
                        list.Add(RegisterPDF());
                        break;
                    case "DOCX":
                        list.Add(RegisterDOCX());
                        break;
                    case "XLSX":
                        list.Add(RegisterXLSX());
                        break;
                    case "PPTX":
                        list.Add(RegisterPPTX());
                        break;
                    case "ODS":
                        list.Add(RegisterODS());
                        break;
                    case "ODT":
                        list.Add(RegisterODT());
                        break;
                    case "MHT":
                        list.Add(RegisterMHT());
                        break;
                    case "CSV":
                        list.Add(RegisterCSV());
                        break;
                    case "DBF":
                        list.Add(RegisterDBF());
                        break;
                    case "XML":
                        list.Add(RegisterXML());
                        break;
                    case "TXT":
                        list.Add(RegisterTXT());
                        break;
                    case "RTF":
                        list.Add(RegisterRTF());
                        break;
                    case "HTML":
                        list.Add(RegisterHTML());
                        break;
                    default:
                        continue;
                }
            }
            return list;
        }

        /// <summary>
        /// Gets default properties dictionary
        /// </summary>
        /// <returns>dictionary</returns>
        private Dictionary<string, string> GetDefaultProp()
        {
            // Returns a new dictionary on every call, so RegisterPDF and RegisterHTML can add
            // their keys without affecting other gears. Export uses these three values as the only
            // options for upload conversions.
            return new Dictionary<string, string>()
            {
                {"Zoom", "1.0"},
                {"PageRange","All"},
                {"PageNumbers",""}
            };
        }

        /// <summary>
        /// Регистрация компонента экспорта.
        /// </summary>
        /// <returns>GearItem object.</returns>
        private GearItem RegisterFPX()
        {
            // Sets no Properties; the FPX branch of PrepareOutput only calls SavePrepared.
            return new GearItem()
            {
                Name = "FPX",
                Extension = ".fpx",
                MimeType = "application/fpx"
            };
        }

        /// <summary>
        /// Регистрация компонента экспорта.
        /// </summary>
        /// <returns>GearItem object.</returns>
        private GearItem RegisterPDF()
        {
            // Adds the PDF-specific keys that ExportPDF reads on top of the general ones. These
            // values are what GetGearList hands out for PDF.
            GearItem item = new GearItem();
            item.Name = "PDF";
            item.Extension = ".pdf";
            item.MimeType = "application/pdf";
            item.Properties = GetDefaultProp();
            item.Properties.Add("EmbeddingFonts", "true");
            item.Properties.Add("PdfA", "false");
            item.Properties.Add("Background", "true");
            item.Properties.Add("PrintOptimized", "true");
            item.Properties.Add("Title", "");
            item.Properties.Add("Author", "");
            item.Properties.Add("Subject", "");
            item.Properties.Add("Keywords", "");
            item.Properties.Add("Creator", "FastReport");
            item.Properties.Add("Producer", "FastReport.NET");
            return item;
        }

        /// <summary>
        /// Регистрация компонента экспорта.
        /// </summary>
        /// <returns>GearItem object.</returns>
        private GearItem RegisterXLSX()
        {
            // XLSX and the formats registered after it advertise only the general properties,
            // matching exporters that read nothing beyond FillGeneralProperties.
            return new GearItem()
            {
                Name = "XLSX",
                Extension = ".xlsx",
                MimeType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet",
                Properties = GetDefaultProp()
            };
        }

        /// <summary>
        /// Регистрация компонента экспорта.
        /// </summary>
        /// <returns>GearItem object.</returns>
        private GearItem RegisterDOCX()
        {
            return new GearItem()
            {
                Name = "DOCX",
                Extension = ".docx",
                MimeType = "application/vnd.openxmlformats-officedocument.wordprocessingml.document",
                Properties = GetDefaultProp()
            };
        }

        /// <summary>
        /// Регистрация компонента экспорта.
        /// </summary>
        /// <returns>GearItem object.</returns>
        private GearItem RegisterPPTX()
        {
            return new GearItem()
            {
                Name = "PPTX",
                Extension = ".pptx",
                MimeType = "application/vnd.openxmlformats-officedocument.presentationml.presentation",
                Properties = GetDefaultProp()
            };
        }

        /// <summary>
        /// Регистрация компонента экспорта.
        /// </summary>
        /// <returns>GearItem object.</returns>
        private GearItem RegisterODS()
        {
            return new GearItem()
            {
                Name = "ODS",
                Extension = ".ods",
                MimeType = "application/vnd.oasis.opendocument.spreadsheet",
                Properties = GetDefaultProp()
            };
        }

        /// <summary>
        /// Регистрация компонента экспорта.
        /// </summary>
        /// <returns>GearItem object.</returns>
        private GearItem RegisterODT()
        {
            return new GearItem()
            {
                Name = "ODT",
                Extension = ".odt",
                MimeType = "application/vnd.oasis.opendocument.text",
                Properties = GetDefaultProp()
            };
        }

        /// <summary>
        /// Регистрация компонента экспорта.
        /// </summary>
        /// <returns>GearItem object.</returns>
        private GearItem RegisterMHT()
        {
            return new GearItem()
            {
                Name = "MHT",
                Extension = ".mht",
                MimeType = "multipart/related application/x-mimearchive",
                Properties = GetDefaultProp()
            };
        }

        /// <summary>
        /// Регистрация компонента экспорта.
        /// </summary>
        /// <returns>GearItem object.</returns>
        private GearItem RegisterCSV()
        {
            return new GearItem()
            {
                Name = "CSV",
                Extension = ".csv",
                MimeType = "text/csv",
                Properties = GetDefaultProp()
            };
        }

        /// <summary>
        /// Регистрация компонента экспорта.
        /// </summary>
        /// <returns>GearItem object.</returns>
        private GearItem RegisterDBF()
        {
            return new GearItem()
            {
                Name = "DBF",
                Extension = ".dbf",
                MimeType = "application/dbf",
                Properties = GetDefaultProp()
            };
        }

        /// <summary>
        /// Регистрация компонента экспорта.
        /// </summary>
        /// <returns>GearItem object.</returns>
        private GearItem RegisterXML()
        {
            return new GearItem()
            {
                Name = "XML",
                Extension = ".xml",
                MimeType = "text/xml",
                Properties = GetDefaultProp()
            };
        }

        /// <summary>
        /// Регистрация компонента экспорта.
        /// </summary>
        /// <returns>GearItem object.</returns>
        private GearItem RegisterTXT()
        {
            return new GearItem()
            {
                Name = "TXT",
                Extension = ".txt",
                MimeType = "text/plain",
                Properties = GetDefaultProp()
            };
        }

        /// <summary>
        /// Регистрация компонента экспорта.
        /// </summary>
        /// <returns>GearItem object.</returns>
        private GearItem RegisterRTF()
        {
            return new GearItem()
            {
                Name = "RTF",
                Extension = ".rtf",
                MimeType = "text/rtf",
                Properties = GetDefaultProp()
            };
        }

        /// <summary>
        /// Регистрация компонента экспорта.
        /// </summary>
        /// <returns>GearItem object.</returns>
        private GearItem RegisterHTML()
        {
            GearItem item = new GearItem();
            item.Name = "HTML";
            // The extension and MIME type describe the zip that ExportHTML writes, not a single
            // HTML file.
            item.Extension = ".zip";
            item.MimeType = "application/zip";
            item.Properties = GetDefaultProp();
            item.Properties.Add("Layers", "false");
            item.Properties.Add("SinglePage", "false");
            return item;
        }

        /// <summary>
        /// Gets list of available reports.
        /// </summary>
        /// <returns>List of ReportItems.</returns>
        public List<ReportItem> GetReportsList()
        {
            // An empty path lists the whole reports tree from its root.
            return GetReportsListByPath("");
        }

        /// <summary>
        /// Gets list of available reports as XML.
        /// </summary>
        /// <returns>List of ReportItems.</returns>
        public List<ReportItem> GetReportsListXml()
        {
            // Returns the same result as GetReportsList.
            return GetReportsListByPath("");
        }

        /// <summary>
        /// Gets XML list of available reports by path.
        /// </summary>
        /// <param name="path">Path to directory.</param>
        /// <returns>List of ReportItems.</returns>
        public List<ReportItem> GetReportsListByPathXml(string path)
        {
            return GetReportsListByPath(path);
        }

        /// <summary>
        /// Gets list of available reports by path.
        /// </summary>
        /// <param name="path">Path to directory.</param>
        /// <returns>List of ReportItems.</returns>
        public List<ReportItem> GetReportsListByPath(string path)
        {
            string root = GetReportsPath();
            List<ReportItem> reportList = new List<ReportItem>();
            // The root and the requested folder are both normalised to full paths ending in a
            // separator before the prefix test. A path such as "..\x" that escapes the root, or a
            // sibling folder whose name extends the root's name, therefore gives 404
            // DirectoryNotFound. An empty path makes the two strings equal and lists the whole
            // tree.
            string rootFull = Path.GetFullPath(root).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string dirFull = Path.GetFullPath(Path.Combine(root, path)).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            if (dirFull.StartsWith(rootFull, StringComparison.OrdinalIgnoreCase) && Directory.Exists(Path.Combine(root, path)))
            {
                if (string.IsNullOrEmpty(path))
                {
                    path = "";
                }
                List<string> fileList = GetReportFiles(Path.Combine(root, path));
                // One Report instance is used for every file, and its ReportInfo is read right
                // after each Load. If any single file fails to load, the whole listing fails with
                // 500 DirectoryListError.
                Report r = new Report();
                try
                {
                    foreach (string item in fileList)
                    {
                        ReportItem report = new ReportItem();
                        // Removing the root plus a separator gives the path relative to the
                        // reports root. Example: C:\Reports\Sales\Q1.frx becomes Sales\Q1.frx, the
                        // relative form that GetReport later combines with the root.
                        report.Path = item.Replace(root + Path.DirectorySeparatorChar, "");
                        // The ID is a hash of this relative path, so it stays the same while the
                        // file keeps its location and name. GetPreparedReportByID finds reports by
                        // recomputing this listing and comparing IDs.
                        report.ID = FastReport.Utils.Crypter.ComputeHash(report.Path);
                        r.Load(item);
                        // When ReportInfo has no name, the file name without extension is used as
                        // the display name.
                        report.Name = !string.IsNullOrEmpty(r.ReportInfo.Name) ? r.ReportInfo.Name : Path.GetFileNameWithoutExtension(item);
                        report.Description = r.ReportInfo.Description;
                        reportList.Add(report);
                    }
                }
                catch (Exception ex)
                {
                    throw new WebFaultException<ErrorHandler>(new ErrorHandler() { Cause = ex.Message, ErrorCode = (int)ErrorType.DirectoryListError }, HttpStatusCode.InternalServerError);
                }
            }
            else
                throw new WebFaultException<ErrorHandler>(new ErrorHandler() { Cause = "Reports directory not found", ErrorCode = (int)ErrorType.DirectoryNotFound }, HttpStatusCode.NotFound);

            return reportList;
        }

        /// <summary>
        /// Recurcively gets file list from directory.
        /// </summary>
        /// <param name="path">Path to directory.</param>
        /// <returns>File list as a string list.</returns>
        private List<string> GetReportFiles(string path)
        {
            // Collects .frx files depth-first: this folder's files, sorted, then each subfolder's
            // files in the order Directory.GetDirectories returns the subfolders. Each subfolder's
            // list is sorted again as a whole by full path with the default culture-aware string
            // comparer. Within a subtree, files from deeper folders can therefore interleave with
            // their parent's files, for example Sub\Deep\c.frx ahead of Sub\z.frx.
            List<string> files = new List<string>();
            if (Directory.Exists(path))
            {
                string[] result = Directory.GetFiles(path, "*.frx");
                files.AddRange(result);
                files.Sort();      // Сортируем список файлов, полученных в папке, чтобы каждый раз выводить список в одном и том же порядке отчетов.
                foreach (string item in Directory.GetDirectories(path))
                {
                    List<string> subfolders = GetReportFiles(item);
                    subfolders.Sort(); //  сортируем на каждом новом уровне вложенности
                    files.AddRange(subfolders);
                }
            }
            return files;
        }

        #endregion
    }
}
