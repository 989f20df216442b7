/*
 * Tracks the player's cars: how many blueprints each car has, whether it is unlocked, and which
 * car is selected, and persists all three through PlayerPrefsController. Public methods take
 * 1-based car ids while the lists are 0-based, and the save keys use the 0-based index. Init loads
 * car data, then blueprints and lock flags sized to the car count, then resolves the current car
 * and raises OnCarBonusChanged. Blueprints beyond a car's requirement are passed on to
 * GarageManager.
 */
using System.Collections.Generic;
using UnityEngine;

public class CarManager
{
    private static CarManager instance;
    private const string blueprintsLabel = "CarBlueprints";
    private const string carLockStatusLabel = "CarLockStatus";
    public static event System.Action BlueprintAddedEvent = delegate { };

    private CarData currentCar;
    //current car
    private int currentCarID;
    //car blueprints number
    private List<int> blueprints;
    private List<bool> unlockCars;
    public static System.Action OnCarBonusChanged;

    /// <summary>
    /// While this is true, the first car is topped up to its full blueprint requirement and
    /// unlocked on every load.
    /// </summary>
    private readonly bool startWithFirstCarUnlocked = true;

    private CarManager()
    {
        blueprints = new List<int>();
        unlockCars = new List<bool>();
        LoadCurrentCarID();
    }

    public static CarManager Instance
    {
        get
        {
            if(instance == null)
            {
                instance = new CarManager();
            }
            return instance;
        }
       
    }

    private void SaveCurrentCarID()
    {
        PlayerPrefsController.SetInt("CurrentCarID", currentCarID);
    }

    private void LoadCurrentCarID()
    {
        // With nothing saved, the first car, id 1, is current.
        currentCarID = PlayerPrefsController.GetInt("CurrentCarID", 1);
    }

    private void SaveBlueprints(int id)
    {
        // id here is the 0-based list index, so car 1 is stored under the label followed by 0.
        PlayerPrefsController.SetInt(blueprintsLabel + id.ToString(), blueprints[id]);
    }

    private int LoadBlueprints(int id)
    {
        return PlayerPrefsController.GetInt(blueprintsLabel + id.ToString(), 0);
    }

    private void SaveCarLockStatus(int id)
    {
        PlayerPrefsController.SetBool(carLockStatusLabel + id.ToString(), unlockCars[id]);
    }
    private bool LoadCarLockStatus(int id)
    {
        return PlayerPrefsController.GetBool(carLockStatusLabel + id.ToString(), false);
    }


    public void LoadCarsBlueprints()
    {
        blueprints.Clear();

        for(int i = 0; i < CarContainer.Instance.GetCarsCount();i++)
        {
            blueprints.Add(LoadBlueprints(i));            
        }

        if (startWithFirstCarUnlocked)
        {
            CarData firstCar = CarContainer.Instance.GetCar(1);
            // AddBlueprints adds the full requirement but caps the car at it, so a partly filled
            // first car ends up full and the rest goes to GarageManager. For example, with 20
            // needed and 5 held, the car reaches 20 and 5 go on.
            if (GetBlueprints(1) != firstCar.blueprintAmount)
            {
                AddBlueprints(1, firstCar.blueprintAmount);
            }
        }
        else
        {
            bool isStarted = PlayerPrefsController.GetBool("CarTutorialStarted", false);
            if (AdRewardController.Instance.GetSessionNumber() > 1 && GetBlueprints(1) != 20 && !isStarted)
            {
                AddBlueprints(id: 1, value: 20);
            }
        }
    }

    private void LoadCarsLockStatus()
    {
        unlockCars.Clear();

        for (int i = 0; i < CarContainer.Instance.GetCarsCount(); i++)
        {
            unlockCars.Add(LoadCarLockStatus(i));
        }
        
        // When the first car is already unlocked the else branch runs too, but its own unlock
        // check then stops it from acting.
        if (startWithFirstCarUnlocked && !IsCarUnlock(1))
        {
            UnlockCar(1);
        }
        else
        {
            bool isStarted = PlayerPrefsController.GetBool("CarTutorialStarted", false);
            if (AdRewardController.Instance.GetSessionNumber() > 1 && !IsCarUnlock(1) && !isStarted)
            {
                UnlockCar(id: 1);
            }
        }
    }

    public int GetCurrentCarID()
    {
        return currentCarID;
    }

    public void UnlockCar(int id)
    {
        unlockCars[id - 1] = true;
        SaveCarLockStatus(id - 1);

        GUIController.instance.garageNotification.SetActive(false);
        // The garage notification ends up shown only if some car holds exactly its required
        // blueprints and is still locked.
        for(int i = 1;i <= CarContainer.Instance.GetCarsCount(); i++)
        {
            if (Instance.GetBlueprints(i) == CarContainer.Instance.GetBlueprint(i) && !Instance.unlockCars[i - 1])
            {
                GUIController.instance.garageNotification.SetActive(true);
            }
        }
    }

    public bool IsCarUnlock(int id)
    {
        // Before LoadCarsLockStatus fills the list, every car reads as locked.
        if (unlockCars.Count > 0)
            return unlockCars[id - 1];
        else
            return false;
    }

    public void AddBlueprints(int id, int value)
    {
        int needed = CarContainer.Instance.GetBlueprint(id);
        int missing = needed - blueprints[id - 1];

        // Blueprints fill the car up to its requirement and the excess goes to GarageManager. With
        // 10 needed, 7 held and 5 added, the car reaches 10 and 2 go to the garage. A car that is
        // already full sends all 5.
        if (blueprints[id - 1] < needed)
        {
            if (value <= missing)
            {
                blueprints[id - 1] += value;
                GUIController.instance.garage.carNotification.SetNotification(id);
                SaveBlueprints(id - 1);
            }
            else
            {
                blueprints[id - 1] = needed;
                SaveBlueprints(id - 1);
                GarageManager.Instance.AddBlueprints(value - missing);
            }
        }
        else
        {
            GarageManager.Instance.AddBlueprints(value);
        }

        // This runs for every addition, including those that went entirely to GarageManager.
        GUIController.instance.garageNotification.SetActive(true);
        BlueprintAddedEvent.Invoke();
    }

    public int GetBlueprints(int id)
    {
        return blueprints[id - 1];
    }

    public int GetMissingBlueprints(int id)
    {
        int needed = CarContainer.Instance.GetBlueprint(id);
        return needed - blueprints[id - 1];
    }

    public void Init()
    {
        CarContainer.Instance.Load();
        LoadCarsBlueprints();
        LoadCarsLockStatus();
        LoadCurrentCarID();
        currentCar = CarContainer.Instance.GetCar(currentCarID);
        OnCarBonusChanged?.Invoke();
    }

    public bool CarBuyed(int id)
    {
        int needed = CarContainer.Instance.GetBlueprint(id);
        // A car counts as bought once its blueprints reach the requirement, whether or not it has
        // been unlocked.
        if (needed <= blueprints[id - 1])
        {
            return true;
        }        
        return false;
    }

    public bool SetCurrentCar(int id)
    {
        if (CarBuyed(id))
        {
            currentCar = CarContainer.Instance.GetCar(id);
            currentCarID = id;
            SaveCurrentCarID();
            OnCarBonusChanged?.Invoke();
            return true;
        }
        return false;
    }

    public int GetUnlockCarsCount()
    {
        int unlocked = 0;
        for(int i = 0; i < unlockCars.Count;i++)
        {
            if (unlockCars[i])
            {
                unlocked++;
            }
        }
        return unlocked;
    }

    public float GetBonus(CarBonusType type)
    {
        // Each garage level above 1 adds 10% of the bonus value. At garage level 3, a bonus value
        // of 2 gives 0.2 * 2 = 0.4, so 2.4 is returned.
        int level = GarageManager.Instance.GetLevel() - 1;
        float levelBonus = 0.1f * level;

        // Slots are checked in order, and the first whose type matches decides the result.
        if (currentCar.bonus1.type == type)
        {
            levelBonus = levelBonus * currentCar.bonus1.value;
            return currentCar.bonus1.value + levelBonus;
        }
        if (currentCar.bonus2.type == type)
        {
            levelBonus = levelBonus * currentCar.bonus2.value;
            return currentCar.bonus2.value + levelBonus;
        }
        if (currentCar.bonus3.type == type)
        {
            levelBonus = levelBonus * currentCar.bonus3.value;
            return currentCar.bonus3.value + levelBonus;
        }
        // With no matching slot, these two types return 1 and all others return 0.
        if (type == CarBonusType.LongerSkillDuration || type == CarBonusType.BonusCollectCurrency)
        {
            levelBonus = 1;
        }
        else
        {
            levelBonus = 0;
        }
        return levelBonus;
    }
}
