// Stand-in for the host's pelnodexModCommon: the signed-in user (the host's sign-in is not
// rebuilt), name look-ups in the hospital database stand-in, mapping, and the event hub.
using System;
using System.Collections.Generic;
using System.Linq;
using HospitalDb;

namespace pelnodexModCommon
{
    public interface IActiveUser
    {
        string Id { get; }
        string Name { get; }
    }

    public class ActiveUser : IActiveUser
    {
        public string Id { get; set; }
        public string Name { get; set; }
    }

    public static class modCommon
    {
        public static string userNameSeek(string userId) => Seek(HospitalDatabase.Current.Users, userId);

        public static string wjSunameSeek(string chart) => Seek(HospitalDatabase.Current.Patients, chart);

        private static string Seek(Dictionary<string, string> names, string key)
        {
            return key != null && names.TryGetValue(key, out string name) ? name : "";
        }
    }

    public static class MapExtensions
    {
        /// <summary>Copies the same-named public properties into a new TDest.</summary>
        public static TDest MapSingle<TSource, TDest>(this TSource source) where TDest : new()
        {
            TDest dest = new();
            foreach (var from in typeof(TSource).GetProperties().Where(p => p.CanRead))
            {
                var to = typeof(TDest).GetProperty(from.Name);
                if (to != null && to.CanWrite && to.PropertyType.IsAssignableFrom(from.PropertyType))
                {
                    to.SetValue(dest, from.GetValue(source));
                }
            }
            return dest;
        }
    }
}

namespace pelnodexModCommon.Hubs
{
    public interface IEventHub
    {
        void Register<T>(object subscriber, Action<T> handler);
        void Unregister<T>(object subscriber);
        void Notify<T>(T data);
    }

    /// <summary>Hands each Notify, in this process, to the handlers registered for its type.</summary>
    public class EventHub : IEventHub
    {
        private readonly List<(Type type, object subscriber, Delegate handler)> _handlers = new();

        public void Register<T>(object subscriber, Action<T> handler)
        {
            _handlers.Add((typeof(T), subscriber, handler));
        }

        public void Unregister<T>(object subscriber)
        {
            _handlers.RemoveAll(h => h.type == typeof(T) && h.subscriber == subscriber);
        }

        public void Notify<T>(T data)
        {
            foreach (var h in _handlers.Where(h => h.type == typeof(T)).ToList())
            {
                ((Action<T>)h.handler)(data);
            }
        }
    }

    /// <summary>What the caller sends the note form.</summary>
    public class CallerToTClickData
    {
        public string Chart { get; set; }
        public string Ymd { get; set; }
    }

    /// <summary>What the note form sends back to the caller whose form opened it.</summary>
    public class TClickToCallerData
    {
        public IntPtr ParentFormHandle { get; set; }
        public string Chart { get; set; }
    }
}
