/*
 * Drives a first-run tutorial from a per-frame call to Loop. Step 0 scrolls text labels across the
 * overlay. Steps 1 to 3 each set the overlay image once and reveal bottom buttons when stage and
 * enemy progress meet their conditions. The else-if chain checks the steps in order and runs at
 * most one per call, and each step sets its flag so it never repeats.
 */
using UnityEngine;

public class Tutorial {

	/// <summary>
	/// Seconds, reset to 3 whenever an image step shows and lowered by the frame time on every
	/// call, even while the tutorial is disabled.
	/// </summary>
	public static float antiClickTime = 3;

	public static void Loop(GameObject GO, int clickCount, GameObject BottomButtonGO)
	{
		if (antiClickTime > 0) {
			antiClickTime -= Time.deltaTime;
		}

		if (!TopScene.TopScript.tutorialEnable) {
			return;
		}

		if (!(UserData.IsLookedTutorial (0))) {
			Danmaku (GO, clickCount);
		} else if (!(UserData.IsLookedTutorial (1)) && UserData.GetPlayingStageId () >= 1 && UserData.GetClearEnemyCount () > 0) {
			GO.transform.Find ("Image").GetComponent<UISprite> ().spriteName = "Tutorial_1";
			GO.transform.Find ("Image").gameObject.SetActive (true);
			GO.SetActive (true);
			UserData.SetLookedTutorial (1);
			antiClickTime = 3;
		} else if (!(UserData.IsLookedTutorial (2)) && UserData.GetPlayingStageId () > 1) {
			GO.transform.Find ("Image").GetComponent<UISprite> ().spriteName = "Tutorial_3";
			GO.transform.Find ("Image").gameObject.SetActive (true);
			GO.SetActive (true);
			UserData.SetLookedTutorial (2);
			antiClickTime = 3;
			BottomButtonGO.transform.Find ("BottomButton/Bottom_Button6").gameObject.SetActive (true);
			BottomButtonGO.transform.Find ("BottomButton/Bottom_Button6_hatena").gameObject.SetActive (false);
		} else if (!(UserData.IsLookedTutorial (3)) && UserData.GetPlayingStageId () > 1 && UserData.GetClearEnemyCount () > 1) {
			GO.transform.Find ("Image").GetComponent<UISprite> ().spriteName = "Tutorial_2";
			GO.transform.Find ("Image").gameObject.SetActive (true);
			GO.SetActive (true);
			UserData.SetLookedTutorial (3);
			antiClickTime = 3;
			BottomButtonGO.transform.Find ("BottomButton/Bottom_Button3").gameObject.SetActive (true);
			BottomButtonGO.transform.Find ("BottomButton/Bottom_Button3_hatena").gameObject.SetActive (false);
			BottomButtonGO.transform.Find ("BottomButton/Bottom_Button5").gameObject.SetActive (true);
			BottomButtonGO.transform.Find ("BottomButton/Bottom_Button5_hatena").gameObject.SetActive (false);
			RaidBossSetting.noCheckNoticeSelfBoss = true;
			BottomButtonGO.transform.Find ("BottomButton/Bottom_RaidBossIs").gameObject.SetActive (true);
		}

	}

	private static void Danmaku(GameObject GO, int clickCount)
	{
		Transform tr = GO.transform;

		for (int i = 0; i <= 20; i++) {
			// Labels Danmaku0 to Danmaku20 move left at 300 units per second. A label hides once
			// its right edge passes x -560, and hiding Danmaku20 marks step 0 seen.
			if (tr.Find ("Danmaku" + i).gameObject.activeSelf) {
				// Move Danmaku
				tr.Find("Danmaku" + i).localPosition = new Vector3 (tr.Find("Danmaku" + i).localPosition.x - (Time.deltaTime * 300), tr.Find("Danmaku" + i).localPosition.y, 0);
				
				// Danmaku Hide
				if ( tr.Find("Danmaku" + i).localPosition.x < (-560 - tr.Find("Danmaku" + i).GetComponent<UILabel>().printedSize.x / 2)) {
					tr.Find("Danmaku" + i).gameObject.SetActive (false);
					if (i == 20) {
						UserData.SetLookedTutorial (0);
					}
				}
			} 
			else if (!tr.Find("Danmaku" + i).gameObject.activeSelf) {

				// A hidden label starts only when its index equals clickCount, so each click count
				// launches one line, placed half its width beyond x 560.
				if (i != clickCount)
					continue;

				// Danmaku Initialize
				tr.Find("Danmaku"+i).localPosition = new Vector3(560 + tr.Find("Danmaku"+i).GetComponent<UILabel>().printedSize.x / 2, tr.Find("Danmaku"+i).localPosition.y, 0);
				tr.Find("Danmaku"+i).gameObject.SetActive(true);
				GO.SetActive(true);
			}
		}
	}

}
