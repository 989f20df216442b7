/// <summary>
/// Single-method contract for anything that can be closed.
/// </summary>
public interface IClose {
    void Close();
}
