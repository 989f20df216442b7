/*
 * Serializable quality tiers whose explicit values rank High above Mid above Low.
 */
using AmplifyColor;

[System.Serializable]
public enum Quality { High = 500, Mid = 400, Low = 300 }
