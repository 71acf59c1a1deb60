using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace QuavaRel.DiagnosticApp.Core.Services.Action
{
    /// <summary>
    /// Thread-safe set (the callbacks of one requested vardb).
    /// </summary>
    public class ConcurrentHashSet<T> : IEnumerable<T>
    {
        private readonly ConcurrentDictionary<T, byte> _items = new ConcurrentDictionary<T, byte>();

        public bool Add(T item)
        {
            return _items.TryAdd(item, 0);
        }

        public bool Remove(T item)
        {
            byte removed;
            return _items.TryRemove(item, out removed);
        }

        public IEnumerator<T> GetEnumerator()
        {
            return _items.Keys.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
