/// <summary>
/// Iron is 0; the value is the data row of the boxes table.
/// </summary>
public enum BoxType {
    Iron,
    Steel,
    Golden,
    Diamond
}
