// Stand-in for the host's ConvenientLib: the presenter base, the view base and the date parsing.
using System;
using System.Globalization;
using System.Windows.Forms;

namespace ConvenientLib.DI
{
    public interface IViewBase
    {
        string Text { get; set; }
        event FormClosedEventHandler FormClosed;
    }

    public abstract class PresenterBase<TView, TArgs>
    {
        public TView View { get; set; }
        public abstract void Initialize(TArgs args);
    }
}

namespace ConvenientLib.Common.Extensions
{
    public static class StringExtensions
    {
        /// <summary>Parses yyyyMMdd; throws on null or any other text.</summary>
        public static DateTime ToDateTime(this string ymd)
        {
            return DateTime.ParseExact(ymd, "yyyyMMdd", CultureInfo.InvariantCulture);
        }
    }
}
