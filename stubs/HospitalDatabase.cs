// Stand-in for the hospital database: its rows held in memory, loaded from a JSON file.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using pelnodexModels.Cs2002;

namespace HospitalDb
{
    public class HospitalDatabase
    {
        /// <summary>The open database, as the host's connection is open for all its libraries.</summary>
        public static HospitalDatabase Current { get; set; }

        public List<Tnote> Notes { get; set; } = new();
        public List<TnoteItem> Items { get; set; } = new();
        /// <summary>Writers' display names by user id.</summary>
        public Dictionary<string, string> Users { get; set; } = new();
        /// <summary>Patients' names by chart.</summary>
        public Dictionary<string, string> Patients { get; set; } = new();

        public static HospitalDatabase Load(string path)
        {
            return JsonConvert.DeserializeObject<HospitalDatabase>(File.ReadAllText(path));
        }
    }
}
