/// <summary>
/// Tap text kinds: GearUp (0) or Nitrous (1).
/// </summary>
public enum TapTextType {
    GearUp,
    Nitrous
}
