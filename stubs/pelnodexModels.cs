// Stand-in for the host's pelnodexModels: the note rows of the hospital database.
namespace pelnodexModels.Cs2002
{
    public class Tnote
    {
        public long Id { get; set; }
        public string Chart { get; set; }
        public string Ymd { get; set; }
        public string Kind { get; set; }
        public string UserId { get; set; }
    }

    /// <summary>One page of a note: its image as PNG bytes.</summary>
    public class TnoteItem
    {
        public long TnoteId { get; set; }
        public byte[] Image { get; set; }
    }
}
