/*
 * Carries one chart's note history to the view: the chart, its patient name, and notes extended
 * with the writer's display name.
 */
using pelnodexModels.Cs2002;
using System.Collections.Generic;

namespace beldaNia.Tnote.Models
{
    public class TnoteHistoryDto
    {
        public string Chart { get; set; }
        public string Suname { get; set; }
        public List<TnoteHistory> Histories { get; set; }
    }
    public class TnoteHistory : pelnodexModels.Cs2002.Tnote
    {
        public string UserName { get; set; }
    }
}
