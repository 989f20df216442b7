/// <summary>
/// One row of car_gears.
/// </summary>
public class CarGearsData
{
    public int id;
    public int gear;
    public float gearSpeedModifier;
    public float gearPercentReq;
}
