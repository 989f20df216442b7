/*
 * Holds a possibly huge game quantity as a float mantissa times a power of ten, kept in anti-cheat
 * obscured fields, plus a display number with a thousand-step suffix. Values come from a unit
 * type, a copy, or a string written either in E notation or with a trailing suffix such as K or
 * aa. Arithmetic and comparisons rescale the right operand to the left operand's exponent, work on
 * mantissas, and then renormalize. Each constructor and each operator returning a UnitAmount ends
 * with RecalculaPrefix, which rounds the mantissa and rebuilds the display amount and suffix
 * printed by GetAmount and GetSeparateAmount.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

[Serializable]
public class UnitAmount
{
    /// <summary>
    /// Mantissa; normalization keeps its magnitude roughly between 1 and 10, going below 1 only
    /// once the exponent has reached 0.
    /// </summary>
    public ObscuredFloat eNotationAmount;
    /// <summary>
    /// Power of ten applied to the mantissa: 2.5 with factor 7 means 25,000,000.
    /// </summary>
    public ObscuredInt eNotationMultiplyingFactor;

    /// <summary>
    /// Display values rebuilt by RecalculaPrefix; arithmetic and comparisons never read them.
    /// </summary>
    float amount;
    string prefix;
    public UnitType unitType;

    public UnitAmount(UnitType _unitType)
    {
        unitType = _unitType;
        eNotationAmount = 0;
        eNotationMultiplyingFactor = 0;
        amount = 0;
        RecalculaPrefix();
    }

    public UnitAmount(UnitAmount _unitAmount)
    {
        unitType = _unitAmount.unitType;
        eNotationAmount = _unitAmount.eNotationAmount;
        eNotationMultiplyingFactor = _unitAmount.eNotationMultiplyingFactor;
        amount = _unitAmount.amount;
        prefix = _unitAmount.prefix;

        RecalculaPrefix();
    }

    //1.23E+456
    public UnitAmount(string _eNotation, UnitType _unitType)
    {
        unitType = _unitType;
        // Commas become dots before invariant-culture parsing, so "1,5E+3" reads as 1.5E+3 and
        // text written by GetENotation under a comma-decimal culture reads back.
        _eNotation = _eNotation.Replace(",", ".");

        // Only an uppercase E selects this branch. A lowercase "1e5" goes to the suffix branch,
        // where float parsing still reads it as 100000 with factor 0.
        if (_eNotation.Contains("E"))
        {
            float res;
            float.TryParse(_eNotation.Split(new char[] { 'E' }, StringSplitOptions.RemoveEmptyEntries)[0], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out res);
            // If the mantissa does not parse, res is 0 and the whole value becomes zero whatever
            // the exponent.
            eNotationAmount = res;

            int multiplier;
            // The exponent keeps its sign, so "1.23E+456" gives factor 456, and "1E-05" and
            // GetENotation's "1E+-5" give -5. If the exponent does not parse, the factor stays 0.
            if (int.TryParse(_eNotation.Split(new char[] { 'E' }, StringSplitOptions.RemoveEmptyEntries)[1].TrimStart('+'), out multiplier))
            {
                eNotationMultiplyingFactor = multiplier;
            }
        }
        else
        {
            //10K
            string numberToParse = RemoveLetters(_eNotation);
            float res;
            // Example "10K": the letters are stripped to "10", the mantissa is 10, and the suffix
            // K then sets factor 3. The mantissa is not normalized here, so "1500K" keeps 1500
            // with factor 3 and displays as 1500K until an operator renormalizes it. A failed
            // parse leaves the mantissa at 0.
            if (float.TryParse(numberToParse, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out res))
            {
                eNotationAmount = res;
            }
            amount = eNotationAmount;

            GetMultiplierFromString(_eNotation);
        }

        RecalculaPrefix();
    }

    /// <summary>
    /// Strips one or two trailing letters, matching the suffix lengths GetMultiplierFromString
    /// reads. A one-character string is never stripped, and a two-character string such as "aa"
    /// loses only its last letter, leaving "a", which fails to parse.
    /// </summary>
    string RemoveLetters(string data)
    {
        int toRemove = 0;

        if (data.Length > 1 && char.IsLetter(data[data.Length - 1]))
        {
            if (data.Length > 2 && char.IsLetter(data[data.Length - 2]))
            {
                toRemove++;
            }
            toRemove++;
        }

        return data.Substring(0, data.Length - toRemove);
    }

    public UnitType GetUnitType()
    {
        return unitType;
    }

    /// <summary>
    /// Equals and GetHashCode keep reference identity while == compares numeric value, so two equal
    /// amounts in separate objects are == but not Equals.
    /// </summary>
    public override bool Equals(object obj)
    {
        return base.Equals(obj);
    }

    public override int GetHashCode()
    {
        return base.GetHashCode();
    }

    /// <summary>The override for minus  (-) operator.</summary>
    public static UnitAmount operator -(UnitAmount left, UnitAmount right)
    {
        //it is only needed to compute magnitude
        UnitAmount result = new UnitAmount(left);

        // Rescales right to left's exponent: 5E+3 minus 2E+2 uses 2 × 10^-1 = 0.2, giving mantissa
        // 4.8 with factor 3.
        float val = right.eNotationAmount * Mathf.Pow(10, right.eNotationMultiplyingFactor - left.eNotationMultiplyingFactor);
        result.eNotationAmount = left.eNotationAmount - val;

        // A gap of 39 or more in exponents overflows the float power to infinity, so the result
        // becomes the right operand alone with its sign flipped: 5E+3 minus 2E+50 gives -2E+50.
        if (float.IsInfinity(result.eNotationAmount))
        {
            result.eNotationAmount = -right.eNotationAmount; //we need to minus here too, otherwise sign would be lost
            result.eNotationMultiplyingFactor = right.eNotationMultiplyingFactor;
        }

        // Cancellation is fixed up here: 5E+3 minus 4.9E+3 leaves about 0.1 with factor 3, which
        // is renormalized to about 1E+2.
        result.GetENotationMultiplyingFactor();
        result.RecalculaPrefix();

        return result;
    }
    public static UnitAmount operator +(UnitAmount left, UnitAmount right)
    {
        UnitAmount result = new UnitAmount(left);
        // Same alignment as subtraction. When right is far smaller, 10 to a large negative power
        // shrinks toward 0 and the result stays essentially left.
        float val = right.eNotationAmount * Mathf.Pow(10, right.eNotationMultiplyingFactor - left.eNotationMultiplyingFactor);
        result.eNotationAmount = left.eNotationAmount + val;

        if (float.IsInfinity(result.eNotationAmount))
        {
            result.eNotationAmount = right.eNotationAmount; //object is so small we can leave it that way, result will be really close anyway
            result.eNotationMultiplyingFactor = right.eNotationMultiplyingFactor;
        }

        result.GetENotationMultiplyingFactor();
        result.RecalculaPrefix();

        return result;
    }
    public static UnitAmount operator +(float left, UnitAmount right)
    {
        // The float is first parsed from its ToString text, so its exponent comes from that text:
        // 1500 becomes mantissa 1500 with factor 0, while large floats print in E notation such as
        // 1E+20.
        UnitAmount result = new UnitAmount(left.ToString(), right.unitType);
        // Right is rescaled to the parsed float's exponent before adding, not the other way round.
        float val = right.eNotationAmount * Mathf.Pow(10, right.eNotationMultiplyingFactor - result.eNotationMultiplyingFactor);
        result.eNotationAmount = result.eNotationAmount + val;

        if (float.IsInfinity(result.eNotationAmount))
        {
            result.eNotationAmount = right.eNotationAmount; //object is so small we can leave it that way, result will be really close anyway
            result.eNotationMultiplyingFactor = right.eNotationMultiplyingFactor;
        }

        result.GetENotationMultiplyingFactor();
        result.RecalculaPrefix();

        return result;
    }
    public static UnitAmount operator +(UnitAmount left, float right)
    {
        // Mirrors the float-first overload with the operands swapped; the float's exponent is
        // again the reference.
        UnitAmount result = new UnitAmount(right.ToString(), left.unitType);
        float val = left.eNotationAmount * Mathf.Pow(10, left.eNotationMultiplyingFactor - result.eNotationMultiplyingFactor);
        result.eNotationAmount = result.eNotationAmount + val;

        if (float.IsInfinity(result.eNotationAmount))
        {
            result.eNotationAmount = left.eNotationAmount; //object is so small we can leave it that way, result will be really close anyway
            result.eNotationMultiplyingFactor = left.eNotationMultiplyingFactor;
        }

        result.GetENotationMultiplyingFactor();
        result.RecalculaPrefix();

        return result;
    }

    public static UnitAmount operator *(UnitAmount left, float right)
    {
        UnitAmount result = new UnitAmount(left);
        // Only the mantissa is scaled, and normalization moves the excess into the exponent: 5E+3
        // times 40 gives 200 with factor 3, which becomes 2E+5.
        result.eNotationAmount = result.eNotationAmount * right;

        result.GetENotationMultiplyingFactor();
        result.RecalculaPrefix();

        return result;
    }

    //division
    public static float operator /(UnitAmount left, UnitAmount right)
    {
        // Returns a plain float ratio: 6E+5 divided by 3E+2 rescales right to 0.003 and returns
        // 2000. A zero right mantissa yields infinity or NaN, as float division does.
        float val = right.eNotationAmount * Mathf.Pow(10, right.eNotationMultiplyingFactor - left.eNotationMultiplyingFactor);
        return left.eNotationAmount / val;
    }

    public static UnitAmount operator /(UnitAmount left, float right)
    {
        UnitAmount result = new UnitAmount(left);
        // Dividing can push the mantissa below 1, and normalization shifts it back while the
        // exponent is positive: 2E+3 divided by 4 gives 0.5 with factor 3, which becomes 5E+2.
        result.eNotationAmount = result.eNotationAmount / right;

        result.GetENotationMultiplyingFactor();
        result.RecalculaPrefix();

        return result;
    }


    //Compariton operators
    public static bool operator >=(UnitAmount left, UnitAmount right)
    {
        // Each ordering operator rescales right to left's exponent and compares mantissas. A right
        // operand far larger overflows to infinity and compares as larger; a far smaller one
        // shrinks toward 0.
        float val = right.eNotationAmount * Mathf.Pow(10, right.eNotationMultiplyingFactor - left.eNotationMultiplyingFactor);
        return left.eNotationAmount >= val;
    }

    public static bool operator <=(UnitAmount left, UnitAmount right)
    {
        float val = right.eNotationAmount * Mathf.Pow(10, right.eNotationMultiplyingFactor - left.eNotationMultiplyingFactor);
        return left.eNotationAmount <= val;
    }

    public static bool operator >(UnitAmount left, UnitAmount right)
    {
        float val = right.eNotationAmount * Mathf.Pow(10, right.eNotationMultiplyingFactor - left.eNotationMultiplyingFactor);
        return left.eNotationAmount > val;
    }

    public static bool operator <(UnitAmount left, UnitAmount right)
    {
        float val = right.eNotationAmount * Mathf.Pow(10, right.eNotationMultiplyingFactor - left.eNotationMultiplyingFactor);
        return left.eNotationAmount < val;
    }

    public static bool operator ==(UnitAmount left, UnitAmount right)
    {
        // If both are null, or both are same instance, return true.
        if (System.Object.ReferenceEquals(left, right))
            return true;

        // If one is null, but not both, return false.
        if (((object)left == null) || ((object)right == null))
            return false;

        // Equality is exact float equality after rescaling, so rounding in the power or the
        // mantissas decides ties.
        return left.eNotationAmount == right.eNotationAmount * Mathf.Pow(10, right.eNotationMultiplyingFactor - left.eNotationMultiplyingFactor);
    }

    public static bool operator !=(UnitAmount left, UnitAmount right)
    {
        // If both are null, or both are same instance, return false.
        if (System.Object.ReferenceEquals(left, right))
            return false;

        // If one is null, but not both, return true.
        if (((object)left == null) || ((object)right == null))
            return true;

        return left.eNotationAmount != right.eNotationAmount * Mathf.Pow(10, right.eNotationMultiplyingFactor - left.eNotationMultiplyingFactor);
    }

    /// <summary>
    /// Normalizes the mantissa. The first loop multiplies by 10 while it lies strictly between -1
    /// and 1 and the exponent is positive, so 0.05E+4 becomes 5E+2, 0.5E+0 stays, and a zero
    /// mantissa drives the exponent to 0. The second loop divides by 10 while the mantissa is 10 or
    /// more, or below -10: 250E+0 becomes 2.5E+2.
    /// </summary>
    private void GetENotationMultiplyingFactor()
    {
        while (eNotationAmount < 1 && eNotationAmount > -1 && eNotationMultiplyingFactor > 0)
        {
            eNotationAmount = eNotationAmount * 10;
            eNotationMultiplyingFactor--;
        }

        while (eNotationAmount >= 10 || eNotationAmount < -10)
        {
            eNotationAmount = eNotationAmount / 10;
            eNotationMultiplyingFactor++;
        }
    }

    public string GetAmount()
    {
        // A zero display amount prints "0". Otherwise up to two decimals are printed before the
        // suffix, so 2.5E+7 prints "25M" and 1.234E+3 prints "1.23K".
        if (amount == 0)
        {
            return amount.ToString();
        }
        else { return amount.ToString("#.##") + prefix; }
    }

    public float GetAmountFloat()
    {
        // Full value as a float, which becomes infinity once the exponent passes float range,
        // around 10^38.
        return eNotationAmount * Mathf.Pow(10, eNotationMultiplyingFactor);
    }

    public string GetSeparateAmount()
    {
        if (amount == 0)
        {
            return amount.ToString();
        }
        else
        {
            // A fresh NumberFormatInfo keeps invariant defaults apart from the group separator, so
            // "n" gives two decimals and a dot: 1234.5 prints as "1 234.50", and "1500K" as "1
            // 500.00K".
            System.Globalization.NumberFormatInfo format = new System.Globalization.NumberFormatInfo();
            format.NumberGroupSeparator = " ";
            return amount.ToString("n", format) + prefix;
        }
    }

    public string GetAmount(int digits)
    {
        // Rounds to the given number of decimals and prints in the current culture: amount 25.456
        // with 1 digit and prefix M gives "25.5M".
        return Math.Round(amount, digits).ToString() + prefix;
    }

    public string GetENotation()
    {
        // Writes the mantissa in the current culture and always puts "E+" before the exponent, in
        // the form the string constructor reads.
        return eNotationAmount.ToString() + "E+" + eNotationMultiplyingFactor;
    }

    public void RecalculaPrefix()
    {
        // GearScore keeps every mantissa decimal. Other types round the mantissa to as many
        // decimals as the exponent, clamped to 0..15, which keeps a normalized value in whole
        // units: 1.23456E+2 becomes 1.23E+2 (123). At exponent 0 the mantissa rounds to an integer
        // with midpoint-to-even, so 2.5 becomes 2.
        if (unitType != UnitType.GearScore)
        {
            eNotationAmount = (float) Math.Round(eNotationAmount, Mathf.Clamp(eNotationMultiplyingFactor, 0, 15));
        }

        // From exponent 100 upward, the suffix is the raw exponent and the display amount is the
        // bare mantissa, so 3.1E+120 prints as "3.1E+120".
        if (eNotationMultiplyingFactor >= 100)
        {
            prefix = ("E+" + eNotationMultiplyingFactor);
            amount = eNotationAmount;
        }
        else
        {
            // Each suffix covers three exponents, and the remainder scales the display amount:
            // exponent 7 is group 2, "M", with amount equal to the mantissa times 10. Groups 5 to
            // 30 use the doubled letters aa..zz, the same table GetMultiplierFromString reads
            // back.
            switch (eNotationMultiplyingFactor / 3)
            {
                case 0:
                    prefix = string.Empty;
                    break;
                case 1:
                    prefix = "K";
                    break;
                case 2:
                    prefix = "M";
                    break;
                case 3:
                    prefix = "B";
                    break;
                case 4:
                    prefix = "T";
                    break;
                case 5:
                    prefix = "aa";
                    break;
                case 6:
                    prefix = "bb";
                    break;
                case 7:
                    prefix = "cc";
                    break;
                case 8:
                    prefix = "dd";
                    break;
                case 9:
                    prefix = "ee";
                    break;
                case 10:
                    prefix = "ff";
                    break;
                case 11:
                    prefix = "gg";
                    break;
                case 12:
                    prefix = "hh";
                    break;
                case 13:
                    prefix = "ii";
                    break;
                case 14:
                    prefix = "jj";
                    break;
                case 15:
                    prefix = "kk";
                    break;
                case 16:
                    prefix = "ll";
                    break;
                case 17:
                    prefix = "mm";
                    break;
                case 18:
                    prefix = "nn";
                    break;
                case 19:
                    prefix = "oo";
                    break;
                case 20:
                    prefix = "pp";
                    break;
                case 21:
                    prefix = "qq";
                    break;
                case 22:
                    prefix = "rr";
                    break;
                case 23:
                    prefix = "ss";
                    break;
                case 24:
                    prefix = "tt";
                    break;
                case 25:
                    prefix = "uu";
                    break;
                case 26:
                    prefix = "vv";
                    break;
                case 27:
                    prefix = "ww";
                    break;
                case 28:
                    prefix = "xx";
                    break;
                case 29:
                    prefix = "yy";
                    break;
                case 30:
                    prefix = "zz";
                    break;
                default:
                    break;
            }

            amount = eNotationAmount * Mathf.Pow(10, eNotationMultiplyingFactor % 3);
        }
    }

    /// <summary>
    /// Reads the same one- or two-letter tail as RemoveLetters and sets only the exponent, to three
    /// times the suffix's group: "3.5M" gives 6 and "7bb" gives 18. Matching is case-sensitive, so
    /// an unknown or missing suffix such as "5k" gives exponent 0.
    /// </summary>
    public void GetMultiplierFromString(string data)
    {
        int toRemove = 0;

        if (data.Length > 1 && char.IsLetter(data[data.Length - 1]))
        {
            if (data.Length > 2 && char.IsLetter(data[data.Length - 2]))
            {
                toRemove++;
            }
            toRemove++;
        }

        string res = data.Substring(data.Length - toRemove, toRemove);

        int multiplier = 0;
        switch (res)
        {
            case "":
                multiplier = 0;
                break;
            case "K":
                multiplier = 1;
                break;
            case "M":
                multiplier = 2;
                break;
            case "B":
                multiplier = 3;
                break;
            case "T":
                multiplier = 4;
                break;
            case "aa":
                multiplier = 5;
                break;
            case "bb":
                multiplier = 6;
                break;
            case "cc":
                multiplier = 7;
                break;
            case "dd":
                multiplier = 8;
                break;
            case "ee":
                multiplier = 9;
                break;
            case "ff":
                multiplier = 10;
                break;
            case "gg":
                multiplier = 11;
                break;
            case "hh":
                multiplier = 12;
                break;
            case "ii":
                multiplier = 13;
                break;
            case "jj":
                multiplier = 14;
                break;
            case "kk":
                multiplier = 15;
                break;
            case "ll":
                multiplier = 16;
                break;
            case "mm":
                multiplier = 17;
                break;
            case "nn":
                multiplier = 18;
                break;
            case "oo":
                multiplier = 19;
                break;
            case "pp":
                multiplier = 20;
                break;
            case "qq":
                multiplier = 21;
                break;
            case "rr":
                multiplier = 22;
                break;
            case "ss":
                multiplier = 23;
                break;
            case "tt":
                multiplier = 24;
                break;
            case "uu":
                multiplier = 25;
                break;
            case "vv":
                multiplier = 26;
                break;
            case "ww":
                multiplier = 27;
                break;
            case "xx":
                multiplier = 28;
                break;
            case "yy":
                multiplier = 29;
                break;
            case "zz":
                multiplier = 30;
                break;
            default:
                break;
        }

        eNotationMultiplyingFactor = multiplier * 3;
    }
}
