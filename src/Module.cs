/*
 * Serializable module entry with an availability flag, plus a probability-only data struct.
 */
using UnityEngine;

using System;

[Serializable]
public struct Module {
    public GameObject module;
    public bool available;
}

public struct ModuleData {
    public float probability;
}
