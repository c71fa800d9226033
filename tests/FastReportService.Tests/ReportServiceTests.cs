/*
 * Tests the report service end to end over HTTP, through the client of a HostFixture that every
 * test in the class shares. Templates are uploaded to report/put, which answers with a uuid. That
 * uuid then addresses the stored prepared report for the check, fetch, export and logo routes.
 * Faults come back as a JSON ErrorHandler whose ErrorCode the tests compare with ErrorType values.
 * The small static helpers wrap raw uploads, JSON decoding, status-checked GETs and zip
 * inspection, so each test stays a short chain of requests and assertions.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Threading.Tasks;
using FastReport.Service;
using Xunit;

namespace FastReportService.Tests
{
    /// <summary>
    /// Through IClassFixture, the whole class uses one HostFixture instance, so files that one test
    /// writes into the host's folders are still there for the tests that run after it.
    /// </summary>
    public class ReportServiceTests : IClassFixture<HostFixture>
    {
        private readonly HostFixture host;
        private HttpClient Client => host.Client;

        public ReportServiceTests(HostFixture host) { this.host = host; }

        /// <summary>
        /// Posts the template bytes as octet-stream and requires 200. It then decodes the JSON
        /// string body, which callers treat as the uuid of the prepared report stored from that
        /// template.
        /// </summary>
        internal static async Task<string> PutTemplate(HttpClient client, byte[] frx)
        {
            HttpResponseMessage response = await client.PostAsync("report/put", Raw(frx));
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            return Json<string>(await response.Content.ReadAsByteArrayAsync());
        }

        private static ByteArrayContent Raw(byte[] data)
        {
            ByteArrayContent content = new ByteArrayContent(data);
            content.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");
            return content;
        }

        /// <summary>
        /// Decodes a response body with the data contract JSON serializer. A body that does not fit
        /// T throws, and that exception fails the test.
        /// </summary>
        private static T Json<T>(byte[] data) => (T)new DataContractJsonSerializer(typeof(T)).ReadObject(new MemoryStream(data));

        /// <summary>
        /// Checks for status 200 before returning the body, so a failing route shows up as a status
        /// mismatch rather than as a decoding error further on.
        /// </summary>
        private async Task<byte[]> Get(string path)
        {
            HttpResponseMessage response = await Client.GetAsync(path);
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            return await response.Content.ReadAsByteArrayAsync();
        }

        private static string Text(byte[] data) => Encoding.UTF8.GetString(data);

        /// <summary>The entry names of a zip, and the text of its "mimetype" entry if it has one.</summary>
        private static string ZipListing(byte[] data)
        {
            using (ZipArchive zip = new ZipArchive(new MemoryStream(data)))
            {
                ZipArchiveEntry mimetype = zip.GetEntry("mimetype");
                string names = string.Join(" ", zip.Entries.Select(e => e.FullName));
                // Entries are joined with spaces and the mimetype text is added last, so a check
                // against this string can match either an entry name or the declared type. For
                // example, an ODS export yields its entry names followed by
                // application/vnd.oasis.opendocument.spreadsheet.
                return mimetype == null ? names : names + " " + new StreamReader(mimetype.Open()).ReadToEnd();
            }
        }

        [Fact]
        public async Task About_NamesTheServiceAndEngineVersion()
        {
            string about = Json<string>(await Get("about"));
            // The expected string uses the version of the assembly that defines FastReport.Report,
            // so the check follows whichever engine build the tests reference.
            Assert.Equal("FastReport.NET Service " + typeof(FastReport.Report).Assembly.GetName().Version, about);
        }

        [Fact]
        public async Task PutReport_PreparesTheTemplateAndStoresItUnderANewUuid()
        {
            string uuid = await PutTemplate(Client, File.ReadAllBytes(host.ExampleReport));

            // The prepared report is written to the prepared folder under the uuid with its
            // hyphens removed, plus ".fpx".
            Assert.True(File.Exists(Path.Combine(host.PreparedFolder, uuid.Replace("-", "") + ".fpx")));
            Assert.True(Json<bool>(await Get("prepared/check/" + uuid)));
            // A freshly generated Guid has never been stored, so the check route answers false for
            // it, with status 200, rather than an error.
            Assert.False(Json<bool>(await Get("prepared/check/" + Guid.NewGuid())));
            Assert.Contains("<PreparedPages", Text(await Get("prepared/" + uuid)));
        }

        [Theory]
        [InlineData("fpx", "Sales by region of Example Trading")]
        [InlineData("pdf", "%PDF-1.")]
        [InlineData("xlsx", "zip xl/workbook.xml")]
        [InlineData("docx", "zip word/document.xml")]
        [InlineData("pptx", "zip ppt/presentation.xml")]
        [InlineData("ods", "zip application/vnd.oasis.opendocument.spreadsheet")]
        [InlineData("odt", "zip application/vnd.oasis.opendocument.text")]
        [InlineData("mht", "Content-Type: multipart/related")]
        [InlineData("csv", "North;12;1520.5")]
        [InlineData("dbf", "FIELD1")]
        [InlineData("xml", "urn:schemas-microsoft-com:office:spreadsheet")]
        [InlineData("txt", "Sales by region of Example Trading")]
        [InlineData("rtf", "{\\rtf1")]
        [InlineData("html", "zip page1.html")]
        public async Task StoredPreparedReport_ExportsToEachFormat(string format, string expected)
        {
            // Each format is fetched as GET {format}/{uuid}, using the prepared report the fixture
            // stored for its template.
            byte[] data = await Get(format + "/" + await host.TemplateUuid());

            // An expectation that starts with "zip " names something inside a zip archive, either
            // an entry or the mimetype text, and is matched against ZipListing. For example, "zip
            // page1.html" means the HTML export arrives zipped with page1.html inside. Every other
            // expectation is searched for in the body decoded as UTF-8.
            if (expected.StartsWith("zip "))
                Assert.Contains(expected.Substring(4), ZipListing(data));
            else
                Assert.Contains(expected, Text(data));
        }

        [Fact]
        public async Task PostedPreparedReport_ExportsAsCsv_RawOrAsFormFile_OrStoredFirst()
        {
            // The prepared report is first downloaded as fpx so the same bytes can be sent back in
            // three different ways.
            byte[] fpx = await Get("fpx/" + await host.TemplateUuid());

            // The fpx goes to csv once as the raw body and once as a multipart file field. It is
            // also stored through POST prepared, whose JSON uuid is then exported with GET
            // csv/{uuid}.
            HttpResponseMessage raw = await Client.PostAsync("csv", Raw(fpx));
            MultipartFormDataContent form = new MultipartFormDataContent();
            form.Add(new ByteArrayContent(fpx), "file", "report.fpx");
            HttpResponseMessage multipart = await Client.PostAsync("csv", form);
            HttpResponseMessage stored = await Client.PostAsync("prepared", Raw(fpx));
            string uuid = Json<string>(await stored.Content.ReadAsByteArrayAsync());

            string csv = Text(await raw.Content.ReadAsByteArrayAsync());
            // The CSV uses ';' between fields and CRLF line ends. All three routes have to return
            // exactly this same text.
            Assert.Contains("Region;Orders;Amount\r\nNorth;12;1520.5\r\nEast;7;830\r\n", csv);
            Assert.Equal(csv, Text(await multipart.Content.ReadAsByteArrayAsync()));
            Assert.Equal(csv, Text(await Get("csv/" + uuid)));
        }

        [Fact]
        public async Task ReportLists_ListTheStoredTemplates_AllOrBelowAPath()
        {
            List<ReportItem> all = Json<List<ReportItem>>(await Get("reports"));
            // The path query narrows the list to templates below the named subfolder.
            List<ReportItem> sub = Json<List<ReportItem>>(await Get("reports/path?path=Sub"));
            List<ReportItem> xml = (List<ReportItem>)new DataContractSerializer(typeof(List<ReportItem>)).ReadObject(new MemoryStream(await Get("reports/xml")));

            // Path.Combine is used so the expected path carries the platform's own separator, just
            // as the listed paths do.
            string copy = Path.Combine("Sub", "Copy.frx");
            Assert.Equal(new[] { "Example.frx", copy }, all.Select(r => r.Path));
            Assert.All(all, r => Assert.Equal("Sales by region", r.Name));
            // A template's ID equals Crypter.ComputeHash of its relative path. The next line
            // checks that two templates sharing the report name "Sales by region" still get
            // different IDs.
            Assert.Equal(FastReport.Utils.Crypter.ComputeHash("Example.frx"), all[0].ID);
            Assert.NotEqual(all[0].ID, all[1].ID);
            Assert.Equal(new[] { copy }, sub.Select(r => r.Path));
            // The XML list route must return the same IDs in the same order as the JSON route.
            Assert.Equal(all.Select(r => r.ID), xml.Select(r => r.ID));
        }

        [Fact]
        public async Task GearLists_OfferTheConfiguredFormats_AsJsonAndXml()
        {
            List<GearItem> gears = Json<List<GearItem>>(await Get("gears"));
            List<GearItem> xml = (List<GearItem>)new DataContractSerializer(typeof(List<GearItem>)).ReadObject(new MemoryStream(await Get("gears/xml")));

            // Gear names are listed in their configured order, one for each export format the
            // export theory above uses.
            Assert.Equal("FPX,PDF,XLSX,DOCX,PPTX,ODS,ODT,MHT,CSV,DBF,XML,TXT,RTF,HTML", string.Join(",", gears.Select(g => g.Name)));
            GearItem pdf = gears.Single(g => g.Name == "PDF");
            Assert.Equal("application/pdf", pdf.MimeType);
            // Gear property values are strings, so PdfA reads "false" and not a bool.
            Assert.Equal("false", pdf.Properties["PdfA"]);
            // The HTML gear's extension is .zip, which matches the zipped HTML body seen in the
            // export theory.
            Assert.Equal(".zip", gears.Single(g => g.Name == "HTML").Extension);
            Assert.Equal(gears.Select(g => g.MimeType), xml.Select(g => g.MimeType));
        }

        private static StringContent JsonRequest(string json) => new StringContent(json, Encoding.UTF8, "application/json");

        [Fact]
        public async Task StoredReport_RunsWithParametersAndGearProperties()
        {
            // Report parameters travel as a Key/Value list inside Report, and gear properties as a
            // Key/Value list inside Gear.
            HttpResponseMessage txt = await Client.PostAsync("report", JsonRequest(
                "{\"Report\":{\"Path\":\"Example.frx\",\"Parameters\":[{\"Key\":\"Company\",\"Value\":\"Test GmbH\"}]},\"Gear\":{\"Name\":\"TXT\"}}"));
            HttpResponseMessage pdfA = await Client.PostAsync("report", JsonRequest(
                "{\"Report\":{\"Path\":\"Example.frx\"},\"Gear\":{\"Name\":\"PDF\",\"Properties\":[{\"Key\":\"PdfA\",\"Value\":\"true\"},{\"Key\":\"Title\",\"Value\":\"Sales\"}]}}"));
            // The XML route takes the data contract form: ReportRequest in the FastReport.Service
            // namespace, with dictionary entries written as KeyValueOfstringstring elements in the
            // serialization Arrays namespace.
            HttpResponseMessage html = await Client.PostAsync("report/xml", new StringContent(
                "<ReportRequest xmlns=\"http://schemas.datacontract.org/2004/07/FastReport.Service\" xmlns:a=\"http://schemas.microsoft.com/2003/10/Serialization/Arrays\">" +
                "<Gear><Name>HTML</Name><Properties><a:KeyValueOfstringstring><a:Key>SinglePage</a:Key><a:Value>true</a:Value></a:KeyValueOfstringstring></Properties></Gear>" +
                "<Report><Path>Example.frx</Path></Report></ReportRequest>", Encoding.UTF8, "application/xml"));
            // The ID of the first listed template, Example.frx according to the report list test,
            // drives the GET report/{id} check at the end.
            string id = Json<List<ReportItem>>(await Get("reports"))[0].ID;

            Assert.Contains("Sales by region of Test GmbH", Text(await txt.Content.ReadAsByteArrayAsync()));
            // ISO-8859-1 maps every byte to exactly one character, so the binary PDF decodes
            // without loss and its ASCII metadata can be searched as text.
            string pdf = Encoding.GetEncoding("ISO-8859-1").GetString(await pdfA.Content.ReadAsByteArrayAsync());
            // Sending PdfA=true yields PDF/A-2a identification metadata, and Title=Sales is
            // written to the document info.
            Assert.Contains("<pdfaid:part>2</pdfaid:part><pdfaid:conformance>A</pdfaid:conformance>", pdf);
            Assert.Contains("/Title (Sales)", pdf);
            // With SinglePage=true the zip holds only index.html, whereas the default HTML export
            // holds page1.html.
            Assert.Equal("index.html", ZipListing(await html.Content.ReadAsByteArrayAsync()));
            // GET report/{id} runs the template without request parameters, so its default company
            // text appears in the output.
            Assert.Contains("Sales by region of Example Trading", Text(await Get("report/" + id)));
        }

        [Fact]
        public async Task Logo_IsAPngOfThePageFittedIntoTheSizeAsked()
        {
            string uuid = await host.TemplateUuid();

            using (Bitmap sized = new Bitmap(new MemoryStream(await Get("logo/" + uuid + "/120/80"))))
            using (Bitmap standard = new Bitmap(new MemoryStream(await Get("logo/" + uuid))))
            {
                // The logo is fitted inside 120 by 80 with its proportions kept. The height of 80
                // is the binding side, giving 57 by 80, about the same width-to-height ratio as
                // the 141 by 200 default.
                Assert.Equal(new Size(57, 80), sized.Size);
                Assert.Equal(new Size(141, 200), standard.Size);
                Assert.Equal(System.Drawing.Imaging.ImageFormat.Png.Guid, sized.RawFormat.Guid);
            }
        }

        [Theory]
        [InlineData("GET", "pdf/0b6a3c1e-0000-4000-8000-000000000000", null, HttpStatusCode.NotFound, ErrorType.FileNotFound)]
        [InlineData("GET", "report/no-such-id", null, HttpStatusCode.NotFound, ErrorType.FileNotFound)]
        [InlineData("POST", "pdf", "", HttpStatusCode.BadRequest, ErrorType.BadInpuData)]
        [InlineData("POST", "prepared", "", HttpStatusCode.BadRequest, ErrorType.UploadEmptyData)]
        [InlineData("POST", "prepared", "<Report/>", HttpStatusCode.InternalServerError, ErrorType.UploadError)]
        [InlineData("POST", "report/put", "not a report", HttpStatusCode.InternalServerError, ErrorType.UploadError)]
        [InlineData("POST", "xlsx", "<PreparedPages><PreparedPage><Nothing/></PreparedPage></PreparedPages>", HttpStatusCode.InternalServerError, ErrorType.ExportError)]
        [InlineData("GET", "logo/any/wide/80", null, HttpStatusCode.BadRequest, ErrorType.ImageWrongParameters)]
        [InlineData("GET", "reports/path?path=NoSuchFolder", null, HttpStatusCode.NotFound, ErrorType.DirectoryNotFound)]
        public async Task Faults_CarryStatusAndErrorCode(string method, string path, string body, HttpStatusCode status, ErrorType error)
        {
            // Only POST carries a body. An empty string in the inline data is sent as an empty
            // octet-stream body.
            HttpResponseMessage response = method == "GET"
                ? await Client.GetAsync(path)
                : await Client.PostAsync(path, Raw(Encoding.UTF8.GetBytes(body)));

            Assert.Equal(status, response.StatusCode);
            // The error body decodes as ErrorHandler, and its ErrorCode is the numeric value of
            // the expected ErrorType.
            Assert.Equal((int)error, Json<ErrorHandler>(await response.Content.ReadAsByteArrayAsync()).ErrorCode);
        }

        [Fact]
        public async Task StoredReport_OutsideTheReportsFolder_IsNotRun()
        {
            File.Copy(host.ExampleReport, Path.Combine(host.Folder, "Outside.frx"), true);

            // The template sits one level above the requested base. The service answers 500 with
            // ReportExecutionError instead of producing a PDF from it.
            HttpResponseMessage response = await Client.PostAsync("report", JsonRequest("{\"Report\":{\"Path\":\"../Outside.frx\"},\"Gear\":{\"Name\":\"PDF\"}}"));

            Assert.Equal(HttpStatusCode.InternalServerError, response.StatusCode);
            Assert.Equal((int)ErrorType.ReportExecutionError, Json<ErrorHandler>(await response.Content.ReadAsByteArrayAsync()).ErrorCode);
        }

        [Fact]
        public async Task StoringAPreparedReport_DeletesThoseUnusedLongerThanTheCleanupDelay()
        {
            string old = Path.Combine(host.PreparedFolder, "old.fpx");
            string recent = Path.Combine(host.PreparedFolder, "recent.fpx");
            string touch = Path.Combine(host.PreparedFolder, "FRS-touch");
            File.WriteAllText(old, "");
            File.WriteAllText(recent, "");
            File.WriteAllText(touch, "");
            // The files at -61 and -59 minutes sit on either side of the cleanup delay, so the
            // delay lies between those two ages.
            File.SetLastWriteTime(old, DateTime.Now.AddMinutes(-61));
            File.SetLastWriteTime(recent, DateTime.Now.AddMinutes(-59));
            // FRS-touch starts out two minutes old, so that the later assertion can see its
            // timestamp being renewed.
            File.SetLastWriteTime(touch, DateTime.Now.AddMinutes(-2));

            // Storing a prepared report is what triggers the cleanup pass.
            await PutTemplate(Client, File.ReadAllBytes(host.ExampleReport));

            Assert.False(File.Exists(old));
            Assert.True(File.Exists(recent));
            // After the pass, the touch file's last write time falls within the last minute.
            Assert.True(File.GetLastWriteTime(touch) > DateTime.Now.AddMinutes(-1));
        }
    }
}
