/*
 * Contract for objects that write themselves into a StringBuilder and return a StringBuilder.
 */
namespace System.Text
{
    public interface IAppendable
    {
        StringBuilder AppendTo(StringBuilder builder);
    }
}
