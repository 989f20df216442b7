/// <summary>
/// Currency icons: four kinds, then gray versions in the same order, so each gray value equals its
/// base plus 4.
/// </summary>
public enum IconIndex {
    Cash,
    Collect,
    Premium,
    Ascend,
    GrayCash,
    GrayCollect,
    GrayPremium,
    GrayAscend
}
