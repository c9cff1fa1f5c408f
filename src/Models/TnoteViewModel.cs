/*
 * Bundles the search criteria, the current selection and the grouped patient list that the
 * presenter reads and updates across its handlers.
 */
using ConvenientLib.Common.Extensions;
using pelnodexModels.Cs2002;
using System;
using System.Collections.Generic;

namespace beldaNia.Tnote.Models
{
    public class TnoteViewModel
    {
        public TnoteSearch Search { get; set; }
        public TnoteSelect Select { get; set; }
        public List<TnotePatient> NotePatients { get; set; }
       
        public TnoteViewModel()
        {
            // Defaults to the last seven days through today as yyyyMMdd strings from the local
            // clock, so a run on the 15th lists notes from the 8th to the 15th.
            Search = new TnoteSearch()
            {
                StartYmd = DateTime.Now.AddDays(-7).ToString("yyyyMMdd"),
                EndYmd = DateTime.Now.ToString("yyyyMMdd"),
                Kind = "전체",
            };
            
            Select = new TnoteSelect();
        }

    }
}
