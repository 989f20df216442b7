/*
 * Identifies a card by its type and index; == and != compare both fields.
 */
using System;

public struct CardInformations
{
    public CardType type;
    public int index;

    public CardInformations(CardType type, int index)
    {
        this.type = type;
        this.index = index;
    }
    /// <summary>
    /// base.Equals is ValueType.Equals, which compares the fields by value, so it agrees with ==.
    /// </summary>
    public override bool Equals(object obj)
    {
        return base.Equals(obj);
    }
    public override int GetHashCode()
    {
        return base.GetHashCode();
    }
    public static bool operator ==(CardInformations left, CardInformations right)
    {
        bool typeEquals = left.type == right.type;
        bool indexEquals = left.index == right.index;
        return typeEquals && indexEquals;
    }
    public static bool operator !=(CardInformations left, CardInformations right)
    {
        return !(left == right);
    }
}
