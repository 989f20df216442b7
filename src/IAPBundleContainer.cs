/*
 * Maps purchase ids to Android and iOS store product ids from "iap_bundles", together with a Unity
 * Purchasing product type per bundle.
 */
using System.Collections.Generic;
using UnityEngine.Purchasing;

public struct IAPBundleData
{
	ProductType type;

	public string iapID;
	public string androidBundle;
	public string iosBundle;
	
	public ProductType Type
	{
		get
		{
			return type;
		}
	}

	/// <summary>
	/// Only "0" and "1" set the type. Any other text leaves the field at its default value.
	/// </summary>
	public void SetType(string data)
	{
		if(data == "0")
		{
			type = ProductType.NonConsumable;
		}

		if(data == "1")
		{
			type = ProductType.Consumable;
		}
	}
}

public class IAPBundleContainer : ContentContainer
{
	private static IAPBundleContainer instance;
	private List<IAPBundleData> bundles;

	IAPBundleContainer() : base()
	{
		contentName = "iap_bundles";
		bundles = new List<IAPBundleData>();
	}

	public static IAPBundleContainer Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new IAPBundleContainer();
			}
			return instance;
		}
	}

	protected override void LoadContent(string[] count, string[] lines)
	{
		for(int i=1;i<lines.Length;++i)
		{
			string[] values = lines[i].Split('\t');
			// Reads columns 0, 1, 2 and 4. Column 3 is skipped.
			IAPBundleData data = new IAPBundleData();
			data.iapID = values[0];
			data.androidBundle = values[1];
			data.iosBundle = values[2];
			data.SetType(values[4]);
			bundles.Add(data);
		}
	}

	/// <summary>
	/// Returns the live list, so changes made through it alter the container. Entries are structs,
	/// so a read entry is a copy.
	/// </summary>
	public List<IAPBundleData> Bundles
	{
		get
		{
			return bundles;
		}
	}

	/// <summary>
	/// Linear search where the first matching row wins. No match yields an empty string, as in
	/// GetIOSID.
	/// </summary>
	public string GetAndroidID(string purchaseID)
	{
		for(int i=0;i<bundles.Count;++i)
		{
			if(bundles[i].iapID == purchaseID)
			{
				return bundles[i].androidBundle;
			}
		}
		return string.Empty;
	}

	public string GetIOSID(string purchaseID)
	{
		for(int i=0;i<bundles.Count;++i)
		{
			if(bundles[i].iapID == purchaseID)
			{
				return bundles[i].iosBundle;
			}
		}
		return string.Empty;
	}
}
