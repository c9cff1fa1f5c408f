// Stand-in for the host's pelnodexRepositories: queries on the hospital database stand-in.
using System;
using System.Collections.Generic;
using System.Linq;
using HospitalDb;
using pelnodexModels.Cs2002;

namespace pelnodexRepositories.Cs2002
{
    public interface ITnoteRepository
    {
        /// <summary>The note of that chart, day and kind; a null userId means any writer.</summary>
        Tnote Find(string chart, string ymd, string kind, string userId);
        IEnumerable<Tnote> FindByChart(string chart);
        /// <summary>Notes from startYmd through endYmd, both days included.</summary>
        IEnumerable<Tnote> FindByYmdRange(string startYmd, string endYmd);
    }

    public interface ITnoteItemRepository
    {
        IEnumerable<TnoteItem> FindByTnoteId(long id);
    }

    public class TnoteRepository : ITnoteRepository
    {
        private static List<Tnote> Notes => HospitalDatabase.Current.Notes;

        public Tnote Find(string chart, string ymd, string kind, string userId)
        {
            return Notes.FirstOrDefault(t => t.Chart == chart && t.Ymd == ymd && t.Kind == kind
                && (userId == null || string.Equals(t.UserId, userId, StringComparison.OrdinalIgnoreCase)));
        }

        public IEnumerable<Tnote> FindByChart(string chart)
        {
            return Notes.Where(t => t.Chart == chart).ToList();
        }

        public IEnumerable<Tnote> FindByYmdRange(string startYmd, string endYmd)
        {
            return Notes.Where(t => string.CompareOrdinal(t.Ymd, startYmd) >= 0
                && string.CompareOrdinal(t.Ymd, endYmd) <= 0).ToList();
        }
    }

    public class TnoteItemRepository : ITnoteItemRepository
    {
        public IEnumerable<TnoteItem> FindByTnoteId(long id)
        {
            return HospitalDatabase.Current.Items.Where(i => i.TnoteId == id).ToList();
        }
    }
}
