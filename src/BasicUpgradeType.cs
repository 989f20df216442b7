/// <summary>
/// Values run from 0 without gaps; the value is the column block in the upgrade tables.
/// </summary>
public enum BasicUpgradeType {
    Tap,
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
    Turbocharger
}
