/*
 * Defines the note lookups the presenter calls: items by note id or by current selection, notes in
 * a date range, per-chart grouping, and a chart's history with or without other users' notes.
 */
using pelnodexModels.Cs2002;
using beldaNia.Tnote.Models;
using System.Collections.Generic;

namespace beldaNia.Tnote.Services
{
    public interface ITnoteService
    {
        List<TnoteItem> GetTnoteItems(long id);
        List<TnoteItem> GetTnoteItems(TnoteViewModel model);
        List<TnotePatient> GetGroupedTnotePatients(List<pelnodexModels.Cs2002.Tnote> allTnotes);
        List<pelnodexModels.Cs2002.Tnote> GetTnotesByRange(TnoteSearch search);
        List<TnoteHistory> GetTnoteHistories(string chart, bool showAllUsers);
        TnoteHistoryDto CreateTnoteHistoryDto(string chart, bool showAllUsers);
    }
}
