/*
 * Holds the player's point total as a BigInteger and drives the header display each frame.
 * SetTotalPointImage rotates the banners, runs the periodic save, and animates the total label
 * over two seconds from its value before the last change to the value after it. AddTotalPoint and
 * UseTotalPoint update the total and restart that animation; UseTotalPoint also forces an
 * immediate save. BigIntNumberFormat turns digit strings into grouped, colour-tagged text and
 * trims low digits once IsketaOver has raised the UserData.ketaOver flags. Initialize must run
 * before anything reads totalPoint.
 */
using UnityEngine;

public class Counter {

	/// <summary>
	/// 所持ポイント
	/// </summary>
	static ScottGarland.BigInteger	totalPoint;

	/// <summary>
	/// ポイント加算アニメーション残り時間
	/// </summary>
	static float counterAnimationTime;

	// ////////////////////////////////////////////////////////////////
	// private variable
	// ////////////////////////////////////////////////////////////////
	/// <summary>
	/// 自動セーブの周期
	/// </summary>
	static float autoSaveCycle = 10.0f;
	/// <summary>
	/// 自動セーブの待ち時間
	/// </summary>
	static float autoSaveWait = 3.0f;
	/// <summary>
	/// チェック用攻撃力ログ
	/// </summary>
	static ScottGarland.BigInteger[]  damageLogSecond = { new ScottGarland.BigInteger("-1")
														, new ScottGarland.BigInteger("-1")
														, new ScottGarland.BigInteger("-1")
														, new ScottGarland.BigInteger("-1")
														, new ScottGarland.BigInteger("-1")
														, new ScottGarland.BigInteger("-1")
														, new ScottGarland.BigInteger("-1")
														, new ScottGarland.BigInteger("-1")
														, new ScottGarland.BigInteger("-1")
														, new ScottGarland.BigInteger("-1")
														, new ScottGarland.BigInteger("-1")
														};
	/// <summary>
	/// 攻撃力ログ記録時刻
	/// </summary>
	static int damageLogCheckTime = 0;

	// ////////////////////////////////////////////////////////////////
	// private variable
	// ////////////////////////////////////////////////////////////////
	/// <summary>
	/// ポイント加算前ポイント
	/// </summary>
	static ScottGarland.BigInteger	beforCounterAnimation = new ScottGarland.BigInteger("0");
	/// <summary>
	/// ポイント加算後ポイント
	/// </summary>
	static ScottGarland.BigInteger	afterCounterAnimation = new ScottGarland.BigInteger("0");
	/// <summary>
	/// ポイント加算時間
	/// </summary>
	static float counterAnimationTimeBase = 2.0f;

	/// <summary>
	/// バナー回転時間
	/// </summary>
	static float bannerRotationTime = 0.0f;
	/// <summary>
	/// バナー回転周期
	/// </summary>
	static float bannerRotationCycle = 5.0f;

	// ////////////////////////////////////////////////////////////////
	// public function
	// ////////////////////////////////////////////////////////////////
	/// <summary>
	/// 初期化
	/// </summary>
	public static void Initialize() {
		// Rebuilds the total from the saved decimal string.
		totalPoint = new ScottGarland.BigInteger( UserData.LoadTotalGold() );
	}

	/// <summary>
	/// 所持ポイント画像セット
	/// </summary>
	public static void SetTotalPointImage(GameObject GO, bool force = false) {
		// Banner rotation and the auto-save timer both count down by Time.deltaTime inside this
		// call, so they advance only while it is called every frame.
		HeaderBannerRotation( GO );

		AutoSave();

		// force writes the exact total, zeroes the timer and skips interpolation. On later frames
		// the timer stays at 0, so the fraction below reaches 100 and the label settles on
		// afterCounterAnimation.
		if( force ) {
			GO.transform.Find( "Total").GetComponent<UILabel>().text = BigIntNumberFormat(totalPoint, 0 );
			SetPPSImageByDamageLog( GO );
			counterAnimationTime = 0.0f;
			return;
		}

		counterAnimationTime -= Time.deltaTime;

		// When the countdown runs out, the timer is pinned at 0. The text written here is then
		// overwritten below with before plus the full difference, which equals
		// afterCounterAnimation.
		if( counterAnimationTime < 0.0f ) {
			GO.transform.Find( "Total").GetComponent<UILabel>().text = BigIntNumberFormat(totalPoint, 0 );
			SetPPSImageByDamageLog( GO );
			counterAnimationTime = 0.0f;
		}

		ScottGarland.BigInteger sabun = afterCounterAnimation - beforCounterAnimation;
		// Progress is an integer percentage of elapsed animation time, and the difference is
		// scaled by 100 × percent / 10000 to stay in integer arithmetic. For example, with before
		// 1000, after 3000 and the timer at 1.0 of 2.0, percent is 50, tuika is 2000 × 100 × 50 /
		// 10000 = 1000, and the label shows 2000.
		ScottGarland.BigInteger tuika = sabun * 100 * (int)( ( counterAnimationTimeBase - counterAnimationTime ) / counterAnimationTimeBase * 100.0f );
		tuika /= 10000;

		ScottGarland.BigInteger toLabel = beforCounterAnimation + tuika;

		// Clamped because UseTotalPoint lowers beforCounterAnimation by the spent amount, which
		// can push it, and so the interpolated value, below zero.
		if( toLabel < 0 ) {
			toLabel = 0;
		}

		GO.transform.Find( "Total").GetComponent<UILabel>().text = BigIntNumberFormat(toLabel, 0 );

		SetPPSImage(GO);
	}



	/// <summary>
	/// PPS画像セット
	/// </summary>
	public static void SetPPSImage(GameObject GO) {
		GO.transform.Find( "PPS").GetComponent<UILabel>().text = BigIntNumberFormat( BattleMemberController.GetTotalPPS(), 0 ) + "/秒";

		float PPSlength = GO.transform.Find( "PPS").GetComponent<UILabel>().printedSize.x;
		// Right-aligns the sword icon against the label's rendered width measured from a 512
		// reference. A printed width of 200 puts the icon at x = 312.
		float deff = 512.0f - PPSlength;

		GO.transform.Find( "Header_Sword").localPosition = new Vector3( deff, 0.0f, 0.0f );
	}


	/// <summary>
	/// PPS画像セット
	/// </summary>
	private static void SetPPSImageByDamageLog(GameObject GO) {

	}




	// ////////////////////////////////////////////////////////////////
	// public function
	// ////////////////////////////////////////////////////////////////
	/// <summary>
	/// ポイント加算
	/// </summary>
	public static void AddTotalPoint(string addPoint) {
		AddTotalPoint( new ScottGarland.BigInteger(addPoint) );
	}

	/// <summary>
	/// ポイント加算
	/// </summary>
	public static void AddTotalPoint(ScottGarland.BigInteger addPoint) {

		// The new animation starts from the current total, so an add that arrives mid-animation
		// jumps the label to the previous target before counting up again.
		beforCounterAnimation = totalPoint;
		totalPoint += addPoint;


		// Totals of 79 or more decimal digits are replaced with the fixed all-nines ceiling before
		// becoming the animation target.
		if( totalPoint.ToString().Length >= 79 ) {
			totalPoint = new ScottGarland.BigInteger("999999999999999999999999999999999999999999999999999999999999999999999999999999");
		}

		afterCounterAnimation = totalPoint;
		// Resetting the timer to the full 2.0 seconds begins a new count-up from
		// beforCounterAnimation to the new total.
		counterAnimationTime = counterAnimationTimeBase;
	}

	/// <summary>
	/// ポイント消費
	/// </summary>
	public static void UseTotalPoint(string usePoint) {
		UseTotalPoint( new ScottGarland.BigInteger(usePoint) );
	}

	/// <summary>
	/// ポイント消費
	/// </summary>
	public static void UseTotalPoint(ScottGarland.BigInteger usePoint) {

		// The start point is lowered by the same amount and the timer restarts, so the spend shows
		// in the label at once while any pending add is counted up again from the lowered start.
		beforCounterAnimation -= usePoint;
		totalPoint -= usePoint;

		// An over-spend leaves the total at 0 rather than negative.
		if( totalPoint < 0 ) {
			totalPoint = 0;
		}

		// 即保存
		autoSaveWait = 0;
		// With the wait zeroed, AutoSave's countdown is non-positive on this call, so the reduced
		// total is saved at once and the next periodic save comes 10 seconds later.
		AutoSave();

		afterCounterAnimation = totalPoint;
		counterAnimationTime = counterAnimationTimeBase;
	}

	/// <summary>
	/// 現在の所有ポイントをセーブ
	/// </summary>
	private static void AutoSave() {
		// The first save comes 3 seconds after start, then one every autoSaveCycle (10) seconds;
		// the value stored is the decimal string of totalPoint.
		autoSaveWait -= Time.deltaTime;

		if( autoSaveWait > 0.0f ) {
			return;
		}

		autoSaveWait = autoSaveCycle;
		UserData.SaveTotalGold( totalPoint.ToString() );
	}

	/// <summary>
	/// 購入可能か
	/// </summary>
	public static bool IsBuyable(ScottGarland.BigInteger point) {
		// A null price is never buyable, and a price equal to the total counts as affordable.
		if( point == null ) {
			return false;
		}

		if( point <= totalPoint ) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// 数値をフォーマットする
	/// </summary>
	/// <returns>The number format.</returns>
	/// <param name="num">Number.</param>
	/// <param name="colorMode">Color mode.</param>
	public static string BigIntNumberFormat(ScottGarland.BigInteger num, int colorMode = 1) {
		return BigIntNumberFormat( num.ToString(), colorMode );
	}

	/// <summary>
	/// 数値をフォーマットする
	/// </summary>
	/// <returns>The number format.</returns>
	/// <param name="num">Number.</param>
	/// <param name="colorMode">Color mode.</param>
	public static string BigIntNumberFormat(string num, int colorMode) {

		string _retStr = string.Empty;

		// An empty string yields a bare 0 with no colour tag or unit.
		if( num.Length == 0 ) {
			return "0";
		}

		bool isZeroMode = false;

		// Zero is noted before trimming so that it shows as 0 without a unit; otherwise the
		// trimming below would turn it into 1 of the unit.
		if( num == "0" ) {
			isZeroMode = true;
		}

		string _man			= string.Empty;

		// 桁あふれ状態に応じて下位桁を落とし単位を付ける
		if( UserData.ketaOver[63] ) {
			// The highest set flag wins: 63 drops 32 digits, 51 drops 24, and 39 drops 12, so the
			// remaining digits count in that unit. A value no longer than the dropped width shows
			// as 1. For example, with only flag 39 set, a 40-digit value keeps its leading 28
			// digits.
			if(num.Length <= 32) {
				num = "1";
			}else{
				num = num.Substring(0, num.Length - 32);
			}
			_man = "溝";
		}else if( UserData.ketaOver[51] ) {
			if(num.Length <= 24) {
				num = "1";
			}else{
				num = num.Substring(0, num.Length - 24);
			}
			_man = "矛";
		}else if( UserData.ketaOver[39] ) {
			if(num.Length <= 12) {
				num = "1";
			}else{
				num = num.Substring(0, num.Length - 12);
			}
			_man = "兆";
		}

		if( isZeroMode ) {
			num  = "0";
			_man = string.Empty;
		}

		// color setting -------------------------------
		string[] _color = new string[6];
		// Modes 0, 1 and 99 each fill a 36-entry table of UILabel colour tags (99 with empty
		// strings), one entry per six-digit block. Any other mode keeps the 6 null entries, which
		// concatenate as empty text.
		if (colorMode == 0) {							// 1 明るい色
			_color = new string[36];
			_color[0] = "[ffffff]";
			_color[1] = "[ffd7e7]";
			_color[2] = "[e4fddb]";
			_color[3] = "[cce4ff]";
			_color[4] = "[fefbd3]";
			_color[5] = "[eedfff]";
			_color[6] = "[ffffff]";
			_color[7] = "[ffd7e7]";
			_color[8] = "[e4fddb]";
			_color[9] = "[cce4ff]";
			_color[10] = "[fefbd3]";
			_color[11] = "[eedfff]";
			_color[12] = "[ffffff]";
			_color[13] = "[ffd7e7]";
			_color[14] = "[e4fddb]";
			_color[15] = "[cce4ff]";
			_color[16] = "[fefbd3]";
			_color[17] = "[eedfff]";
			_color[18] = "[ffffff]";
			_color[19] = "[ffd7e7]";
			_color[20] = "[e4fddb]";
			_color[21] = "[cce4ff]";
			_color[22] = "[fefbd3]";
			_color[23] = "[eedfff]";
			_color[24] = "[ffffff]";
			_color[25] = "[ffd7e7]";
			_color[26] = "[e4fddb]";
			_color[27] = "[cce4ff]";
			_color[28] = "[fefbd3]";
			_color[29] = "[eedfff]";
			_color[30] = "[ffffff]";
			_color[31] = "[ffd7e7]";
			_color[32] = "[e4fddb]";
			_color[33] = "[cce4ff]";
			_color[34] = "[fefbd3]";
			_color[35] = "[eedfff]";

		} else if (colorMode == 1) {					// 2 普通
			_color = new string[36];
			_color[0]  = "[4c2401]";
			_color[1]  = "[e54886]";
			_color[2]  = "[3cbb0d]";
			_color[3]  = "[239bee]";
			_color[4]  = "[f57900]";
			_color[5]  = "[8c32f1]";
			_color[6]  = "[4c2401]";
			_color[7]  = "[e54886]";
			_color[8]  = "[3cbb0d]";
			_color[9]  = "[239bee]";
			_color[10] = "[f57900]";
			_color[11] = "[8c32f1]";
			_color[12] = "[4c2401]";
			_color[13] = "[e54886]";
			_color[14] = "[3cbb0d]";
			_color[15] = "[239bee]";
			_color[16] = "[f57900]";
			_color[17] = "[8c32f1]";
			_color[18] = "[4c2401]";
			_color[19] = "[e54886]";
			_color[20] = "[3cbb0d]";
			_color[21] = "[239bee]";
			_color[22] = "[f57900]";
			_color[23] = "[8c32f1]";
			_color[24] = "[4c2401]";
			_color[25] = "[e54886]";
			_color[26] = "[3cbb0d]";
			_color[27] = "[239bee]";
			_color[28] = "[f57900]";
			_color[29] = "[8c32f1]";
			_color[30] = "[4c2401]";
			_color[31] = "[e54886]";
			_color[32] = "[3cbb0d]";
			_color[33] = "[239bee]";
			_color[34] = "[f57900]";
			_color[35] = "[8c32f1]";

		} else if (colorMode == 99) {					// 3 カラーなし
			_color = new string[36];
			_color[0]  = string.Empty;
			_color[1]  = string.Empty;
			_color[2]  = string.Empty;
			_color[3]  = string.Empty;
			_color[4]  = string.Empty;
			_color[5]  = string.Empty;
			_color[6]  = string.Empty;
			_color[7]  = string.Empty;
			_color[8]  = string.Empty;
			_color[9]  = string.Empty;
			_color[10] = string.Empty;
			_color[11] = string.Empty;
			_color[12] = string.Empty;
			_color[13] = string.Empty;
			_color[14] = string.Empty;
			_color[15] = string.Empty;
			_color[16] = string.Empty;
			_color[17] = string.Empty;
			_color[18] = string.Empty;
			_color[19] = string.Empty;
			_color[20] = string.Empty;
			_color[21] = string.Empty;
			_color[22] = string.Empty;
			_color[23] = string.Empty;
			_color[24] = string.Empty;
			_color[25] = string.Empty;
			_color[26] = string.Empty;
			_color[27] = string.Empty;
			_color[28] = string.Empty;
			_color[29] = string.Empty;
			_color[30] = string.Empty;
			_color[31] = string.Empty;
			_color[32] = string.Empty;
			_color[33] = string.Empty;
			_color[34] = string.Empty;
			_color[35] = string.Empty;
		}
				

		int _cnt 	= 0;
		int _colorCnt	= 0;
		// Digits are walked from the right. Before the 7th, 13th and later sixth digits, the block
		// built so far gets its colour tag and a full-width space. Before the 4th, 7th and every
		// third digit after, a comma is inserted. _colorCnt ends at (length − 1) / 6, so a
		// 36-entry table covers up to 216 digits.
		for( int i = num.Length ; i >= 1 ; i-- ) {
			_cnt ++;
			
			if( _cnt % 6 == 1 && _cnt != 1) {
				_retStr	= _color[_colorCnt] + "　"  + _retStr;
				_colorCnt ++;
			}
			
			if( _cnt % 3 == 1 && _cnt != 1) {
				_retStr = "," + _retStr;
			}
	        
			_retStr = num.Substring( i-1 , 1 ) + _retStr;
		}
		
		// The leftmost block gets the last tag. For example, 1234567 becomes _color[1], a space,
		// then 1, comma, _color[0], a space, then 234,567.
		_retStr	= _color[_colorCnt] + "　"  + _retStr;
		

		// The unit character chosen above follows the last digit.
		return _retStr + _man;
	}

	/// <summary>
	/// 攻撃力ログ記録
	/// </summary>
	public static void SetDamageLog(ScottGarland.BigInteger damage) {
		// History is kept per whole Unix second. When the second changes, entries 0 to 9 move up
		// one place, the value in slot 10 is dropped, and slot 0 restarts at 0. Only one shift
		// happens per call however many seconds passed, so idle seconds leave no empty entries.
		int _nowTime = Utils.GetUnixTime();

		if( _nowTime != damageLogCheckTime ) {
			for( int i = 9 ; i >= 0 ; i -- ) {
				damageLogSecond[i+1] = damageLogSecond[i];
			}

			damageLogSecond[0] = 0;
		}

		damageLogCheckTime = _nowTime;
		// Calls within the same second accumulate into slot 0.
		damageLogSecond[0] += damage;
	}

	/// <summary>
	/// ヘッダーバナー切り替え
	/// </summary>
	public static void HeaderBannerRotation(GameObject GO) {
		// bannerRotationTime starts at 0, so the first call with positive frame time swaps the
		// banners at once. After that they alternate every bannerRotationCycle (5) seconds.
		bannerRotationTime -= Time.deltaTime;

		if( bannerRotationTime < 0.0f ) {
			bannerRotationTime = bannerRotationCycle;

			if( GO.transform.Find("HeaderBanner_self").gameObject.activeSelf ) {
				GO.transform.Find( "HeaderBanner_osusume" ).gameObject.SetActive( true );
				GO.transform.Find( "HeaderBanner_self" ).gameObject.SetActive( false );
			}else{
				GO.transform.Find( "HeaderBanner_osusume" ).gameObject.SetActive( false );
				GO.transform.Find( "HeaderBanner_self" ).gameObject.SetActive( true );
			}
		}
	}

	/// <summary>
	/// 桁あふれチェック
	/// </summary>
	public static int IsketaOver() {

		// Checks the 39-, 51- and 63-digit thresholds in that order and raises at most one new
		// flag per call. It returns 1, 2 or 3 for that flag and sends one analytics event. A total
		// that jumps past several thresholds needs repeated calls, and 0 means nothing new. These
		// flags choose the unit BigIntNumberFormat appends.
		if( !UserData.ketaOver[39] && totalPoint.ToString().Length >= 39 ) {
			UserData.ketaOver[39] = true;

			dornetroUnityPlugin2.sendGoogleAnalyticsEvent( "director", "tani", "chou");

			return 1;
		}

		if( !UserData.ketaOver[51] && totalPoint.ToString().Length >= 51 ) {
			UserData.ketaOver[51] = true;

			dornetroUnityPlugin2.sendGoogleAnalyticsEvent( "director", "tani", "jo");

			return 2;
		}

		if( !UserData.ketaOver[63] && totalPoint.ToString().Length >= 63 ) {
			UserData.ketaOver[63] = true;

			dornetroUnityPlugin2.sendGoogleAnalyticsEvent( "director", "tani", "kou");

			return 3;
		}

		return 0;
	}


	public static ScottGarland.BigInteger GetTotalPoint() {
		return totalPoint;
	}

	public static void Debug_ResetAll() {
		// Clears only the in-memory total; the stored value changes on the next AutoSave.
		totalPoint = 0;
	}
}
