// Stand-in for ScottGarland.BigInteger: hands on to System.Numerics.BigInteger, with only what the
// game's scripts use (comparison with and division by small numbers).
namespace ScottGarland
{
    public struct BigInteger
    {
        readonly System.Numerics.BigInteger m_Value;
        BigInteger(System.Numerics.BigInteger value) { m_Value = value; }
        public static implicit operator BigInteger(int value) { return new BigInteger(value); }
        public static bool operator ==(BigInteger a, BigInteger b) { return a.m_Value == b.m_Value; }
        public static bool operator !=(BigInteger a, BigInteger b) { return a.m_Value != b.m_Value; }
        public static BigInteger operator /(BigInteger a, BigInteger b) { return new BigInteger(a.m_Value / b.m_Value); }
        public override bool Equals(object obj) { return obj is BigInteger && m_Value == ((BigInteger)obj).m_Value; }
        public override int GetHashCode() { return m_Value.GetHashCode(); }
    }
}
