/*
 * Enumerates a list from its last item to its first without copying it. SetItems affects only
 * enumerators created afterwards.
 */
using System.Collections;
using System.Collections.Generic;

sealed class ReverseEnumerable<T> : IEnumerable<T>
{
    List<T> _items;

    public ReverseEnumerable(List<T> items)
    {
        _items = items;
    }

    public void SetItems(List<T> items)
    {
        _items = items;
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    public IEnumerator<T> GetEnumerator()
    {
        return new ReverseEnumerator(_items);
    }

    sealed class ReverseEnumerator : IEnumerator<T>
    {
        List<T> _items;
        int _index;

        public ReverseEnumerator(List<T> items)
        {
            _items = items;
            Reset();
        }

        public void Dispose()
        {
            _items = null;
        }

        public bool MoveNext()
        {
            // The index starts at Count and steps down on each call: a list of three yields
            // indexes 2, 1 and 0 and then false. Once below 0 it stays false, and an empty list
            // gives false at once.
            if (_index < 0)
            {
                return false;
            }
            return --_index >= 0;
        }

        public void Reset()
        {
            // Takes the list's current Count, so items added before a Reset are included.
            _index = _items.Count;
        }

        object IEnumerator.Current
        {
            get { return Current; }
        }

        public T Current
        {
            get { return _items[_index]; }
        }
    }
}
