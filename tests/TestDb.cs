/*
 * Builds the in-memory hospital database the tests run against and installs it as
 * HospitalDatabase.Current, with two users, three patients and one page per note. Dates are
 * counted back from today, so every date range holds on whatever day the tests run. Current is a
 * single static shared by all tests, which is why the assembly attribute turns off parallel test
 * runs.
 */
using HospitalDb;
using pelnodexModels.Cs2002;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace beldaNia.Tnote.Tests
{
    /// <summary>
    /// Small databases for the stand-in; each note's page is a PNG as wide as the note's Id.
    /// </summary>
    static class TestDb
    {
        /// <summary>
        /// For example, Day(2) is the day before yesterday, as yyyyMMdd.
        /// </summary>
        public static string Day(int daysBack) => DateTime.Today.AddDays(-daysBack).ToString("yyyyMMdd");

        /// <summary>
        /// By default a note has kind "진료" and writer doc1.
        /// </summary>
        public static pelnodexModels.Cs2002.Tnote Note(long id, string chart, int daysBack, string kind = "진료", string userId = "doc1")
        {
            return new pelnodexModels.Cs2002.Tnote() { Id = id, Chart = chart, Ymd = Day(daysBack), Kind = kind, UserId = userId };
        }

        public static void Open(params pelnodexModels.Cs2002.Tnote[] notes)
        {
            var db = new HospitalDatabase()
            {
                Users = { ["doc1"] = "김의사", ["nurse1"] = "박간호" },
                Patients = { ["100"] = "홍길동", ["200"] = "김영희", ["300"] = "이철수" },
            };
            db.Notes.AddRange(notes);
            // Each note gets one page that is Id pixels wide. Tests read the width of a shown page
            // to tell which note it came from, so Ids must be positive for Bitmap.
            db.Items.AddRange(notes.Select(n => new TnoteItem() { TnoteId = n.Id, Image = Png((int)n.Id) }));
            HospitalDatabase.Current = db;
        }

        private static byte[] Png(int width)
        {
            using var bitmap = new Bitmap(width, 1);
            using var stream = new MemoryStream();
            bitmap.Save(stream, ImageFormat.Png);
            return stream.ToArray();
        }
    }
}
