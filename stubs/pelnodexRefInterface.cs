// Stand-in for the host's pelnodexRefInterface: what the caller hands the plug-in.
using System;

namespace pelnodexRefInterface
{
    public class CreateTnoteFormArgs
    {
        public IntPtr ParentFormHandle { get; set; }
        public string Chart { get; set; }
        /// <summary>yyyyMMdd</summary>
        public string Ymd { get; set; }
        public string Kind { get; set; }
    }
}
