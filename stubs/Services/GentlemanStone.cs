// Stand-in for the diamond wallet and its store: the balance starts at 0 and nothing here adds to it, so every purchase answers unpaid.
using System;
using com.dornetro.unityLibraries;
using UnityEngine;

public static class GentlemanStone {
	static int balance = 0;

	public static void Initialize () { SetGentlemanStoneImages (); }

	public static bool IsBuyable (int price) { return balance >= price; }

	/// <summary>Takes the price and runs ok when the balance covers it, else error.</summary>
	public static void UseStone (int price, string itemKey, Action ok, Action error) {
		if (balance < price) { error (); return; }
		balance -= price;
		ok ();
	}

	/// <summary>Hands the balance to each loaded screen that shows it.</summary>
	public static void SetGentlemanStoneImages () {
		if (LS.Control.layouts.ContainsKey ("Shop")) { ShopScene.ShopScript.SetGentlemanStoneImage (balance); }
		RaidBossScene.RaidBossTopScript.SetGentlemanStoneImage (balance);
		RaidBossScene.RaidBossShopScript.SetGentlemanStoneImage (balance);
		if (LS.Control.layouts.ContainsKey ("StoneBuy")) { LS.Control.layouts ["StoneBuy"].transform.Find ("NowStone").GetComponent<UILabel> ().text = "現在：" + balance + "ダイヤ"; }
	}

	/// <summary>No consume is ever left pending here.</summary>
	public static void RetryConsumeAndPointUp (Action done) { done (); }

	/// <summary>The store screen: shows the balance and that diamonds cannot be bought here, and leads back to the Shop.</summary>
	public class StoneBuyScript : LS.SceneryBase, LS.ISceneryBase {
		public StoneBuyScript (string layoutName) : base (layoutName) { }

		public void Initialize () {
			LS.ClickEvent.SetOnClickEvent (Find ("ButtonBack"), () => { LS.Control.changeScenery ("Shop"); });
		}

		public void OnChangeScenery () {
			Find ("Message").GetComponent<UILabel> ().text = "ダイヤの購入はここではできません";
			SetGentlemanStoneImages ();
		}

		public void Loop () { }
	}
}
