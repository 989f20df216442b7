/*
 * Saves and loads one BigNumber per unit type through PlayerPrefsController, keyed by the type's
 * name plus "eNotationAmount", with a default string used when nothing is stored.
 */
using UnityEngine;

public class UnitsDataController
{
    public UnitsDataController() { }

    public static BigNumber LoadBigNumber(UnitType unitType, string defaultENotationAmount = "0")
    {
        string eNotationAmount = PlayerPrefsController.GetString(unitType.ToString() + "eNotationAmount", defaultENotationAmount);
        return new BigNumber(eNotationAmount);
    }

    public static void SaveBigNumber(BigNumber unitAmount, UnitType unitType)
    {
        PlayerPrefsController.SetString(unitType.ToString() + "eNotationAmount", unitAmount.GetSaveFormat());
    }
}
