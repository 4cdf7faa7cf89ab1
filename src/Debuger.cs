/*
 * Debug helpers: a full reset through UserData, plus a per-stage press counter kept in a savable
 * integer store indexed by stage id and shown on UILabels.
 */
using UnityEngine;

public class Debuger {

	private static com.dornetro.unityLibraries.LS.Globals.SavableInt  pushDebug30minuteButtonCount  = com.dornetro.unityLibraries.LS.Globals.SavableInt.GetInstance("pushDebug30minuteButtonCount");

	/// <summary>
	/// すべて初期化
	/// </summary>
	public static void ResetAll () {
		Debug.Log ("Debuger ResetAll()");
		UserData.Debug_ResetAll();
	}


	/// <summary>
	/// でばっぐ用
	/// </summary>
	public static void Debug30minuteButtonCountUP() {
		// Increments the count for the stage currently being played.
		pushDebug30minuteButtonCount[UserData.GetPlayingStageId()] ++;
	}

	/// <summary>
	/// でばっぐ用
	/// </summary>
	public static void ReSetDebug30minuteButtonCount() {
		// Clears stage ids 1 to 31 only.
		for( int i = 1 ; i <= 31 ; i ++ ) {
			pushDebug30minuteButtonCount[i] = 0;
		}
	}

	/// <summary>
	/// デバッグ表示
	/// </summary>
	public static void DisplayMini(GameObject GO) {

		// Shows the current stage and the one before it, reading index stage − 1.
		GO.GetComponent<UILabel>().text = "ST：" + UserData.GetPlayingStageId()
			+ "\n30分：" + pushDebug30minuteButtonCount[UserData.GetPlayingStageId()] + "回"
			+ "\nST：" + (UserData.GetPlayingStageId()-1)
			+ "\n30分：" + pushDebug30minuteButtonCount[UserData.GetPlayingStageId()-1] + "回"
		;
	}

	/// <summary>
	/// デバッグ表示
	/// </summary>
	public static void DisplayBigLog(GameObject GO) {

		string strmae		= string.Empty;
		string strashi		= string.Empty;
		int _count = 0;

		// The first column lists at most 15 stages counting down from the current one. The second
		// column starts at current − 15, so at stage 20 the columns hold stages 20 to 6 and 5 to 1
		// without overlap.
		for( int i = UserData.GetPlayingStageId() ; i >= 1 ; i -- ) {
			_count ++;
			strmae	+= "ST：" + i
					+ "  30分：" + pushDebug30minuteButtonCount[i] + "回\n"
					;
			if( _count >= 15 ) {
				break;
			}
		}

		for( int i = UserData.GetPlayingStageId() - 15 ; i >= 1 ; i -- ) {
			strashi	+= "ST：" + i
					+ "  30分：" + pushDebug30minuteButtonCount[i] + "回\n"
					;
		}

		GO.GetComponent<UILabel>().text = strmae;
		GO.transform.Find( "body2").GetComponent<UILabel>().text = strashi;

		// The object is activated only after both texts are set.
		GO.SetActive( true );
	}
}
