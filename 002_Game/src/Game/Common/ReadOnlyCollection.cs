/*
 * Wraps an array and a separately stored count, exposing the count and read access by int or uint
 * index; neither indexer checks the index against count.
 */
namespace Game.Common {
    public struct ReadOnlyCollection<T> {
        int _count;
        T[] _array;

        public ReadOnlyCollection(int count, T[] array) {
            _count = count;
            _array = array;
        }

        public int count {
            get { return _count; }
        }

        public T this[int index] {
            get { return _array[index]; }
        }

        public T this[uint index] {
            get { return _array[index]; }
        }
    }
}
