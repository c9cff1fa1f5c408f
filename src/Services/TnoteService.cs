/*
 * Reads notes and their items through the repositories and shapes them for the view. Range and
 * history queries drop notes by other users unless the all-users flag is set, comparing user ids
 * in lower case. The presenter passes GetTnotesByRange output straight to GetGroupedTnotePatients,
 * and CreateTnoteHistoryDto wraps GetTnoteHistories with the chart's patient name.
 */
using pelnodexModCommon;
using pelnodexModels.Cs2002;
using pelnodexRepositories.Cs2002;
using beldaNia.Tnote.Models;
using System.Collections.Generic;
using System.Linq;

namespace beldaNia.Tnote.Services
{
    public class TnoteService : ITnoteService
    {
        private readonly ITnoteRepository _tnoteRepository;
        private readonly ITnoteItemRepository _tnoteItemRepository;
        private readonly IActiveUser _activeUser;

        public TnoteService(ITnoteRepository tnoteRepository,
                ITnoteItemRepository tnoteItemRepository,
                IActiveUser activeUser)
        {
            _tnoteRepository = tnoteRepository;
            _tnoteItemRepository = tnoteItemRepository;
            _activeUser = activeUser;
        }

        public List<TnoteItem> GetTnoteItems(long id)
        {
            return _tnoteItemRepository.FindByTnoteId(id).ToList();
        }

        public List<TnoteHistory> GetTnoteHistories(string chart, bool showAllUsers)
        {
            return _tnoteRepository
                .FindByChart(chart)
                .Where(t =>
                {
                    // Lower-casing both ids makes the match case-insensitive; with showAllUsers
                    // set every note of the chart is kept.
                    return showAllUsers ? true : t.UserId.ToLower() == _activeUser.Id.ToLower();
                })
                .Select(t =>
                {
                    TnoteHistory history = t.MapSingle<pelnodexModels.Cs2002.Tnote, TnoteHistory>();
                    // The writer's name is looked up once per note by user id, so a chart with
                    // many notes makes that many lookups.
                    history.UserName = modCommon.userNameSeek(t.UserId);
                    return history;
                }).ToList();
        }

        public List<pelnodexModels.Cs2002.Tnote> GetTnotesByRange(TnoteSearch search)
        {
            // Sorted by chart, then newest date first, then kind, so each chart's notes sit
            // together with the latest on top.
            return _tnoteRepository
                .FindByYmdRange(search.StartYmd, search.EndYmd)
                .Where(t =>
                {
                    return search.ShowAllUsers ? true : t.UserId.ToLower() == _activeUser.Id.ToLower();
                })
                .OrderBy(t => t.Chart)
                .ThenByDescending(t => t.Ymd)
                .ThenBy(t => t.Kind)
                .ToList();
        }

        public List<TnotePatient> GetGroupedTnotePatients(List<pelnodexModels.Cs2002.Tnote> allTnotes)
        {
            // Groups are sorted by chart. Ymd is the string maximum, which for equal-length
            // yyyyMMdd values is the latest date. Ymds keeps input order, newest first when fed
            // from GetTnotesByRange, and repeats a date once per note on that day, so two kinds on
            // one day list it twice.
            return allTnotes
                .GroupBy(t => t.Chart)
                .OrderBy(g => g.Key)
                .Select(g => new TnotePatient()
                {
                    Chart = g.Key,
                    Ymd = g.Max(x => x.Ymd),
                    Ymds = g.Select(x => x.Ymd).ToList(),
                    Suname = modCommon.wjSunameSeek(g.Key)
                })
                .ToList();
        }

        public List<TnoteItem> GetTnoteItems(TnoteViewModel model)
        {
            TnoteSelect select = model.Select;
            TnoteSearch search = model.Search;

            // When all users are shown, null is passed in place of the active user id.
            pelnodexModels.Cs2002.Tnote tnote = _tnoteRepository.Find(select.Chart, select.Ymd, select.Kind, search.ShowAllUsers ? null : _activeUser.Id);

            // No matching note yields an empty list rather than null, so the view gets a list to
            // display.
            if (tnote == null)
            {
                return new();
            }
           
            return _tnoteItemRepository.FindByTnoteId(tnote.Id).ToList();
        }

        public TnoteHistoryDto CreateTnoteHistoryDto(string chart, bool showAllUsers)
        {
            return new TnoteHistoryDto()
            {
                Chart = chart,
                Suname = modCommon.wjSunameSeek(chart),
                Histories = GetTnoteHistories(chart, showAllUsers)
            };
        }
    }
}
