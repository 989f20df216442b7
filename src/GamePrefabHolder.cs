/*
 * Scene-wide holder, reached through the static instance set in Awake, that serves opponent and
 * car prefabs from inspector lists and forwards tap text requests to its TapTextPool.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GamePrefabHolder : MonoBehaviour
{
    #region PUBLIC FIELDS

    public static GamePrefabHolder instance;

    #endregion

    #region PRIVATE FIELDS

    [SerializeField] List<GameObject> opponentPrefabs;

    [SerializeField] GameObject[] carModels;

    public TapTextPool tapTextPoolTM;

    #endregion

    #region PUBLIC METHODS

    private void Awake()
    {
        instance = this;
    }

    public TapText GetTapText()
    {
        return tapTextPoolTM.Pop();
    }

    internal void ReturnTapText(TapText tapText)
    {
        tapTextPoolTM.Push(tapText);
    }

	public List<GameObject> GetOpponents(string[] names)
    {
        // Keeps every prefab whose name appears in names; a name with no matching prefab just adds
        // nothing.
        return opponentPrefabs.FindAll(p => Array.IndexOf(names, p.name) != -1);
    }

    public GameObject GetCar(int index, bool garage)
    {
        // An index past the end falls back to the first car model.
        if (index >= carModels.Length)
            return carModels[0];

        return carModels[index];
    }

    public GameObject GetCar(string prefabName, bool garage)
    {
        // Returns null when no model has that exact name.
        return Array.Find<GameObject>(carModels, c => c.name == prefabName);
    }


    #endregion
}
