/*
 * Two-value orientation choice: Horizontal (0) or Vertical (1).
 */
namespace Extensions.Printables
{
    public enum PrintDir
    {
        Horizontal,
        Vertical
    }
}
