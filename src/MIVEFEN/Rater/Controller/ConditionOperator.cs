namespace MIVEFEN.Rater.Controller
{
    /// <summary>
    /// Available operators for editor conditions
    /// </summary>
    public enum ConditionOperator
    {
        /// <summary>
        /// Equal is 0, the value of an unset ConditionOperator.
        /// </summary>
        Equal,
        NotEqual,
        LessThan,
        LEqualThan,
        GreaterThan,
        GEqualThan
    }
}
