/*
 * Caches one value per key, made by a creator function, so a key is usually computed only once.
 * Get reads without taking the lock, and a miss falls to AddValue. AddValue runs the creator
 * outside the lock, then publishes a new copy of the dictionary while holding it.
 */
using System;
using System.Collections.Generic;

namespace Newtonsoft.Json.Utilities
{
    internal class ThreadSafeStore<TKey, TValue>
    {
        private Dictionary<TKey, TValue> _store;
        private readonly object _lock = new object();
        private readonly Func<TKey, TValue> _creator;

        public ThreadSafeStore(Func<TKey, TValue> creator)
        {
            if (creator == null)
            {
                throw new ArgumentNullException("creator");
            }

            this._creator = creator;

        }

        public TValue Get(TKey key)
        {
            if (_store == null)
            {
                return AddValue(key);
            }

            TValue value;
            if (!_store.TryGetValue(key, out value))
            {
                return AddValue(key);
            }

            return value;
        }

        private TValue AddValue(TKey key)
        {
            TValue value = _creator(key);

            lock (_lock)
            {
                if (_store == null)
                {
                    _store = new Dictionary<TKey, TValue>();
                    _store[key] = value;
                }
                else
                {
                    // double check locking
                    TValue value2;
                    // Another thread may have stored this key after Get missed. Its value wins and
                    // the one just created is dropped, so the creator can run more than once for a
                    // key.
                    if (_store.TryGetValue(key, out value2))
                    {
                        return value2;
                    }

                    // Copy-on-write: readers in Get never see a dictionary being changed, at the
                    // cost of copying every entry on each add.
                    Dictionary<TKey, TValue> newStore = new Dictionary<TKey, TValue>(_store);
                    newStore[key] = value;

                    _store = newStore;
                }

                return value;
            }
        }
    }
}
