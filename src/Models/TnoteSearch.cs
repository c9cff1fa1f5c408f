/*
 * Holds the date range, kind and all-users flag used to list notes; StartDate and EndDate convert
 * the stored date strings again on each read.
 */
using ConvenientLib.Common.Extensions;
using System;

namespace beldaNia.Tnote.Models
{
    public class TnoteSearch
    {
        public string StartYmd { get; set; }
        public string EndYmd { get; set; }

        public string Kind { get; set; }
        /// <summary>
        /// When false, listing and history keep only notes whose user id equals the active user's
        /// id, compared in lower case.
        /// </summary>
        public bool ShowAllUsers { get; set; }


        public DateTime StartDate => StartYmd.ToDateTime();
        public DateTime EndDate => EndYmd.ToDateTime();
    }
}
