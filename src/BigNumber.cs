/*
 * Wraps a double, held in an anti-cheat ObscuredDouble, as a game number with arithmetic,
 * comparisons and display text. The decimal exponent is computed on first use and then cached.
 * GetAmount turns that exponent into a suffix for each group of three digits, so large values
 * print as, for example, 1.23M. GetSaveFormat writes exponential text that the string constructor
 * parses back. Ordering operators and comparisons with a double use values truncated to two
 * decimals, while equality between two BigNumbers compares the stored values exactly.
 */
using System;
using System.Globalization;
using UnityEngine;
using Object = System.Object;
using CodeStage.AntiCheat.ObscuredTypes;

[Serializable]
public struct BigNumber
{
    public ObscuredDouble val;
    /// <summary>
    /// One suffix per group of three digits; the 31 entries cover exponents up to 92, which is why
    /// GetAmount switches to G3 from 93.
    /// </summary>
    private static readonly string[] suffix = new string[] { "", "K", "M", "B", "T", "aa", "bb", "cc", "dd", "ee",
                                                            "ff", "gg", "hh", "ii", "jj", "kk", "ll", "mm", "nn",
                                                            "oo", "pp", "qq", "rr", "ss", "tt", "uu", "vv", "ww",
                                                            "xx", "yy", "zz" };

    private const double epsilon = 1e-7;
    /// <summary>
    /// Scale used to truncate to two decimals in FloorRoundedValue.
    /// </summary>
    private const double acurracy = 100;

    /// <summary>
    /// Cached decimal exponent; null means it has not been computed yet, and every arithmetic
    /// result starts with it null.
    /// </summary>
    private ObscuredInt? index;

    public BigNumber(BigNumber number)
    {
        this.val = number.val;
        this.index = number.eNotationIndex;
    }

    /// <summary>
    /// Null, empty and unparseable text all give 0. Parsing uses the invariant culture, so the
    /// output of GetSaveFormat reads back.
    /// </summary>
    public BigNumber(string s)
    {
        if (string.IsNullOrEmpty(s))
        {
            val = 0d;
            index = null;

            return;
        }

        double result;
        if (double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out result))
        {
            val = result;
        }
        else
        {
            val = 0d;
        }
        index = null;
        return;
    }

    public BigNumber(double d)
    {
        val = d;
        index = null;
    }

    public BigNumber(int d)
    {
        this.val = Convert.ToInt32(d);
        this.index = null;
    }

    ObscuredInt eNotationIndex
    {
        get
        {
            if (!index.HasValue)
            { index = (ObscuredInt)GetMultiplier(val); }
            return index.Value;
        }
    }

    public int GetIndex()
    {
        return (int)eNotationIndex;
    }

    public double GetValue()
    {
        return (double)val;
    }

    private double FlooredValue()
    {
        return Math.Floor(GetValue());
    }
    /// <summary>
    /// Truncates toward negative infinity at two decimals: 3.14159 gives 3.14, and -1.234 gives
    /// -1.24.
    /// </summary>
    public double FloorRoundedValue()
    {
        var number = GetValue();
        number *= acurracy;
        number = Math.Floor(number);
        number /= acurracy;
        return number;
    }

    public string GetAmount()
    {
        int multipirer = GetIndex();

        // Values below 10 print truncated to two decimals. Exponent 1 (10 to 99.99) is truncated
        // to one decimal, so 45.67 prints as 45.6.
        if (multipirer < 1)
        {
            return FloorRoundedValue().ToString("0.##");
        }
        else if (multipirer == 1)
        {
            return (((int)(GetValue() / 0.1)) / 10d).ToString("0.##");
        }
        else if (multipirer >= 93)
        {
            return val.ToString("G3");
        }
        else
        {
            // Dividing by 10^(m-2) and then by 10^(2 - m%3) divides by 10^(3 × (m/3)). For
            // 1234567, m is 6: 1234567 / 10^4 / 10^2 = 1.234567, printed as 1.23 with suffix M.
            // For 100 to 999 both divisors are 1 and the suffix is empty.
            int index = multipirer / 3;
            var powerDivisor = MyPow(10, multipirer - 2);
            var fractionDivisor = MyPow(10.0, 2 - multipirer % 3);
            return (GetValue() / powerDivisor / fractionDivisor).ToString("0.##") + suffix[index];
        }
    }

    internal string GetSaveFormat()
    {
        // Exponential text with a six-digit mantissa; 1234567 becomes 1.234567E+006.
        return GetValue().ToString("E6", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Exponentiation by squaring for non-negative exponents; an exponent of 0 or less returns 1.
    /// </summary>
    static double MyPow(double num, int exp)
    {
        double result = 1.0;
        while (exp > 0)
        {
            if (exp % 2 == 1)
                result *= num;
            exp >>= 1;
            num *= num;
        }

        return result;
    }

    internal float GetAmountFloat()
    {
        return System.Convert.ToSingle((double)val);
    }

    /// <summary>
    /// Counts powers of ten of the absolute value: 12345 gives 4 and 0.05 gives -2. Magnitudes
    /// below epsilon give 0, so zero does not loop forever.
    /// </summary>
    public static int GetMultiplier(double d)
    {
        int multiplier = 0;
        if (d < 0)
        {
            d = d * -1;
        }
        if (d < BigNumber.epsilon)
        {
            return multiplier;
        }
        else if (d < 1)
        {
            while (d < 1)
            {
                d *= 10;
                multiplier--;
            }
        }
        else
        {
            while (d >= 10)
            {
                d /= 10;
                multiplier++;
            }
        }
        return multiplier;
    }

    public static explicit operator double(BigNumber x)
    {
        return (double)x.val;
    }

    public static explicit operator float(BigNumber x)
    {
        return System.Convert.ToSingle((double)x.val);
    }

    public static implicit operator BigNumber(int value)
    {
        return new BigNumber(value);
    }

    public static implicit operator BigNumber(double value)
    {
        return new BigNumber(value);
    }

    // Basic Arithmetic operators
    public static BigNumber operator +(BigNumber left, BigNumber right)
    {
        return new BigNumber((double)left.val + (double)right.val);
    }

    public static BigNumber operator +(BigNumber left, double right)
    {
        return new BigNumber((double)left.val + right);
    }

    public static BigNumber operator +(double left, BigNumber right)
    {
        return new BigNumber(left + (double)right.val);
    }

    public static BigNumber operator -(BigNumber left, BigNumber right)
    {
        return new BigNumber((double)left.val - (double)right.val);
    }

    public static BigNumber operator -(BigNumber left, double right)
    {
        return new BigNumber((double)left.val - right);
    }

    public static BigNumber operator -(double left, BigNumber right)
    {
        return new BigNumber(left - (double)right.val);
    }

    public static BigNumber operator *(BigNumber left, BigNumber right)
    {
        return new BigNumber((double)left.val * (double)right.val);
    }

    public static BigNumber operator *(BigNumber left, double right)
    {
        return new BigNumber((double)left.val * right);
    }

    /// <summary>
    /// Rounds the float to four decimals before multiplying, so 1.23456f acts as 1.2346.
    /// </summary>
    public static BigNumber operator *(BigNumber left, float right)
    {
        return new BigNumber((double)left.val * System.Math.Round(Convert.ToDouble(right), 4));
    }

    public static BigNumber operator *(double left, BigNumber right)
    {
        return new BigNumber(left * (double)right.val);
    }

    public static BigNumber operator *(float left, BigNumber right)
    {
        return new BigNumber(System.Math.Round(Convert.ToDouble(left), 4) * (double)right.val);
    }

    public static BigNumber operator /(BigNumber left, BigNumber right)
    {
        return new BigNumber((double)left.val / (double)right.val);
    }

    public static BigNumber operator /(BigNumber left, double right)
    {
        return new BigNumber((double)left.val / right);
    }

    /// <summary>
    /// Truncates both sides to two decimals first, so 1.239 and 1.231 compare as equal here.
    /// </summary>
    public static bool operator >=(BigNumber left, BigNumber right)
    {
        return left.FloorRoundedValue() >= right.FloorRoundedValue();
    }

    public static bool operator >=(int left, BigNumber right)
    {
        return left >= right.FloorRoundedValue();
    }

    public static bool operator <=(int left, BigNumber right)
    {
        return left <= right.FloorRoundedValue();
    }

    public static bool operator <=(BigNumber left, BigNumber right)
    {
        return left.FloorRoundedValue() <= right.FloorRoundedValue();
    }

    public static bool operator >(BigNumber left, BigNumber right)
    {
        return left.FloorRoundedValue() > right.FloorRoundedValue();
    }

    public static bool operator <(BigNumber left, BigNumber right)
    {
        return left.FloorRoundedValue() < right.FloorRoundedValue();
    }

    /// <summary>
    /// Compares truncated values within epsilon, so a BigNumber of 2.001 equals 2.0.
    /// </summary>
    public static bool operator ==(BigNumber left, double right)
    {
        return Math.Abs(left.FloorRoundedValue() - new BigNumber(right).FloorRoundedValue()) < epsilon;
    }

    public static bool operator !=(BigNumber left, double right)
    {
        return Math.Abs(left.FloorRoundedValue() - new BigNumber(right).FloorRoundedValue()) >= epsilon;
    }

    public static bool operator ==(double left, BigNumber right)
    {
        return Math.Abs(new BigNumber(left).FloorRoundedValue() - right.FloorRoundedValue()) < epsilon;
    }

    public static bool operator !=(double left, BigNumber right)
    {
        return Math.Abs(new BigNumber(left).FloorRoundedValue() - right.FloorRoundedValue()) >= epsilon;
    }

    public override bool Equals(object o)
    {
        if (o == null)
            return false;
        if (GetType() != o.GetType())
            return false;
        return Equals((BigNumber)o);
    }
    public override int GetHashCode()
    {
        return val.GetHashCode();
    }
    /// <summary>
    /// Compares the stored values exactly, without the truncation the other comparisons use.
    /// </summary>
    public bool Equals(BigNumber other)
    {
        return Object.Equals(val, other.val);
    }

    public static bool operator ==(BigNumber left, BigNumber right)
    {
        if (object.ReferenceEquals(left, right))
            return true;
        else
            return left.Equals(right);
    }

    public static bool operator !=(BigNumber left, BigNumber right)
    {
        return !(left == right);
    }
}
