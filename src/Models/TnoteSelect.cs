/*
 * Holds the note picked in the view by chart, date and kind. Setting Chart also overwrites
 * HistoryChart, so the history panel follows each chart change unless HistoryChart is assigned
 * afterwards.
 */
using ConvenientLib.Common.Extensions;
using System;

namespace beldaNia.Tnote.Models
{
    public class TnoteSelect
    {
        private string _chart;
       
        // View 에서 선택한 chart
        public string Chart 
        {
            get => _chart;
            set
            {
                _chart = value;
                HistoryChart = value;
            }
        }
       
        public string Kind { get; set; }
        public string Ymd { get; set; }
       
        public string HistoryChart { get; set; }
        public DateTime Date => Ymd.ToDateTime();
    }
}
