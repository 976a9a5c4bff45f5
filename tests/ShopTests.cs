/*
 * Exercises the Shop singleton: its built-in catalogue, equipping items into slots with equip and
 * unequip listeners, and purchases paid in soft cash, hard cash or through the app store. Each
 * test resets the host before it gets the shop. Every purchase callback appends its result to a
 * shared log, and the asserts compare against that log.
 */
using System.Collections.Generic;
using GUI3D;
using UnityEngine;
using Xunit;

public class ShopTests
{
	private readonly List<string> log = new List<string>();
	private readonly Shop shop;

	public ShopTests()
	{
		Host.Reset();
		// Fetched after Host.Reset, so the catalogue and balances the tests read are the ones
		// Reset leaves.
		shop = MonoBehaviorSingletonCreate<Shop>.Instance;
	}

	[Fact]
	public void TheCatalogueHoldsTheItemsTheGameNames()
	{
		Assert.Equal("Safety spring", shop.GetItem(109).Name);
		Assert.Equal(50, ((MarketItemInfo)shop.GetItem(2000)).PackCount);
		Assert.Equal("Dark Tunnels", shop.GetItem(5001).Name);
		Assert.Equal("Fred", shop.GetCurrentCharacter().Name);
		Assert.Equal("Plank", shop.GetCurrentSnowboard().Name);
		Assert.Null(shop.GetCurrentHat());
	}

	[Fact]
	public void EquippingSwapsTheSlotAndTellsTheListeners()
	{
		// The unequip listener gets the removed item and a flag, logged as its second word.
		shop.AddEquipEventListener(item => log.Add("on " + item.Name));
		shop.AddUnequipEventListener((item, next) => log.Add("off " + item.Name + " " + next));
		GameDataBase<GameData>.Instance.PlayerSoftCash = 4000;
		shop.Purchase(301, (result, error) => log.Add(result.ToString()));
		shop.Purchase(500, (result, error) => log.Add(result.ToString()));

		shop.Equip(301);
		shop.Equip(500);
		shop.Equip(600);
		shop.Unequip(500);
		shop.Unequip(301);

		// Equipping 301 swaps out Fred with the flag True; the explicit Unequip of 500 gives
		// False. Equip(600) and Unequip(301) add nothing to the log, and Punk Fred stays the
		// character.
		Assert.Equal(new[] { "Successful", "Successful", "off Fred True", "on Punk Fred", "on Beanie", "off Beanie False" }, log);
		Assert.Equal("Punk Fred", shop.GetCurrentCharacter().Name);
		Assert.Null(shop.GetCurrentHat());
		// The two purchases take 2500 and 800 from 4000, leaving 700.
		Assert.Equal(4000 - 2500 - 800, GameDataBase<GameData>.Instance.PlayerSoftCash);
	}

	[Fact]
	public void PurchasesNeedTheMoneyAndGemPacksNeedTheStoreToBePaid()
	{
		shop.Purchase(2000, (result, error) => log.Add(result + " " + error));
		AppStore.Billing.ApproveNextPurchase("gems_pack_1");
		shop.Purchase(2000, (result, error) => log.Add(result.ToString()));
		Assert.Equal(50, GameDataBase<GameData>.Instance.PlayerHardCash);
		shop.Purchase(200, (result, error) => log.Add(result.ToString()));
		shop.Purchase(5001, (result, error) => log.Add(result.ToString()));
		GameDataBase<GameData>.Instance.PlayerHardCash = 100;
		shop.Purchase(5001, (result, error) => log.Add(result.ToString()));
		shop.Purchase(5001, (result, error) => log.Add(result.ToString()));

		// Without store approval, the gem pack fails with the store's message. Hard cash is set to
		// 100 before item 5001 is bought, and the asserted balance of 50 means its successful and
		// MaxedOut attempts together cost 50.
		Assert.Equal(new[] { "Failed The payment was not completed.", "Successful", "Successful", "NotEnoughMoney", "Successful", "MaxedOut" }, log);
		Assert.Equal(50, GameDataBase<GameData>.Instance.PlayerHardCash);
		Assert.Equal(1, shop.GetAmount(200));
	}
}
