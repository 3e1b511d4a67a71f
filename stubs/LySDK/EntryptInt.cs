// Stand-in for the Ly SDK (welvabex): EntryptInt, an int kept masked in memory that behaves like an int.
using System;

namespace welvabex
{
    public struct EntryptInt : IEquatable<EntryptInt>, IComparable<EntryptInt>
    {
        private static int nextKey = 0x2F6B1D37;

        // The value is stored XOR-ed with a per-instance key; the default (both 0) reads as 0.
        private readonly int masked;
        private readonly int key;

        public EntryptInt(int value)
        {
            key = NewKey();
            masked = value ^ key;
        }

        private int Value
        {
            get { return masked ^ key; }
        }

        private static int NewKey()
        {
            unchecked
            {
                nextKey = nextKey * 1103515245 + 12345;
                return nextKey | 1;
            }
        }

        public static implicit operator EntryptInt(int value)
        {
            return new EntryptInt(value);
        }

        public static implicit operator int(EntryptInt value)
        {
            return value.Value;
        }

        public static EntryptInt operator ++(EntryptInt value)
        {
            return new EntryptInt(value.Value + 1);
        }

        public static EntryptInt operator --(EntryptInt value)
        {
            return new EntryptInt(value.Value - 1);
        }

        public bool Equals(EntryptInt other)
        {
            return Value == other.Value;
        }

        public override bool Equals(object obj)
        {
            if (obj is EntryptInt)
            {
                return Equals((EntryptInt)obj);
            }
            if (obj is int)
            {
                return Value == (int)obj;
            }
            return false;
        }

        public override int GetHashCode()
        {
            return Value.GetHashCode();
        }

        public int CompareTo(EntryptInt other)
        {
            return Value.CompareTo(other.Value);
        }

        public override string ToString()
        {
            return Value.ToString();
        }
    }
}
