// Stand-in for the tolua# runtime (not tolua#): the table of C# objects handed to Lua. A userdata holds the
// object's index; a reference object pushed again gets the same userdata back while Lua still holds it.
using System.Collections.Generic;

namespace LuaInterface
{
    internal class ObjectTranslator
    {
        readonly Dictionary<int, object> objects = new Dictionary<int, object>();
        readonly Dictionary<object, int> indexes = new Dictionary<object, int>(ReferenceEqualityComparer.Instance);
        int next = 1;

        public int Add(object o, bool byReference)
        {
            int idx = next++;
            if (next == int.MaxValue) next = 1;
            objects[idx] = o;
            if (byReference) indexes[o] = idx;
            return idx;
        }

        public bool TryGetIndex(object o, out int idx) { return indexes.TryGetValue(o, out idx); }

        public object Get(int idx)
        {
            objects.TryGetValue(idx, out object o);
            return o;
        }

        public void Set(int idx, object o) { if (objects.ContainsKey(idx)) objects[idx] = o; }

        public void Remove(int idx)
        {
            if (!objects.Remove(idx, out object o)) return;
            if (o != null && indexes.TryGetValue(o, out int cur) && cur == idx) indexes.Remove(o);
        }

        public int Count { get { return objects.Count; } }

        public void Clear()
        {
            objects.Clear();
            indexes.Clear();
        }
    }
}
