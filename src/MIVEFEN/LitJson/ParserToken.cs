namespace MIVEFEN.LitJson
{
    /// <summary>
    /// None starts at Char.MaxValue + 1, which is 65536, so every token value sits above any single
    /// char value.
    /// </summary>
    internal enum ParserToken : int
    {
        // Lexer tokens
        None = System.Char.MaxValue + 1,
        Number,
        True,
        False,
        Null,
        CharSeq,
        Char,

        // Parser Rules
        Text,
        Object,
        ObjectPrime,
        Pair,
        PairRest,
        Array,
        ArrayPrime,
        Value,
        ValueRest,
        String,

        // End of input
        End,

        // The empty rule
        Epsilon
    }
}
