/*
 * Keeps the player's card collection for four rarities, each with one dictionary of owned copy
 * counts and one of levels, keyed by that rarity's id type. Init loads the parameter and tier
 * containers, then reads every tracked id's count and level from PlayerPrefsController under a key
 * made of a label and the numeric id. Each later change writes its new value back at once. Level
 * thresholds and bonuses come from CardParameterContainer, and listeners learn of changes through
 * RefreshAction. The add and query methods ignore ids that were never loaded, while the sell and
 * upgrade paths index the dictionaries directly and throw for them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Security.Cryptography;

public class CardManager
{
	private static CardManager instance;

	/// <summary>
	/// Storage key prefixes with the numeric id appended: NormalCard plus id 3 gives the key
	/// NormalCard3.
	/// </summary>
	private const string normalLabel = "NormalCard";
	private const string normalLevelLabel = "NormalCardLevel";
	private const string rareLabel = "RareCard";
	private const string rareLevelLabel = "RareCardLevel";
	private const string epicLabel = "EpicCard";
	private const string epicLevelLabel = "EpicCardLevel";
	private const string legendaryLabel = "LegendaryCard";
	private const string legendaryLevelLabel = "LegendaryCardLevel";

	/// <summary>
	/// The count and level dictionaries of a rarity are filled together by the same loader and
	/// cleared together, so they always hold the same keys.
	/// </summary>
	private Dictionary<BasicUpgradeType, int> normalCards;
	private Dictionary<BasicUpgradeType, int> normalCardsLevel;

	private Dictionary<BasicUpgradeType, int> rareCards;
	private Dictionary<BasicUpgradeType, int> rareCardsLevel;

	private Dictionary<AscendType, int> epicCards;
	private Dictionary<AscendType, int> epicCardsLevel;

	private Dictionary<SkillID, int> legendaryCards;
	private Dictionary<SkillID, int> legendaryCardsLevel;

	/// <summary>
	/// Refresh passes its flag to this callback; when it is null, Refresh does nothing.
	/// </summary>
	public Action<bool> RefreshAction;

	private CardManager()
	{
		normalCards = new Dictionary<BasicUpgradeType, int>();
		normalCardsLevel = new Dictionary<BasicUpgradeType, int>();

		rareCards = new Dictionary<BasicUpgradeType, int>();
		rareCardsLevel = new Dictionary<BasicUpgradeType, int>();

		epicCards = new Dictionary<AscendType, int>();
		epicCardsLevel = new Dictionary<AscendType, int>();

		legendaryCards = new Dictionary<SkillID, int>();
		legendaryCardsLevel = new Dictionary<SkillID, int>();
	}

	/// <summary>
	/// Sums owned copies across all rarities, duplicates included.
	/// </summary>
	public int GetAllCardsCount()
	{
		int all = 0;
		foreach (var card in normalCards)
		{
			all += card.Value;
		}

		foreach (var card in rareCards)
		{
			all += card.Value;
		}

		foreach (var card in epicCards)
		{
			all += card.Value;
		}

		foreach (var card in legendaryCards)
		{
			all += card.Value;
		}

		return all;
	}

	/// <summary>
	/// Counts ids that have at least one copy; the same upgrade type owned as both normal and rare
	/// counts twice.
	/// </summary>
	public int GetUniqueCardsCount()
	{
		int unique = 0;
		foreach (var card in normalCards)
		{
			if(card.Value > 0)
			{
				unique++;
			}
		}

		foreach (var card in rareCards)
		{
			if(card.Value > 0)
			{
				unique++;
			}
		}

		foreach (var card in epicCards)
		{
			if(card.Value > 0)
			{
				unique++;
			}
		}

		foreach (var card in legendaryCards)
		{
			if(card.Value > 0)
			{
				unique++;
			}
		}

		return unique;
	}

	public static CardManager Instance
	{
		get
		{
			if(instance == null)
			{
				instance = new CardManager();
			}

			return instance;
		}
	}

	public void Init()
	{
		CardParameterContainer.Instance.Load();
		CardTiersContainer.Instance.Load();
		LoadCards();
	}

	/// <summary>
	/// Both dictionaries of every rarity are cleared first because the loaders only add keys that
	/// are missing; the state is then rebuilt from the stored values.
	/// </summary>
	public void RefreshAllCards()
	{
		normalCards.Clear();
		normalCardsLevel.Clear();

		rareCards.Clear();
		rareCardsLevel.Clear();

		epicCards.Clear();
		epicCardsLevel.Clear();

		legendaryCards.Clear();
		legendaryCardsLevel.Clear();

		LoadCards();
	}

	/// <summary>
	/// Returns how many ids are tracked for the rarity, not how many copies are owned;
	/// GetAllCardsCount gives copies.
	/// </summary>
	public int GetNormalCardsCount()
	{
		return normalCards.Count;
	}

	public int GetRareCardsCount()
	{
		return rareCards.Count;
	}

	public int GetEpicCardsCount()
	{
		return epicCards.Count;
	}

	public int GetLegendaryCardsCount()
	{
		return legendaryCards.Count;
	}

	public void Refresh(bool refreshNotifications)
	{
		if(RefreshAction != null)
		{
			RefreshAction(refreshNotifications);
		}
	}

	/// <summary>
	/// Each Sell method subtracts count and stores the new total along with the unchanged level;
	/// the dictionary indexer throws KeyNotFoundException for an id that was not loaded.
	/// </summary>
	public void SellNormal(int id, int count)
	{
		normalCards[(BasicUpgradeType)id] -= count;
		SaveCard(normalLabel + id, normalCards[(BasicUpgradeType)id]);
		SaveCard(normalLevelLabel + id, normalCardsLevel[(BasicUpgradeType)id]);
	}

	public void SellRare(int id, int count)
	{
		rareCards[(BasicUpgradeType)id] -= count;
		SaveCard(rareLabel + id, rareCards[(BasicUpgradeType)id]);
		SaveCard(rareLevelLabel + id, rareCardsLevel[(BasicUpgradeType)id]);
	}

	public void SellEpic(int id, int count)
	{
		epicCards[(AscendType)id] -= count;
		SaveCard(epicLabel + id, epicCards[(AscendType)id]);
		SaveCard(epicLevelLabel + id, epicCardsLevel[(AscendType)id]);
	}

	public void SellLegendary(int id, int count)
	{
		legendaryCards[(SkillID)id] -= count;
		SaveCard(legendaryLabel + id, legendaryCards[(SkillID)id]);
		SaveCard(legendaryLevelLabel + id, legendaryCardsLevel[(SkillID)id]);
	}

	/// <summary>
	/// Pays the tier price times count into CollectAmount before the cards are removed, so a price
	/// of 10 and a count of 3 add 30, then refreshes with false.
	/// </summary>
	public void SellCards(CardType type, int id, int count)
	{
		BigNumber newMoney = CardTiersContainer.Instance.GetPrice(type);
		newMoney *= count;
		PlayerAmountController.Instance.CollectAmount += newMoney;

		switch (type)
		{
		case CardType.Normal:
			{
				SellNormal(id, count);
			}
			break;
		case CardType.Rare:
			{
				SellRare(id, count);
			}
			break;
		case CardType.Epic:
			{
				SellEpic(id, count);
			}
			break;
		case CardType.Legendary:
			{
				SellLegendary(id, count);
			}
			break;
		}	

		Refresh(false);
	}

	public void AddCard(CardType type, int id)
	{
		switch (type)
		{
		case CardType.Normal:
			{
				AddNormalCard((BasicUpgradeType)id);
			}
			break;
		case CardType.Rare:
			{
				AddRareCard((BasicUpgradeType)id);
			}
			break;
		case CardType.Epic:
			{
				AddEpicCard((AscendType)id);
			}
			break;
		case CardType.Legendary:
			{
				AddLegendaryCard((SkillID)id);
			}
			break;
		}
	}

	/// <summary>
	/// Ids outside the loaded set are ignored and do not raise MaxCards. When the stored count is
	/// zero, including after all copies were sold, the level is raised before the count, so a new
	/// id at level 0 reaches level 1 with its first copy.
	/// </summary>
	public void AddNormalCard(BasicUpgradeType type)
	{
		if (normalCards.ContainsKey(type))
		{
			PlayerDataController.MaxCards++;
			if (normalCards[type] == 0)
			{
				AddNormalLevel(type);
			}
			normalCards[type]++;
			SaveCard(normalLabel + (int)type, normalCards[type]);
		}
	}

	public void AddRareCard(BasicUpgradeType type)
	{
		if (rareCards.ContainsKey(type))
		{
			PlayerDataController.MaxCards++;
			if (rareCards[type] == 0)
			{
				AddRareLevel(type);
			}
			rareCards[type]++;
			SaveCard(rareLabel + (int)type, rareCards[type]);
		}
	}

	public void AddEpicCard(AscendType type)
	{
		if (epicCards.ContainsKey(type))
		{
			PlayerDataController.MaxCards++;
			if (epicCards[type] == 0)
			{
				AddEpicLevel(type);
			}
			epicCards[type]++;
			SaveCard(epicLabel + (int)type, epicCards[type]);
		}
	}

	public void AddLegendaryCard(SkillID type)
	{
		if (legendaryCards.ContainsKey(type))
		{
			PlayerDataController.MaxCards++;
			if (legendaryCards[type] == 0)
			{
				AddLegendaryLevel(type);
			}
			legendaryCards[type]++;
			SaveCard(legendaryLabel + (int)type, legendaryCards[type]);

			// Adding a legendary card also refreshes skill items and skill buttons, so both
			// instances must exist when one is added.
			SkillItemsController.instance.RefreshSkills();
			GUIController.instance.skillButtons.RefreshButtons();
		}
	}

	/// <summary>
	/// Stats are recomputed even when the type is not tracked: Tap updates tap damage, and every
	/// other type updates the total gear score.
	/// </summary>
	public void AddNormalLevel(BasicUpgradeType type)
	{
		if(normalCardsLevel.ContainsKey(type))
		{
			normalCardsLevel[type]++;
			SaveCard(normalLevelLabel + (int)type, normalCardsLevel[type]);
		}

		if(type == BasicUpgradeType.Tap)
		{
			BasicUpgradeParametersManager.UpdateTapDamageFromUpgrades();
		}
		else
		{
			BasicUpgradeParametersManager.UpdateTotalGearScoreFromUpgrades();
		}
	}

	/// <summary>
	/// Rare, epic and legendary level changes recompute nothing here; UpgradeCard recomputes the
	/// gear score after any of them.
	/// </summary>
	public void AddRareLevel(BasicUpgradeType type)
	{
		if (rareCardsLevel.ContainsKey(type))
		{
			rareCardsLevel[type]++;
			SaveCard(rareLevelLabel + (int)type, rareCardsLevel[type]);
		}
	}

	public void AddEpicLevel(AscendType type)
	{
		if (epicCardsLevel.ContainsKey(type))
		{
			epicCardsLevel[type]++;
			SaveCard(epicLevelLabel + (int)type, epicCardsLevel[type]);
		}
	}

	public void AddLegendaryLevel(SkillID type)
	{
		if (legendaryCardsLevel.ContainsKey(type))
		{
			legendaryCardsLevel[type]++;
			SaveCard(legendaryLevelLabel + (int)type, legendaryCardsLevel[type]);
		}
	}

	private void SaveCard(string key, int value)
	{
		PlayerPrefsController.SetInt(key, value);
	}

	private void LoadCards()
	{
		LoadNormalCards();
		LoadRareCards();
		LoadEpicCards();
		LoadLegendaryCards();
	}

	/// <summary>
	/// Normal and rare share the dpsUpgradeTypes key set but use different key prefixes. A type
	/// listed twice is loaded once because of the ContainsKey test, and a missing stored value
	/// defaults to 0.
	/// </summary>
	private void LoadNormalCards()
	{
		BasicUpgradeType[] types = BasicUpgradeSkillsManager.dpsUpgradeTypes;
		foreach (BasicUpgradeType type in types)
		{
			int id = (int)type;

			if (normalCards.ContainsKey(type) == false)
			{
				int count = PlayerPrefsController.GetInt(normalLabel + id, 0);
				normalCards.Add(type, count);
				int level = PlayerPrefsController.GetInt(normalLevelLabel + id, 0);
				normalCardsLevel.Add(type, level);
			}
		}
	}

	private void LoadRareCards()
	{
		BasicUpgradeType[] types = BasicUpgradeSkillsManager.dpsUpgradeTypes;
		foreach (BasicUpgradeType type in types)
		{
			int id = (int)type;

			if (rareCards.ContainsKey(type) == false)
			{
				int count = PlayerPrefsController.GetInt(rareLabel + id, 0);
				rareCards.Add(type, count);
				int level = PlayerPrefsController.GetInt(rareLevelLabel + id, 0);
				rareCardsLevel.Add(type, level);
			}
		}
	}

	/// <summary>
	/// Keys are the integers 1 through the number of AscendType values cast to AscendType, whatever
	/// numbers the enum declares; BoxManager and AddRandomCard draw epic ids from the same range.
	/// </summary>
	private void LoadEpicCards()
	{
		AscendType[] types = (AscendType[])Enum.GetValues(typeof(AscendType));
		for (int i = 1; i <= types.Length; i++)
		{
			if (epicCards.ContainsKey((AscendType)i) == false)
			{
				int count = PlayerPrefsController.GetInt(epicLabel + i.ToString(), 0);
				epicCards.Add((AscendType)i, count);
				int level = PlayerPrefsController.GetInt(epicLevelLabel + i.ToString(), 0);
				epicCardsLevel.Add((AscendType)i, level);
			}
		}
	}

	/// <summary>
	/// Keys run from 0 to the number of SkillID values minus one, matching the legendary draw
	/// range.
	/// </summary>
	private void LoadLegendaryCards()
	{
		SkillID[] types = (SkillID[])Enum.GetValues(typeof(SkillID));
		for (int i = 0; i < types.Length; i++)
		{
			if (legendaryCards.ContainsKey((SkillID)i) == false)
			{
				int count = PlayerPrefsController.GetInt(legendaryLabel + i.ToString(), 0);
				legendaryCards.Add((SkillID)i, count);
				int level = PlayerPrefsController.GetInt(legendaryLevelLabel + i.ToString(), 0);
				legendaryCardsLevel.Add((SkillID)i, level);
			}
		}
	}

	/// <summary>
	/// needCount is the next level's threshold and is compared with every copy owned, since
	/// upgrading never removes copies. Caps are 30 for normal and rare, 20 for epic and 15 for
	/// legendary. An untracked id gets needCount 0 and then throws on the count lookup.
	/// </summary>
	public bool CanUpgradeCard(CardType type, int id)
	{
		int needCount = GetCardsCountForNextLevel(type, id);
		switch (type)
		{
		case CardType.Normal:
			{
				if (normalCards[(BasicUpgradeType)id] >= needCount &&
					normalCardsLevel[(BasicUpgradeType)id] < 30)
				{
					return true;
				}
			}
			break;
		case CardType.Rare:
			{
				if (rareCards[(BasicUpgradeType)id] >= needCount &&
					rareCardsLevel[(BasicUpgradeType)id] < 30)
				{
					return true;
				}
			}
			break;
		case CardType.Epic:
			{
				if (epicCards[(AscendType)id] >= needCount &&
					epicCardsLevel[(AscendType)id] < 20)
				{
					return true;
				}
			}
			break;
		case CardType.Legendary:
			{
				if (legendaryCards[(SkillID)id] >= needCount &&
					legendaryCardsLevel[(SkillID)id] < 15)
				{
					return true;
				}
			}
			break;
		}
		return false;
	}

	/// <summary>
	/// Only the count is compared here; the level caps are applied in CanUpgradeCard. The gear
	/// score update and Refresh(false) run even when no level was added.
	/// </summary>
	public void UpgradeCard(CardType type, int id)
	{
		int needCount = GetCardsCountForNextLevel(type, id);
		switch (type)
		{
		case CardType.Normal:
			{
				if (normalCards[(BasicUpgradeType)id] >= needCount)
				{
					AddNormalLevel((BasicUpgradeType)id);
				}
			}
			break;
		case CardType.Rare:
			{
				if (rareCards[(BasicUpgradeType)id] >= needCount)
				{
					AddRareLevel((BasicUpgradeType)id);
				}
			}
			break;
		case CardType.Epic:
			{
				if (epicCards[(AscendType)id] >= needCount)
				{
					AddEpicLevel((AscendType)id);
				}
			}
			break;
		case CardType.Legendary:
			{
				if (legendaryCards[(SkillID)id] >= needCount)
				{
					AddLegendaryLevel((SkillID)id);
				}
			}
			break;
		}
		BasicUpgradeParametersManager.UpdateTotalGearScoreFromUpgrades();
		Refresh(false);
	}

	public int GetCardsCount(CardType cardType, int id)
	{
		switch (cardType)
		{
		case CardType.Normal:
			{
				if (normalCards.ContainsKey((BasicUpgradeType)id))
				{
					return normalCards[(BasicUpgradeType)id];
				}
			}
			break;
		case CardType.Rare:
			{
				if (rareCards.ContainsKey((BasicUpgradeType)id))
				{
					return rareCards[(BasicUpgradeType)id];
				}
			}
			break;
		case CardType.Epic:
			{
				if (epicCards.ContainsKey((AscendType)id))
				{
					return epicCards[(AscendType)id];
				}
			}
			break;
		case CardType.Legendary:
			{
				if (legendaryCards.ContainsKey((SkillID)id))
				{
					return legendaryCards[(SkillID)id];
				}
			}
			break;
		}
		return 0;
	}

	/// <summary>
	/// Copies gained beyond the current level's threshold: 7 owned against a threshold of 5 gives
	/// 2. Returns 0 for ids that were not loaded.
	/// </summary>
	public int GetCardsOnLevel(CardType cardType, int id)
	{
		switch (cardType)
		{
		case CardType.Normal:
			{
				if (normalCards.ContainsKey((BasicUpgradeType)id))
				{
					int level = normalCardsLevel[(BasicUpgradeType)id];
					return (normalCards[(BasicUpgradeType)id] - CardParameterContainer.Instance.GetCardsOnLevel(cardType, level));
				}
			}
			break;
		case CardType.Rare:
			{
				if (rareCards.ContainsKey((BasicUpgradeType)id))
				{
					int level = rareCardsLevel[(BasicUpgradeType)id];
					return (rareCards[(BasicUpgradeType)id] - CardParameterContainer.Instance.GetCardsOnLevel(cardType, level));
				}
			}
			break;
		case CardType.Epic:
			{
				if (epicCards.ContainsKey((AscendType)id))
				{
					int level = epicCardsLevel[(AscendType)id];
					return (epicCards[(AscendType)id] - CardParameterContainer.Instance.GetCardsOnLevel(cardType, level));
				}
			}
			break;
		case CardType.Legendary:
			{
				if (legendaryCards.ContainsKey((SkillID)id))
				{
					int level = legendaryCardsLevel[(SkillID)id];
					return (legendaryCards[(SkillID)id] - CardParameterContainer.Instance.GetCardsOnLevel(cardType, level));
				}
			}
			break;
		}
		return 0;
	}

	/// <summary>
	/// Reads CardsNeeded at level plus one, a different container lookup from the GetCardsOnLevel
	/// call used by GetCardsCountForNextLevel.
	/// </summary>
	public int GetNeededCardsForNextLevel(CardType cardType, int id)
	{
		switch (cardType)
		{
		case CardType.Normal:
			{
				if (normalCardsLevel.ContainsKey((BasicUpgradeType)id))
				{
					int level = normalCardsLevel[(BasicUpgradeType)id];
					return CardParameterContainer.Instance.CardsNeeded(cardType, level + 1);
				}
			}
			break;
		case CardType.Rare:
			{
				if (rareCardsLevel.ContainsKey((BasicUpgradeType)id))
				{
					int level = rareCardsLevel[(BasicUpgradeType)id];
					return CardParameterContainer.Instance.CardsNeeded(cardType, level + 1);
				}
			}
			break;
		case CardType.Epic:
			{
				if (epicCardsLevel.ContainsKey((AscendType)id))
				{
					int level = epicCardsLevel[(AscendType)id];
					return CardParameterContainer.Instance.CardsNeeded(cardType, level + 1);
				}
			}
			break;
		case CardType.Legendary:
			{
				if (legendaryCardsLevel.ContainsKey((SkillID)id))
				{
					int level = legendaryCardsLevel[(SkillID)id];
					return CardParameterContainer.Instance.CardsNeeded(cardType, level + 1);
				}
			}
			break;
		}
		return 0;
	}

	/// <summary>
	/// Gives the next level's threshold from the same table that GetCardsOnLevel subtracts;
	/// CanUpgradeCard and UpgradeCard compare it with the total owned count.
	/// </summary>
	public int GetCardsCountForNextLevel(CardType cardType, int id)
	{
		switch (cardType)
		{
		case CardType.Normal:
			{
				if (normalCardsLevel.ContainsKey((BasicUpgradeType)id))
				{
					int level = normalCardsLevel[(BasicUpgradeType)id];
					return CardParameterContainer.Instance.GetCardsOnLevel(cardType, level + 1);
				}
			}
			break;
		case CardType.Rare:
			{
				if (rareCardsLevel.ContainsKey((BasicUpgradeType)id))
				{
					int level = rareCardsLevel[(BasicUpgradeType)id];
					return CardParameterContainer.Instance.GetCardsOnLevel(cardType, level + 1);
				}
			}
			break;
		case CardType.Epic:
			{
				if (epicCardsLevel.ContainsKey((AscendType)id))
				{
					int level = epicCardsLevel[(AscendType)id];
					return CardParameterContainer.Instance.GetCardsOnLevel(cardType, level + 1);
				}
			}
			break;
		case CardType.Legendary:
			{
				if (legendaryCardsLevel.ContainsKey((SkillID)id))
				{
					int level = legendaryCardsLevel[(SkillID)id];
					return CardParameterContainer.Instance.GetCardsOnLevel(cardType, level + 1);
				}
			}
			break;
		}
		return 0;
	}

	/// <summary>
	/// Returns 0 for untracked ids, which is also the level of a tracked id whose stored level was
	/// never written.
	/// </summary>
	public int GetLevel(CardType cardType, int id)
	{
		switch (cardType)
		{
		case CardType.Normal:
			{
				if (normalCardsLevel.ContainsKey((BasicUpgradeType)id))
				{
					return normalCardsLevel[(BasicUpgradeType)id];
				}
			}
			break;
		case CardType.Rare:
			{
				if (rareCardsLevel.ContainsKey((BasicUpgradeType)id))
				{
					return rareCardsLevel[(BasicUpgradeType)id];
				}
			}
			break;
		case CardType.Epic:
			{
				if (epicCardsLevel.ContainsKey((AscendType)id))
				{
					return epicCardsLevel[(AscendType)id];
				}
			}
			break;
		case CardType.Legendary:
			{
				if (legendaryCardsLevel.ContainsKey((SkillID)id))
				{
					return legendaryCardsLevel[(SkillID)id];
				}
			}
			break;
		}
		return 0;
	}

	/// <summary>
	/// Bonus from the container at the current level; 0 when the id is not tracked.
	/// </summary>
	public float GetBonus(CardType type, int id)
	{
		switch (type)
		{
		case CardType.Normal:
			{
				if (normalCardsLevel.ContainsKey((BasicUpgradeType)id))
				{
					return CardParameterContainer.Instance.GetBonus(type, normalCardsLevel[(BasicUpgradeType)id]);
				}
			}
			break;
		case CardType.Rare:
			{
				if (rareCardsLevel.ContainsKey((BasicUpgradeType)id))
				{
					return CardParameterContainer.Instance.GetBonus(type, rareCardsLevel[(BasicUpgradeType)id]);
				}
			}
			break;
		case CardType.Epic:
			{
				if (epicCardsLevel.ContainsKey((AscendType)id))
				{
					return CardParameterContainer.Instance.GetBonus(type, epicCardsLevel[(AscendType)id]);
				}
			}
			break;
		case CardType.Legendary:
			{
				if (legendaryCardsLevel.ContainsKey((SkillID)id))
				{
					return CardParameterContainer.Instance.GetBonus(type, legendaryCardsLevel[(SkillID)id]);
				}
			}
			break;
		}
		return 0f;
	}

	/// <summary>
	/// Same as GetBonus but at level plus one; no level cap is checked before the lookup.
	/// </summary>
	public float GetBonusOnNextLevel(CardType type, int id)
	{
		switch (type)
		{
		case CardType.Normal:
			{
				if (normalCardsLevel.ContainsKey((BasicUpgradeType)id))
				{
					return CardParameterContainer.Instance.GetBonus(type, normalCardsLevel[(BasicUpgradeType)id] + 1);
				}
			}
			break;
		case CardType.Rare:
			{
				if (rareCardsLevel.ContainsKey((BasicUpgradeType)id))
				{
					return CardParameterContainer.Instance.GetBonus(type, rareCardsLevel[(BasicUpgradeType)id] + 1);
				}
			}
			break;
		case CardType.Epic:
			{
				if (epicCardsLevel.ContainsKey((AscendType)id))
				{
					return CardParameterContainer.Instance.GetBonus(type, epicCardsLevel[(AscendType)id] + 1);
				}
			}
			break;
		case CardType.Legendary:
			{
				if (legendaryCardsLevel.ContainsKey((SkillID)id))
				{
					return CardParameterContainer.Instance.GetBonus(type, legendaryCardsLevel[(SkillID)id] + 1);
				}
			}
			break;
		}
		return 0f;
	}

	/// <summary>
	/// Rarity is uniform over 0 to 3 and is matched against the CardType codes. Ids are drawn from
	/// the same ranges the loaders use, so the add methods find them.
	/// </summary>
	public void AddRandomCard()
	{
		int rarity = UnityEngine.Random.Range(0, 4);
		int randomIndex = 1;
		switch (rarity)
		{
		case (int)CardType.Normal:
			{
				randomIndex = (int) GetRandomUpgradeType();
				AddNormalCard((BasicUpgradeType)randomIndex);
			}
			break;
		case (int)CardType.Rare:
			{
				randomIndex = (int) GetRandomUpgradeType();
				AddRareCard((BasicUpgradeType)randomIndex);
			}
			break;
		case (int)CardType.Epic:
			{
				randomIndex = UnityEngine.Random.Range(1, Enum.GetNames(typeof(AscendType)).Length + 1);
				AddEpicCard((AscendType)randomIndex);
			}
			break;
		case (int)CardType.Legendary:
			{
				randomIndex = UnityEngine.Random.Range(0, Enum.GetNames(typeof(SkillID)).Length);
				AddLegendaryCard((SkillID)randomIndex);
			}
			break;
		}
	}
    
	/// <summary>
	/// Same draw as in BoxManager: a uniform pick from dpsUpgradeTypes.
	/// </summary>
	private BasicUpgradeType GetRandomUpgradeType()
	{
		BasicUpgradeType[] types = BasicUpgradeSkillsManager.dpsUpgradeTypes;
		return types[UnityEngine.Random.Range(0, types.Length)];
	}
}
