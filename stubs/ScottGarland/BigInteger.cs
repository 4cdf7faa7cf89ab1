// Replacement for ScottGarland.BigInteger: a class handing its arithmetic on to System.Numerics.BigInteger.
using System.Globalization;
using N = System.Numerics.BigInteger;

namespace ScottGarland
{
	public class BigInteger
	{
		readonly N v;

		BigInteger(N v) { this.v = v; }
		public BigInteger(string s) : this(N.Parse(s, NumberStyles.Integer, CultureInfo.InvariantCulture)) { }
		public BigInteger(long n) : this(new N(n)) { }

		public static implicit operator BigInteger(int n) { return new BigInteger(n); }
		public static implicit operator BigInteger(long n) { return new BigInteger(n); }

		public static BigInteger operator +(BigInteger a, BigInteger b) { return new BigInteger(a.v + b.v); }
		public static BigInteger operator -(BigInteger a, BigInteger b) { return new BigInteger(a.v - b.v); }
		public static BigInteger operator *(BigInteger a, BigInteger b) { return new BigInteger(a.v * b.v); }
		public static BigInteger operator /(BigInteger a, BigInteger b) { return new BigInteger(a.v / b.v); }

		public static bool operator <(BigInteger a, BigInteger b) { return a.v < b.v; }
		public static bool operator >(BigInteger a, BigInteger b) { return a.v > b.v; }
		public static bool operator <=(BigInteger a, BigInteger b) { return a.v <= b.v; }
		public static bool operator >=(BigInteger a, BigInteger b) { return a.v >= b.v; }
		public static bool operator ==(BigInteger a, BigInteger b) { return a is null ? b is null : b is not null && a.v == b.v; }
		public static bool operator !=(BigInteger a, BigInteger b) { return !(a == b); }

		public override bool Equals(object o) { return o is BigInteger b && v == b.v; }
		public override int GetHashCode() { return v.GetHashCode(); }
		public override string ToString() { return v.ToString(CultureInfo.InvariantCulture); }
	}
}
