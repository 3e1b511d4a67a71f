// Stand-in for the Ly SDK (welvabex): EntryptInt, an int value as the code uses it (converted to and from int).
namespace welvabex
{
    public struct EntryptInt
    {
        private readonly int value;

        public EntryptInt(int value)
        {
            this.value = value;
        }

        public static implicit operator EntryptInt(int value)
        {
            return new EntryptInt(value);
        }

        public static implicit operator int(EntryptInt value)
        {
            return value.value;
        }

        public override string ToString()
        {
            return value.ToString();
        }
    }
}
