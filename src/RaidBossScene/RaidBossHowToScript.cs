/*
 * Raid boss how-to screen whose buttons lead to the raid boss top, prize and shop screens; each
 * visit only shows the bottom button bar.
 */
using LS = com.dornetro.unityLibraries.LS;

namespace RaidBossScene
{
	public class RaidBossHowToScript : LS.SceneryBase,LS.ISceneryBase
	{

		public RaidBossHowToScript (string layoutName)
			:base(layoutName)
		{
		}
		
		public void Initialize()
		{
			LS.ClickEvent.SetOnClickEvent(Find("Scroll/Header/History_HeaderBackToTop"), ()=>{
				LS.SceneControl.ChangeSceneWithBlackOut("RaidBossScene","RaidBossTop");
			},UIButtonMessage.Trigger.OnClick);

			LS.ClickEvent.SetOnClickEvent(Find("Scroll/HowTo_ButtonPrize"), ()=>{
				LS.SceneControl.ChangeSceneWithBlackOut("RaidBossScene","RaidBossPrize");
			},UIButtonMessage.Trigger.OnClick);
			
			LS.ClickEvent.SetOnClickEvent(Find("Scroll/HowTo_ButtonShop"), ()=>{
				LS.SceneControl.ChangeSceneWithBlackOut("RaidBossScene","RaidBossShop");
			},UIButtonMessage.Trigger.OnClick);
		}
		
		public void OnChangeScenery()
		{
			LS.Control.subLayouts["BottomButtons"].SetActive(true);
		}
		
		public void Loop()
		{
		}
		
		/// <summary>
		/// Has no body and is not called within this class.
		/// </summary>
		public void SetImage()
		{
		}
	}
}
