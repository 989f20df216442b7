/// <summary>
/// Values run from 0 without gaps; the value is the column block in the upgrade tables. The car
/// parts come first, so card and milestone ids 0..24 are the parts (CardAlbumController,
/// BasicUpgradeSkillsManager.LoadOwnedSkills); Tap is last and has no icon of its own.
/// </summary>
public enum BasicUpgradeType {
    SteeringWheel,
    Engine,
    Gears,
    Brakes,
    Wheels,
    Tires,
    Rims,
    Suspension,
    Intercooler,
    Suppresor,
    Clutch,
    Flywheel,
    IntakeSystem,
    Accelerator,
    Electronics,
    Injector,
    ExhaustSystem,
    Aerodynamics,
    Spoiler,
    Alternator,
    BatteryAndCables,
    WeightReduction,
    Pistons,
    ABS,
    Turbocharger,
    Tap
}
