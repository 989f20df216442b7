using UnityEngine;

/// <summary>
/// 3D preview of the car offered in a car starter pack: its name and a copy of its model, without
/// the curved-world bend.
/// </summary>
public class StarterpackCarAnimationController : MonoBehaviour
{
    public TextMesh carNameText;
    public Transform carHolder;

    private GameObject car;

    public void Show(string carName, string prefabName)
    {
        gameObject.SetActive(true);
        carNameText.text = carName;
        car = Instantiate(GamePrefabHolder.instance.GetCar(prefabName, true), carHolder);
        car.GetComponent<Car>().DeactivateCurved();
    }

    public void Close()
    {
        Destroy(car);
        gameObject.SetActive(false);
    }
}
