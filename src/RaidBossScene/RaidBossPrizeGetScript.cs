/*
 * Shows the raid boss rewards just received over an animated storm backdrop, and unlocks a
 * one-time special reward for defeating one's own level 50 or 100 boss. The static effectSetting,
 * selfBossFlag and selfBossLevel are set before the scene opens, and fixed test data replaces a
 * null effectSetting. The Next button swaps the Normal panel for the Special one and swaps itself
 * for Close.
 */
using LS = com.dornetro.unityLibraries.LS;

namespace RaidBossScene
{
	public class RaidBossPrizeGetScript : LS.SceneryBase,LS.ISceneryBase
	{
		public static EffectSetting effectSetting = null;
		/// <summary>
		/// Set before the scene opens; together with the level, these decide whether SetImage shows
		/// a special reward.
		/// </summary>
		public static bool selfBossFlag;
		public static int selfBossLevel;

		public RaidBossPrizeGetScript (string layoutName)
			:base(layoutName)
		{
		}
		
		public void Initialize()
		{
			LS.ClickEvent.SetOnClickEvent(Find("Button_Close"), ()=>{
				LS.SceneControl.ChangeSceneWithBlackOut("RaidBossScene","RaidBossTop");
			},UIButtonMessage.Trigger.OnClick);

			LS.ClickEvent.SetOnClickEvent(Find("Button_Next"), ()=>{
				Sound.RaidBoss_LVPrizeGet();
				Hide(new string[]{"Normal"});
				Show(new string[]{"Special"});
				Hide(new string[]{"Button_Next"});
				Show(new string[]{"Button_Close"});
			},UIButtonMessage.Trigger.OnClick);
		}
		
		public void OnChangeScenery()
		{
			if( effectSetting==null ){
				effectSetting=GetTestEffectData();
			}
			Sound.RaidBoss_PrizeGet();
			SetImage();
			// Girl data is reloaded after SetImage, which may have just set a RaidBossBonus flag.
			BattleMemberController.ReloadAllGirlData();
		}
		
		public void Loop()
		{
			// Reset x position for each storm; index 0 is unused because storms are numbered 1 to
			// 6.
			float[] baseX = {0,-560,550,-550,550,-550,550};
			for (int i=1; i<=6; i++) {
				// Each storm falls 300 units per second and drifts left by 40 times its number per
				// second; once below -720 it wraps to y 720.
				Find("Storm"+i).transform.localPosition = new UnityEngine.Vector3(Find("Storm"+i).transform.localPosition.x-i*40*UnityEngine.Time.deltaTime,Find("Storm"+i).transform.localPosition.y-300*UnityEngine.Time.deltaTime,Find("Storm"+i).transform.localPosition.z);
				if( Find("Storm"+i).transform.localPosition.y<-720 ){
					Find("Storm"+i).transform.localPosition = new UnityEngine.Vector3(baseX[i],720f,Find("Storm"+i).transform.localPosition.z);
				}
				// Each storm's first 70 children spin at 5 times their index in degrees per
				// second, so every storm needs at least 70 children.
				for (int j=0; j<70; j++) {
					Find("Storm"+i).transform.GetChild(j).Rotate(0f,0f,UnityEngine.Time.deltaTime*5*j);
				}
			}
		}
		
		public void SetImage()
		{
			Find("Normal/text1").GetComponent<UILabel>().text = effectSetting.prizeCount+"件の報酬を受け取りました";
			Find("Normal/GetPoint").GetComponent<UILabel>().text = "獲得ポイント："+effectSetting.getPoint+"P";

			Show(new string[]{"Normal"});
			Hide(new string[]{"Special"});
			// The bonus flag is set as soon as the screen shows, so each special reward appears
			// only once; the level 50 and level 100 branches both need their flag still clear.
			if( selfBossFlag && selfBossLevel==50 && !UserData.RaidBossBonus["alice"] ){
				UserData.RaidBossBonus["alice"]=true;
				Show(new string[]{"Button_Next"});
				Hide(new string[]{"Button_Close"});
				Find("Special/chara").GetComponent<UISprite>().spriteName="alice01_03_a";
				Find("Special/charaBefor").GetComponent<UISprite>().spriteName="hart01_03_a";
				Find("Special/text1").GetComponent<UILabel>().text = "LV.50レイドボス撃破！\n豪華報酬GET！";
				Find("Special/text2").GetComponent<UILabel>().text = "ハートの兵隊";
			} else if( selfBossFlag && selfBossLevel==100 && !UserData.RaidBossBonus["darkalice"] ){
				UserData.RaidBossBonus["darkalice"]=true;
				Show(new string[]{"Button_Next"});
				Hide(new string[]{"Button_Close"});
				Find("Special/chara").GetComponent<UISprite>().spriteName="darkalice_03_a";
				Find("Special/charaBefor").GetComponent<UISprite>().spriteName="hammer01_03_a";
				Find("Special/text1").GetComponent<UILabel>().text = "LV.100レイドボス撃破！\n豪華報酬GET！";
				Find("Special/text2").GetComponent<UILabel>().text = "ひなの";
			} else {
				Hide(new string[]{"Button_Next"});
				Show(new string[]{"Button_Close"});
			}
		}

		private EffectSetting GetTestEffectData()
		{
			// Placeholder values: 100 points and 3 prizes.
			return new EffectSetting(){ getPoint=100, prizeCount=3 };
		}

		public class EffectSetting{
			public int getPoint;
			public int prizeCount;
		}
	}
}
