/*
 * Tests TnoteService directly against the stub repositories as user "Doc1", whose mixed case
 * checks that matching a writer ignores case. Each test opens its own database first, because the
 * repositories read HospitalDatabase.Current on every call.
 */
using beldaNia.Tnote.Models;
using beldaNia.Tnote.Services;
using pelnodexModCommon;
using pelnodexRepositories.Cs2002;
using System.Linq;
using Xunit;
using static beldaNia.Tnote.Tests.TestDb;

namespace beldaNia.Tnote.Tests
{
    public class TnoteServiceTests
    {
        private readonly TnoteService _service =
            new(new TnoteRepository(), new TnoteItemRepository(), new ActiveUser() { Id = "Doc1" });

        [Fact]
        public void GetTnotesByRange_KeepsBothEnds_OwnNotesIgnoringCase_OrderedByChartLatestDayKind()
        {
            // With the range from 3 days back to 1 day back, notes 5 and 6 fall outside. doc1's
            // notes 1, 2, 3 and 4 remain, ordered as 4 (chart 100), then chart 200 by latest day:
            // 3 and 2 from one day back, 병동 sorting before 진료, and then 1. Showing all users adds
            // nurse1's note 7, from 2 days back, between 2 and 1.
            Open(Note(1, "200", 3), Note(2, "200", 1, "진료", "DOC1"), Note(3, "200", 1, "병동"), Note(4, "100", 2),
                Note(5, "200", 4), Note(6, "200", 0), Note(7, "200", 2, "진료", "nurse1"));
            var search = new TnoteSearch() { StartYmd = Day(3), EndYmd = Day(1) };

            Assert.Equal(new long[] { 4, 3, 2, 1 }, _service.GetTnotesByRange(search).Select(t => t.Id));
            search.ShowAllUsers = true;
            Assert.Equal(new long[] { 4, 3, 2, 7, 1 }, _service.GetTnotesByRange(search).Select(t => t.Id));
        }

        [Fact]
        public void GetGroupedTnotePatients_GivesOneRowPerChart_WithItsLatestDayAndEveryDay()
        {
            Open();
            // The notes are passed in directly, and the empty Open only supplies the patient
            // names. Chart 100 comes first with latest day Day(1), and its Ymds follow the input
            // order of notes 2, 3 and 4.
            var patients = _service.GetGroupedTnotePatients(new() { Note(1, "200", 1), Note(2, "100", 3), Note(3, "100", 1), Note(4, "100", 1, "병동") });

            Assert.Equal(new[] { "100 홍길동 " + Day(1), "200 김영희 " + Day(1) }, patients.Select(p => p.Chart + " " + p.Suname + " " + p.Ymd));
            Assert.Equal(new[] { Day(3), Day(1), Day(1) }, patients[0].Ymds);
        }

        [Fact]
        public void GetTnoteItems_PassesTheUserOnlyWhenNotShowingAllUsers_AndGivesEmptyWhenNoNote()
        {
            Open(Note(2, "100", 0, "병동", "nurse1"));
            // Note 2 was written by nurse1, so it is found only when all users are shown.
            // model.Search is used without being set. Chart 999 gives an empty result.
            var model = new TnoteViewModel() { Select = new TnoteSelect() { Chart = "100", Ymd = Day(0), Kind = "병동" } };

            Assert.Empty(_service.GetTnoteItems(model));
            model.Search.ShowAllUsers = true;
            Assert.Equal(new long[] { 2 }, _service.GetTnoteItems(model).Select(i => i.TnoteId));
            model.Select.Chart = "999";
            Assert.Empty(_service.GetTnoteItems(model));
        }
    }
}
