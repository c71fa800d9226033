/*
 * Holds serializable per-report settings: a fresh GUID string per instance, a cache delay
 * defaulting to 15 and a cache priority defaulting to Normal, all with unchecked setters.
 */
using System;
using System.Web;
using System.Web.Caching;

namespace FastReport.Web
{
    [Serializable]
    public class WebReportState
    {
        /// <summary>
        /// Each instance gets its own identifier unless ReportGuid is later overwritten.
        /// </summary>
        private string fReportGuid = Guid.NewGuid().ToString();
        private int fCacheDelay = 15;
        private CacheItemPriority fCachePriority = CacheItemPriority.Normal;
        public int CacheDelay
        {
            get { return fCacheDelay; }
            set { fCacheDelay = value; }
        }

        public string ReportGuid
        {
            get { return fReportGuid; }
            set { fReportGuid = value; }
        }

        public CacheItemPriority CachePriority
        {
            get { return fCachePriority; }
            set { fCachePriority = value; }
        }

    }
}
