using UnityEngine;

/// <summary>
/// Car model prefab: body for the pitch animation, spinning wheels while rotateWeels is set, nitro
/// pipes spawned at the exhausts, and the reflection and curve-shader helpers on the same object.
/// </summary>
public class Car : MonoBehaviour
{
    public Transform body;
    public Transform[] wheels;
    public float wheelSpeed = 720f;
    public bool rotateWeels;

    public GameObject nitroPrefab;
    public Transform[] nitroPoints;

    void Update()
    {
        if (!rotateWeels)
        {
            return;
        }
        for (int i = 0; i < wheels.Length; i++)
        {
            wheels[i].localEulerAngles += new Vector3(wheelSpeed * Time.deltaTime, 0, 0);
        }
    }

    public void StartLogic()
    {
        GetComponent<SetRotation>().StartLogic();
    }

    public void InstantiateNitroElements()
    {
        for (int i = 0; i < nitroPoints.Length; i++)
        {
            Instantiate(nitroPrefab, nitroPoints[i]);
        }
    }

    public void DeactivateCurved()
    {
        GetComponent<ShaderChanger>().DeactivateCurved();
    }
}
