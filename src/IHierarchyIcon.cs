/// <summary>
/// Supplies a read-only icon path for the editor hierarchy.
/// </summary>
public interface IHierarchyIcon {
    string EditorIconPath { get; }
}
