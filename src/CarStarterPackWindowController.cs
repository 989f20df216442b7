/*
 * Shows a pack that grants premium units, a fixed perk and a car. amount[0] is the premium count,
 * amount[1] a one-based fixed perk index and amount[2] the car id, whose name, prefab and three
 * bonuses are displayed. Render texture slot 1 is prepared before the window opens and released
 * after it closes, around the car animation.
 */
using MIVEFEN.Localization;
using UnityEngine;
using UnityEngine.UI;
using MIVEFEN;

public class CarStarterPackWindowController : StarterPackWindowController, IClose
{
    public StarterpackCarAnimationController carAnimation;
    public CarBonusView[] carBonuses;

    public override void Show(int index)
    {
        // Prepared before anything is shown, and Close releases the same slot 1, so each Show
        // pairs with a Close.
        GlobalRenderTexture.instance.PrepareRT(1);
        base.Show(index);
        int carId = (int)data.amount[2];
        CarData car = CarContainer.Instance.GetCar(carId);
        carAnimation.Show(LocalizationManager.GetText(car.localizationId), car.prefabName);
    }

    public override void Close()
    {
        base.Close();
        carAnimation.Close();
        GlobalRenderTexture.instance.ReleaseRT(1);
    }

    public override void SetBonuses()
    {
        bonuses[0].Init(UnitType.Premium, data.amount[0]);
        FixedPerkData perk = FixedPerksContainer.Instance.GetFixedPerk((int)(data.amount[1] - 1));
        perksBonuses.Init((PerkType)perk.perkId, perk.amount);
        CarData carData = CarContainer.Instance.GetCar((int)data.amount[2]);
        SetCarBonuses(carData);
    }

    /// <summary>
    /// Each of the three car bonus views gets one of bonus1 to bonus3 and is activated by that
    /// bonus's type.
    /// </summary>
    private void SetCarBonuses(CarData carData)
    {
        carBonuses[0].Init(carData.bonus1);
        carBonuses[0].SetBonusActive(carData.bonus1.type);
        carBonuses[1].Init(carData.bonus2);
        carBonuses[1].SetBonusActive(carData.bonus2.type);
        carBonuses[2].Init(carData.bonus3);
        carBonuses[2].SetBonusActive(carData.bonus3.type);
    }
	
	 protected override void SetTitle()
	{
		
		// Only the two car pack ids have titles; any other id leaves the title text unchanged.
		if(data.iapID == "starter_car_1")
		{
			title.text = LocalizationManager.GetText("pack_car1_title");
		}
		else if(data.iapID == "starter_car_2")
		{
			title.text = LocalizationManager.GetText("pack_car2_title");
		}
	}
}
