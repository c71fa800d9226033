using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml;
using System.Runtime.CompilerServices;
using FastReport.Utils;

namespace FastReport.Cloud.StorageClient.S3
{
    /// <summary>
    /// Client for accessing AWS S3. For use you need to specify access key and secret key. 
    /// </summary>
    public class S3Client : CloudStorageClient
    {
        #region Fileds

        /// <summary>
        /// Chunk size in bytes, and also the threshold above which uploads switch to chunked
        /// sending.
        /// </summary>
        private int chunkLength = 1048576;

        /// <summary>
        /// Overall request timeout in milliseconds for chunked uploads.
        /// </summary>
        private int timeout = 8000000;


        private string currentBucket;

        private string fileName;

        private string host;


        /// <summary>
        /// Signatures will be generated using AWS Signature Version 4. AWS also supports Signature Version 2 authentication.
        /// AWS recommends that you use Signature Version 4. The Signature Version 4 process requires that you include a
        /// hash (digest) of the content in the signature computation. 
        /// </summary>
        private S3Signer signer;

        #endregion Fileds

        #region Properties
        /// <summary>
        /// Gets or sets current bucket for loading file.
        /// </summary>
        public string CurrentBucket
        {
            get { return currentBucket; }
            set { currentBucket = value; }
        }

        /// <summary>
        /// Gets or sets file name for upload.
        /// </summary>
        public string FileName
        {
            get { return fileName; }
            set { fileName = value; }
        }

        /// <summary>
        /// URL for connection to local storage or to service provider, whose compatible vith AWS S3. 
        /// </summary>
        public string Host
        {
            get { return host; }
            set
            {
                host = value;
                // Strips one trailing slash so request URLs built as host + "/" + path do not
                // contain a double slash.
                if (host.EndsWith("/")) host = host.Remove(host.Length - 1);
            }
        }
        #endregion Properties

        #region Event Args

        /// <summary>
        /// Occurs after uploading file to the cloud
        /// </summary>
        public event EventHandler AfterUpload;

        /// <summary>
        /// Occurs before uploading file to the cloud
        /// </summary>
        public event EventHandler BeforeUpload;

        #endregion Event Args

        #region Protected member

        /// <summary>
        /// Sends data to storage, saved to memory stream.
        /// </summary>
        /// <param name="ms">Data to save.</param>
        protected override void SaveMemoryStream(MemoryStream ms)
        {
            try
            {
                // Enables TLS 1.0 to 1.2 for the whole process, not only this client.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls |
                                                        SecurityProtocolType.Tls11 |
                                                        SecurityProtocolType.Tls12;
                ms.Position = 0;
                // Bodies up to one chunk (1048576 bytes) go in a single signed PUT; larger ones
                // are sent chunked in the background.
                if (ms.Length <= chunkLength)
                {
                    BeforeUpload?.Invoke(this, null);
                    HttpWebRequest httpRequest = CreatePut($"{host}/{CurrentBucket}/{FileName}");
                    // ComputeHash consumes the stream; the position is reset before the body copy
                    // and again before signing.
                    httpRequest.Headers.Add(HttpRequestHeader.ContentMd5, BitConverter.ToString(System.Security.Cryptography.MD5.Create().ComputeHash(ms)).Replace("-", "").ToLowerInvariant());
                    ms.Position = 0;
                    ms.CopyTo(httpRequest.GetRequestStream());
                    ms.Position = 0;
                    signer.Sign(httpRequest, ms);
                    httpRequest.GetResponse().Close();
                    AfterUpload?.Invoke(this, null);
                }
                else
                {
                    BeforeUpload?.Invoke(this, null);
                    // The caller's stream is copied because the upload continues after this method
                    // returns.
                    MemoryStream localMs = new System.IO.MemoryStream();
                    ms.CopyTo(localMs);
                    localMs.Position = 0;

                    // The task is not awaited, so AfterUpload fires on a worker thread and errors
                    // never reach the catch below.
                    Task t = Task.Factory.StartNew(() =>
                    {
                        HttpWebRequest httpRequest = CreatePut($"{host}/{CurrentBucket}/{FileName}");
                        httpRequest.SendChunked = true;
                        httpRequest.ReadWriteTimeout = 32000;
                        httpRequest.Timeout = timeout;
                        // Hashing reads localMs to the end, so its position is rewound afterwards
                        // before sending.
                        httpRequest.Headers.Add(HttpRequestHeader.ContentMd5, BitConverter.ToString(System.Security.Cryptography.MD5.Create().ComputeHash(localMs)).Replace("-", "").ToLowerInvariant());
                        localMs.Position = 0;
                        SendChunked(httpRequest, localMs, signer);
                        AfterUpload?.Invoke(this, null);
                        localMs.Close();
                    });
                }
            }
            catch (Exception ex)
            {
                throw new CloudStorageException(ex.Message, ex);
            }
        }

        /// <summary>
        /// Creates HttpWebRequest
        /// </summary>
        /// <returns>The HttpWebRequectt.</returns>
        private HttpWebRequest CreatePut(string url)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "PUT";
            return request;
        }

        /// <summary>
        /// Sends data to storage using chunks.
        /// </summary>
        /// <param name="httpRequest">The HttpWebRequest to save result.</param>
        /// <param name="ms">Data to save.</param>
        /// <param name="signer">An object that enables sending a request to store the file in chunks</param>
        private void SendChunked(HttpWebRequest httpRequest, MemoryStream ms, S3Signer signer)
        {
            try
            {
                DateTimeOffset timeStamp = DateTimeOffset.UtcNow;

                // The seed signature covers the whole body length and timestamp; the same
                // timestamp must be passed to every chunk signature.
                string secretKey = signer.SignSeed(httpRequest, ms.Length, timeStamp);
                int chunkSizeBytes = chunkLength;

                Stream stream = httpRequest.GetRequestStream();

                // Rounds up so a trailing partial chunk gets its own pass; e.g. 2,500,000 bytes at
                // 1048576 per chunk gives 3 chunks, the last holding 402,848 bytes.
                int chunkCount = (int)Math.Ceiling((decimal)ms.Length / chunkSizeBytes);
                int subCountChunk = (int)chunkSizeBytes;

                for (int i = 0; i < chunkCount; i++)
                {
                    // Only the last chunk may be shorter; when the length divides evenly every
                    // chunk keeps the full size.
                    if (i == chunkCount - 1 && ms.Length % chunkSizeBytes > 0)
                        subCountChunk = (int)(ms.Length % chunkSizeBytes);
                    using (MemoryStream msChunk = new MemoryStream())
                    {
                        for (int j = 0; j < subCountChunk; j++)
                        {
                            msChunk.WriteByte((byte)ms.ReadByte());
                        }
                        msChunk.Position = 0;
                        // Each chunk signature is chained from the previous one, so chunks must be
                        // signed and written strictly in stream order.
                        secretKey = signer.SignChunk(httpRequest, secretKey, msChunk, stream, timeStamp);
                    }
                }
                // A final call with no data closes the chunked body; the request is not complete
                // without it.
                signer.SignChunk(httpRequest, secretKey, null, stream, timeStamp);
                httpRequest.GetResponse().Close();
                stream.Close();
                GC.Collect();
            }
            catch (Exception ex)
            {
                // Runs on a background task, so failures are reported here rather than thrown to
                // the caller.
                MessageBox.Show(ex.Message, Res.Get("Messages,Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion Protected member

        #region Public member

        /// <summary>
        /// Returns a list of buckets belonging to the owner.
        /// </summary>
        /// <returns>List of buckets.</returns>
        public List<string> GetListBuckets()
        {
            List<string> buckets = new List<string>();
            try
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls |
                                                        SecurityProtocolType.Tls11 |
                                                        SecurityProtocolType.Tls12;

                HttpWebRequest httpRequest = (HttpWebRequest)WebRequest.Create($"{host}/");

                signer.Sign(httpRequest);
                XmlDocument doc = new XmlDocument();
                using (WebResponse response = httpRequest.GetResponse())
                    doc.Load(response.GetResponseStream());
                // Bucket names are read from the last top-level node's Buckets element; a missing
                // element or Name throws and is wrapped below.
                XmlNode parentNode = doc.LastChild;

                foreach (XmlNode item in parentNode["Buckets"].ChildNodes)
                {
                    buckets.Add(item["Name"].InnerText);
                }
            }
            catch (Exception ex)
            {
                throw new CloudStorageException(ex.Message, ex);
            }
            return buckets;
        }

        /// <summary>
        /// Must be called before any upload or bucket listing; the signer is used without a null
        /// check.
        /// </summary>
        public void InitSigner(string accessKeyId, string secretAccessKey, string region)
        {
            this.signer = new S3Signer(accessKeyId, secretAccessKey, region, "s3");
        }
        #endregion Public member
    }
}
