/*
 * One patient-list row: a chart, its patient name, one date and the list of that chart's note
 * dates.
 */
using System.Collections.Generic;

namespace beldaNia.Tnote.Models
{
    public class TnotePatient
    {
        public string Ymd { get; set; }
        public string Chart { get; set; }
        public string Suname { get; set; }
        public List<string> Ymds { get; set; }
    }
}
