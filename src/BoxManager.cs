/*
 * Turns a box type into a list of rarity codes, then into owned cards. RandCardsFromBox reads the
 * box's data from BoxesContainer and first adds each rarity's guaranteed cards. It then rolls the
 * remaining slots against cumulative chance thresholds while keeping per-rarity caps.
 * AddCardsToAlbums and AddCardsToAlbumsCoroutine map each code to a random card of that rarity and
 * pass it to CardManager. Init must run first so that BoxesContainer has box data.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Security.Cryptography;
using System.Linq;
using Random = UnityEngine.Random;

public class BoxManager
{
	/// <summary>
	/// Created by Instance on first access; the private constructor keeps other code from making
	/// another one.
	/// </summary>
	private static BoxManager instance;

	private BoxManager()
	{

	}

	public static BoxManager Instance
	{
		get
		{
			if(instance == null)
			{
				instance = new BoxManager();
			}

			return instance;
		}
	}

	public void Init()
	{
		BoxesContainer.Instance.Load();
	}

	/// <summary>
	/// Each of the four Add...Cards helpers appends one rarity's guaranteed number of codes; a zero
	/// or negative count adds nothing.
	/// </summary>
	private void AddNormalCards(List<int> cardsList, BoxData box)
	{
		for (int i = 0; i < box.normalGuarenteed; i++)
		{
			cardsList.Add((int)CardType.Normal);
		}
	}

	private void AddRareCards(List<int> cardsList, BoxData box)
	{
		for (int i = 0; i < box.rareGuarenteed; i++)
		{
			cardsList.Add((int)CardType.Rare);
		}
	}

	private void AddEpicCards(List<int> cardsList, BoxData box)
	{
		for (int i = 0; i < box.epicGuarenteed; i++)
		{
			cardsList.Add((int)CardType.Epic);
		}
	}

	private void AddLegendaryCards(List<int> cardsList, BoxData box)
	{
		for (int i = 0; i < box.legendaryGuarenteed; i++)
		{
			cardsList.Add((int)CardType.Legendary);
		}
	}

	/// <summary>
	/// Runs to completion within the call, so canOpenBox is false only while cards are being added.
	/// It is set back after the gear score is recomputed. An existing addedCards list is reused and
	/// cleared, so afterwards it holds only this call's cards.
	/// </summary>
	public void AddCardsToAlbumsCoroutine(List<int> cardList)
	{
		TournamentManager.SubmitTournamentValue(cardList.Count, TournamentManager.cardKey, TournamentManager.SubmitType.Add);

		GameController.Instance.canOpenBox = false;
		if(GameController.Instance.addedCards != null)
		{
			GameController.Instance.addedCards.Clear();
		}
		else
		{
			GameController.Instance.addedCards = new List<CardInformations>();
		}
			
		for (int i = 0; i < cardList.Count; i++)
		{
			CardInformations cardInfo = new CardInformations();
			// A code that matches no case still appends a CardInformations with default fields to
			// addedCards.
			switch (cardList[i])
			{
			case (int)CardType.Normal:
				{
					cardInfo.type = CardType.Normal;
					cardInfo.index = (int) GetRandomUpgradeType();
					CardManager.Instance.AddNormalCard((BasicUpgradeType)cardInfo.index);
				}
				break;
			case (int)CardType.Rare:
				{
					cardInfo.type = CardType.Rare;
					cardInfo.index = (int) GetRandomUpgradeType();
					CardManager.Instance.AddRareCard((BasicUpgradeType)cardInfo.index);
				}
				break;
			case (int)CardType.Epic:
				{
					cardInfo.type = CardType.Epic;
					// Range with int bounds excludes the maximum, so the id runs from 1 to the
					// number of AscendType names, the same keys CardManager loads for epic cards.
					cardInfo.index = UnityEngine.Random.Range(1, Enum.GetNames(typeof(AscendType)).Length + 1);
					CardManager.Instance.AddEpicCard((AscendType)cardInfo.index);
				}
				break;
			case (int)CardType.Legendary:
				{
					cardInfo.type = CardType.Legendary;
					cardInfo.index = UnityEngine.Random.Range(0, Enum.GetNames(typeof(SkillID)).Length);
					CardManager.Instance.AddLegendaryCard((SkillID)cardInfo.index);
				}
				break;
			}

			GameController.Instance.addedCards.Add(cardInfo);
		}

		CardManager.Instance.Refresh(true);
		BasicUpgradeParametersManager.UpdateTotalGearScoreFromUpgrades();
		GameController.Instance.canOpenBox = true;
	}

	/// <summary>
	/// Draws only from dpsUpgradeTypes, the set CardManager loads normal and rare keys from, so
	/// drawn ids exist as keys once CardManager has loaded.
	/// </summary>
	private BasicUpgradeType GetRandomUpgradeType()
	{
		BasicUpgradeType[] types = BasicUpgradeSkillsManager.dpsUpgradeTypes;
		return types[UnityEngine.Random.Range(0, types.Length)];
	}

	/// <summary>
	/// Does the same mapping as AddCardsToAlbumsCoroutine but without the tournament report, the
	/// addedCards record, the canOpenBox flag or the gear score update; codes that match no case
	/// are skipped.
	/// </summary>
	public void AddCardsToAlbums(List<int> cardList)
	{
		for (int i = 0; i < cardList.Count; i++)
		{
			switch (cardList[i])
			{
			case (int)CardType.Normal:
				{
					CardManager.Instance.AddNormalCard(GetRandomUpgradeType());
				}
				break;
			case (int)CardType.Rare:
				{
					CardManager.Instance.AddRareCard(GetRandomUpgradeType());
				}
				break;
			case (int)CardType.Epic:
				{
					CardManager.Instance.AddEpicCard((AscendType)UnityEngine.Random.Range(1, Enum.GetNames(typeof(AscendType)).Length + 1));
				}
				break;
			case (int)CardType.Legendary:
				{
					CardManager.Instance.AddLegendaryCard((SkillID)UnityEngine.Random.Range(0, Enum.GetNames(typeof(SkillID)).Length));
				}
				break;
			}
		}

		CardManager.Instance.Refresh(true);
	}

	/// <summary>
	/// Sets i to the guaranteed total minus one. For example, 2 normal and 1 rare put three codes
	/// in the list and leave i at 2, and a box with no guaranteed cards leaves i at -1.
	/// </summary>
	private void AddGuaranteedCards(ref int i, List<int> cards, BoxData box)
	{
		i = box.epicGuarenteed + box.legendaryGuarenteed + box.normalGuarenteed + box.rareGuarenteed;
		AddNormalCards(cards, box);
		AddRareCards(cards, box);
		AddEpicCards(cards, box);
		AddLegendaryCards(cards, box);
		i--;
	}

	/// <summary>
	/// Counters start at the guaranteed amounts, so the Max caps include guaranteed cards. A draw
	/// whose rarity is already capped adds nothing and decrements i, so it uses up no slot and the
	/// loop draws again. The cards.Count test ends the loop once the list holds cardCount codes.
	/// </summary>
	private void RandCards(List<int> cards, int i, BoxData box, float legendaryChanse, float epicChanse, float rareChanse)
	{
		int normalCount = box.normalGuarenteed;
		int rareCount = box.rareGuarenteed;
		int epicCount = box.epicGuarenteed;
		int legendaryCount = box.legendaryGuarenteed;
		for (; i < box.cardCount && cards.Count < box.cardCount; i++)
		{
			float rand = Random.Range(0f, 1f);
			// Thresholds descend. With chances of legendary 0.05, epic 0.15 and rare 0.3 they are
			// 0.95, 0.8 and 0.5, so rand 0.97 gives legendary, 0.85 epic, 0.6 rare and 0.2 normal.
			if (rand >= legendaryChanse)
			{
				if (legendaryCount < box.legendaryMax)
				{
					cards.Add(3);
					legendaryCount++;
				}
				else
				{
					i--;
				}
			}
			else
			if (rand < legendaryChanse && rand >= epicChanse)
			{
				if (epicCount < box.epicMax)
				{
					cards.Add(2);
					epicCount++;
				}
				else
				{
					i--;
				}
			}
			else
			if (rand < epicChanse && rand >= rareChanse)
			{
				if (rareCount < box.rareMax)
				{
					cards.Add(1);
					rareCount++;
				}
				else
				{
					i--;
				}
			}
			else
			if (normalCount < box.normalMax)
			{
				cards.Add(0);
				normalCount++;
			}
			else
			{
				i--;
			}
		}

		// Keeps the list at exactly cardCount when the guaranteed cards alone exceed it.
		if (cards.Count > box.cardCount)
		{
			cards.RemoveRange(box.cardCount, (cards.Count - box.cardCount));
		}
	}

	public List<int> RandCardsFromBox(BoxType type)
	{
		BoxData box = BoxesContainer.Instance.GetBox(type);
		List<int> cards = new List<int>();
		// Turns the per-rarity chances into cut-offs counted down from 1, which is the order
		// RandCards tests them in.
		float legendaryChanse = 1f - box.legendaryChanse;
		float epicChanse = legendaryChanse - box.epicChanse;
		float rareChanse = epicChanse - box.rareChanse;
		int i = 0;
		AddGuaranteedCards(ref i, cards, box);
		RandCards(cards, i, box, legendaryChanse, epicChanse, rareChanse);

        return cards;
	}
}
