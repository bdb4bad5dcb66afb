// Stand-in for Sbatman.Serialize (not available here); only what the game and the engine stand-in
// call: a typed packet holding a list of values in the order they were added.
using System.Collections.Generic;

namespace Sbatman.Serialize
{
    public class Packet
    {
        private readonly List<object> _Objects = new List<object>();

        public readonly int Type;

        public Packet(int type)
        {
            Type = type;
        }

        public void Add(object value)
        {
            _Objects.Add(value);
        }

        public object[] GetObjects() => _Objects.ToArray();
    }
}
