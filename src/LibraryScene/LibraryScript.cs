/*
 * Runs a library screen with five pages (map, boss, monster, ranking, log), chosen from
 * left-column buttons and tracked in the static viewingPage. SetImages sends each page to a
 * builder that fills its panel and swaps each tab between its plain and "_n" variant to mark the
 * selected one. The list pages reuse rows named List_<n> under ItemList and clone the hidden
 * ItemListBase template only when a row is missing, so opening a page again does not add rows.
 * Loop rebuilds the ranking or log page every three seconds. A boss row's event button starts a
 * scripted talk: OnClickBossEvent plays the title tweens, EventNextLine shows one line per click,
 * and TalkEnd closes the panel.
 */
using System;
using System.Collections.Generic;
using net.talvira.cs.game.IndependentModules;
using ScottGarland;
using UnityEngine;

namespace LibraryScene{
/// <summary>
/// Screen logic for the "Library" layout. The event fields belong to each instance, while
/// viewingPage and rankingUpdateWait are static and shared by all instances.
/// </summary>
public class LibraryScript:com.dornetro.unityLibraries.LS.SceneryBase,com.dornetro.unityLibraries.LS.ISceneryBase{
/// <summary>
/// Passes the layout name to the base scenery class, which supplies Find, Show and Hide for paths
/// inside that layout.
/// </summary>
public LibraryScript(string layoutName):base(layoutName){}
	/// <summary>
	/// Index of the next entry to show in the current event's talk array; EventNextLine reads it
	/// and then increments it.
	/// </summary>
	private int eventLine;
	/// <summary>
	/// Index into EventSetting.eventSetting for the talk now running, set from the clicked boss
	/// row.
	/// </summary>
	private int eventNumber;
	/// <summary>
	/// True from a boss event click until TalkEnd, so a second click cannot start another talk over
	/// the running one.
	/// </summary>
	private bool eventMode;
	/// <summary>
	/// Static, so the last page chosen is kept when the scenery is entered again, and
	/// OnChangeScenery rebuilds that page.
	/// </summary>
	public static string viewingPage="map";
	/// <summary>
	/// Countdown in seconds until Loop next refreshes the ranking or log page.
	/// </summary>
	private static float rankingUpdateWait=3f;
	/// <summary>
	/// Stays false while the title animation plays, so clicks on the gray overlay cannot advance
	/// the talk before its first line is shown.
	/// </summary>
	private bool eventClickEnable;
	/// <summary>
	/// Registers click handlers once. Each tab button sets viewingPage and rebuilds the page; each
	/// page banner opens a link; the event overlay advances the talk.
	/// </summary>
	public  void Initialize(){
		BottomButtons.Initialize(com.dornetro.unityLibraries.LS.Control.subLayouts["BottomButtons"].transform.Find("BottomButton").gameObject);
		// The five tab handlers differ only in the page key, which must match a case in SetImages
		// or the click does nothing.
		com.dornetro.unityLibraries.LS.ClickEvent.SetOnClickEvent(this.Find("LeftColumn/Map"), new Action(delegate () {
			viewingPage="map";
			SetImages();
		}), UIButtonMessage.Trigger.OnClick);
		com.dornetro.unityLibraries.LS.ClickEvent.SetOnClickEvent(this.Find("LeftColumn/Boss"), new Action(delegate () {
			viewingPage="boss";
			SetImages();
		}), UIButtonMessage.Trigger.OnClick);
		com.dornetro.unityLibraries.LS.ClickEvent.SetOnClickEvent(this.Find("LeftColumn/Monster"), new Action(delegate () {
			viewingPage="monster";
			SetImages();
		}), UIButtonMessage.Trigger.OnClick);
		com.dornetro.unityLibraries.LS.ClickEvent.SetOnClickEvent(this.Find("LeftColumn/Ranking"), new Action(delegate () {
			viewingPage="ranking";
			SetImages();
		}), UIButtonMessage.Trigger.OnClick);
		com.dornetro.unityLibraries.LS.ClickEvent.SetOnClickEvent(this.Find("LeftColumn/Log"), new Action(delegate () {
			viewingPage="log";
			SetImages();
		}), UIButtonMessage.Trigger.OnClick);
		// 広告リンク
		com.dornetro.unityLibraries.LS.ClickEvent.SetOnClickEvent(this.Find("Boss/Banner/Texture"), new Action(delegate () {
			Application.OpenURL("http://ads.example/");
		}), UIButtonMessage.Trigger.OnClick);
		com.dornetro.unityLibraries.LS.ClickEvent.SetOnClickEvent(this.Find("Log/Banner/Texture"), new Action(delegate () {
			Application.OpenURL("http://ads.example/");
		}), UIButtonMessage.Trigger.OnClick);
		com.dornetro.unityLibraries.LS.ClickEvent.SetOnClickEvent(this.Find("Monster/Banner/Texture"), new Action(delegate () {
			Application.OpenURL("http://ads.example/");
		}), UIButtonMessage.Trigger.OnClick);
		com.dornetro.unityLibraries.LS.ClickEvent.SetOnClickEvent(this.Find("Ranking/Banner/Texture"), new Action(delegate () {
			Application.OpenURL("http://ads.example/");
		}), UIButtonMessage.Trigger.OnClick);
		// The gray overlay covers the event panel, so any click on it steps the talk forward.
		com.dornetro.unityLibraries.LS.ClickEvent.SetOnClickEvent(this.Find("Event/Title/alpha_gray"), new Action(delegate () {
			if(!this.eventClickEnable) return;
			this.EventNextLine();
		}), UIButtonMessage.Trigger.OnClick);
	}



	/// <summary>
	/// Entry point each time this scenery becomes active: it shows the shared header and bottom
	/// bars, refreshes the counters, and redraws the saved page.
	/// </summary>
	public  void OnChangeScenery(){
		net.talvira.cs.game.IndependentModules.Sequencer.ResetAll();
		//アド再開
		if(UserData.GetOffAdFlag() == false){
			com.dornetro.unityLibraries.LS.AdManager script = com.dornetro.unityLibraries.LS.AdManager.GetInstance();
			script.ShowSelect(new string[]{"DornetroAd"});
		}
		com.dornetro.unityLibraries.LS.Control.subLayouts["BottomButtons"].SetActive(true);
		com.dornetro.unityLibraries.LS.Control.subLayouts["HeaderCounter"].SetActive(true);
		EnemyController.enemyDeathEnable=false;
		Counter.SetTotalPointImage(com.dornetro.unityLibraries.LS.Control.subLayouts["HeaderCounter"].transform.Find("HeaderCounter").gameObject,true);
		Counter.SetPPSImage(com.dornetro.unityLibraries.LS.Control.subLayouts["HeaderCounter"].transform.Find("HeaderCounter").gameObject);
		// Clears the talk guard so a talk left open when the screen was last exited cannot block
		// new boss events.
		this.eventMode=false;
		Sound.StoryBGM();
		Hide( "Event" );
		// Rebuilds whichever page viewingPage still holds from the previous visit.
		SetImages();
	}


	/// <summary>
	/// Per-frame update. It advances the sequencer clock, refreshes the header total, runs
	/// BattleMemberController, and refreshes live pages on a timer.
	/// </summary>
	public  void Loop(){
		net.talvira.cs.game.IndependentModules.Sequencer.Update(Time.time);
		Counter.SetTotalPointImage(com.dornetro.unityLibraries.LS.Control.subLayouts["HeaderCounter"].transform.Find("HeaderCounter").gameObject,false);
		BattleMemberController.Loop();
		// The countdown runs in seconds. At 60 frames per second it drops below zero after about
		// 180 frames, and then it is reset to exactly 3 with any overshoot dropped. Only the
		// ranking and log pages are refreshed; the map, boss and monster pages change only when a
		// tab is clicked.
		rankingUpdateWait-=Time.deltaTime;
		if(rankingUpdateWait<0){
			rankingUpdateWait=3;
			switch(viewingPage){
			case "ranking":
				SetRankingImages();
				break;
			case "log":
				SetLogImages();
				break;
			}
		}
	}


	/// <summary>
	/// Builds the page named by viewingPage. An unknown key leaves the screen unchanged.
	/// </summary>
	private void SetImages(){
		switch(viewingPage){
		case "map":
			SetMapImages();	
			break;
		case "boss":
			SetBossImages();	
			break;
		case "monster":
			SetMonsterImages();	
			break;
		// Tab and panel toggles for ranking and log live here, not in their builders, because Loop
		// calls those builders only to refresh data. SetRankingImages also returns early when no
		// girl has damage, and the page must still switch.
		case "ranking":
			SetRankingImages();
			Show("LeftColumn/Map","LeftColumn/Boss","LeftColumn/Log","LeftColumn/Monster","LeftColumn/Ranking_n");	
			Hide("LeftColumn/Map_n","LeftColumn/Boss_n","LeftColumn/Log_n","LeftColumn/Monster_n","LeftColumn/Ranking");	
			Show("Ranking");	
			Hide("Map","Log","Boss","Monster");	
			break;
		case "log":
			SetLogImages();
			Show("LeftColumn/Map","LeftColumn/Boss","LeftColumn/Log_n","LeftColumn/Monster","LeftColumn/Ranking");	
			Hide("LeftColumn/Map_n","LeftColumn/Boss_n","LeftColumn/Log","LeftColumn/Monster_n","LeftColumn/Ranking_n");		
			Show("Log");	
			Hide("Map","Ranking","Boss","Monster");	
			break;
		}
	}
	
	/// <summary>
	/// Sets the current-stage marker sprite from the playing stage id and shows one clear mark per
	/// cleared stage.
	/// </summary>
	private void SetMapImages(){
		Find("Map/Now").GetComponent<UISprite>().spriteName = "Map_Now"+UserData.GetPlayingStageId();
		int clearImageId=UserData.GetClearStageId();
		// Marks 1 to 29 are on when their number is at most the cleared stage id. For example, a
		// clear id of 5 shows marks 1 to 5, and 0 shows none.
		for(int i=1;i<=29;i++){
			Find("Map/Map_Clear"+i).SetActive(i<=clearImageId);
		}
		Show("LeftColumn/Map_n","LeftColumn/Boss","LeftColumn/Log","LeftColumn/Monster","LeftColumn/Ranking");	
		Hide("LeftColumn/Map","LeftColumn/Boss_n","LeftColumn/Log_n","LeftColumn/Monster_n","LeftColumn/Ranking_n");	
		Show("Map");	
		Hide("Boss","Log","Monster","Ranking");	
	}
	
	/// <summary>
	/// Builds 31 boss rows, where the row number always equals the stage number i. Locked rows show
	/// a question-mark image, "？？？" as the name and no reason text, and their event button is
	/// hidden.
	/// </summary>
	private void SetBossImages(){
		int clearImageId=UserData.GetClearStageId();
		// Index 0 is an empty placeholder so that reason[i] lines up with stage i from 1 to 31.
		string[] reason={
			"",
			"勇者「ああああ」",//1
			"走れ♪迷走パン屋さん",
			"トランプとしての本音",
			"専門技術がないから企画やります",
			"サウスポー",//5
			"楽器ができないからヴォーカルやるよ",
			"スマホの買い替えができない",
			"ビーフORチキン",
			"ラーメンで一時間は悩める",
			"借金に迷いがない",
			"劇団で食っていく",
			"選択肢をめぐる心理",
			"最高のカップラーメンをもとめて",
			"自分探しのパックツアー",
			"サプリメントで健康になる",
			"見た目から入りたい",
			"国民全員でババ抜き",
			"ハイパーメディアクリエーター",
			"ただのストーカー",
			"もういいや！寝ちゃおう",
			"それでも人間を信じる",
			"家賃も突っ込む！",
			"ドラちゃん",
			"偏差値に奇跡を",
			"ヒップホップで食っていく",
			"アイ・アムセクシー",
			"ただ、モテたい",
			"ニート道に迷いなし",
			"大地が泣いている",
			"女子アナなのにCDデビュー",
			"バナナはおやつなの？",
		};
		int cell=0;
		Hide("Boss/ItemListBase");
		// The template is kept inactive so it never shows itself. Clones copy that state, which is
		// why each row is activated later.
		GameObject ItemListBase=Find("Boss/ItemListBase");
		float lastPosY=0f;
		for(int i=1;i<=31;i++){
			cell++;
			GameObject newBossList;
			// Looks for an existing row in the Library layout; a null result from Transform.Find
			// means the row still has to be cloned.
			if(com.dornetro.unityLibraries.LS.Control.layouts["Library"].transform.Find("Boss/ItemList/List_"+(cell))==null){
				newBossList=UnityEngine.Object.Instantiate(ItemListBase) as GameObject;
				newBossList.transform.parent=this.Find("Boss/ItemList").transform;
				newBossList.name="List_"+(cell);
				// Setting transform.parent keeps the world transform, so the local scale is reset
				// to 1 to undo any scale change caused by the new parent.
				newBossList.transform.localScale=new Vector3(1f,1f,1f);
			}
			else{
				newBossList=this.Find("Boss/ItemList/List_"+(cell));
			}
			Transform t=newBossList.transform;
			if(i<=30){
				// Stages 1 to 30 are revealed once cleared, or all of them are revealed after the
				// game has been cleared at least once.
				if(i>clearImageId && UserData.GetGameClearCount()==0){
					t.Find("bossImage").gameObject.SetActive(false);
					t.Find("Boss_ListHatena").gameObject.SetActive(true);
					t.Find("Name").GetComponent<UILabel>().text="？？？";
					t.Find("Reason").GetComponent<UILabel>().text="";
					t.Find("Boss_ListEvent").gameObject.SetActive(false);
				}
				else{
					t.Find("bossImage").GetComponent<UISprite>().spriteName="d_"+i;
					t.Find("bossImage").gameObject.SetActive(true);
					t.Find("Boss_ListHatena").gameObject.SetActive(false);
					t.Find("Name").GetComponent<UILabel>().text="ステージ"+i;
					t.Find("Reason").GetComponent<UILabel>().text=reason[i];
					t.Find("Boss_ListEvent").gameObject.SetActive(true);
				}
			}
			else{
				// Stage 31 is revealed only after the game has been cleared twice or more.
				if(UserData.GetGameClearCount()<2){
					t.Find("bossImage").gameObject.SetActive(false);
					t.Find("Boss_ListHatena").gameObject.SetActive(true);
					t.Find("Name").GetComponent<UILabel>().text="？？？";
					t.Find("Reason").GetComponent<UILabel>().text="";
					t.Find("Boss_ListEvent").gameObject.SetActive(false);
				}
				else{
					t.Find("bossImage").GetComponent<UISprite>().spriteName="d_"+i;
					t.Find("bossImage").gameObject.SetActive(true);
					t.Find("Boss_ListHatena").gameObject.SetActive(false);
					t.Find("Name").GetComponent<UILabel>().text="ステージ"+i;
					t.Find("Reason").GetComponent<UILabel>().text=reason[i];
					t.Find("Boss_ListEvent").gameObject.SetActive(true);
				}
			}
			// The for-loop variable is shared across iterations, so the closure needs this
			// per-iteration copy; without it every handler would see the value left after the loop
			// ends.
			int iTmp=i;
			com.dornetro.unityLibraries.LS.ClickEvent.SetOnPressEvent(t.Find("Boss_ListEvent"), new Action(delegate() {
				OnClickBossEvent(iTmp);
			}));
			newBossList.SetActive(true);
			// Rows are 230 apart starting at y 80. Row 1 is at 80, row 2 at -150 and row 31 at
			// -6820, so the banner ends up at -7020.
			newBossList.transform.localPosition=new Vector3(0f,80-(cell-1)*230,0f);
			lastPosY=80-(cell-1)*230;
			
		}
		this.Find("Boss/Banner").transform.localPosition=new Vector3(0,lastPosY-200,0);
		Show("LeftColumn/Map","LeftColumn/Boss_n","LeftColumn/Log","LeftColumn/Monster","LeftColumn/Ranking");	
		Hide("LeftColumn/Map_n","LeftColumn/Boss","LeftColumn/Log_n","LeftColumn/Monster_n","LeftColumn/Ranking_n");	
		Show("Boss");
		Hide("Map","Log","Monster","Ranking");	
	}
	
	
	/// <summary>
	/// Fills a 300-cell grid of 30 stages with 10 monsters each. Cells are named
	/// List_&lt;stage&gt;_&lt;monster&gt;, and each shows the enemy texture or a hidden
	/// placeholder.
	/// </summary>
	private void SetMonsterImages(){
		int cell=0;
		Hide("Monster/ItemListBase");
		GameObject ItemListBase=this.Find("Monster/ItemListBase");
		float lastPosY=0f;
		for(int i=1;i<=30;i++){
			for(int n=1;n<=10;n++){
				GameObject newMonster;
				if(com.dornetro.unityLibraries.LS.Control.layouts["Library"].transform.Find("Monster/ItemList/List_"+(i)+"_"+(n))==null){
					newMonster=UnityEngine.Object.Instantiate(ItemListBase) as GameObject;
					newMonster.transform.parent=this.Find("Monster/ItemList").transform;
					newMonster.name="List_"+(i)+"_"+(n);
					newMonster.transform.localScale=new Vector3(1f,1f,1f);
				}
				else{
					newMonster=this.Find("Monster/ItemList/List_"+(i)+"_"+(n));
				}
				// Monster n of stage i uses entry n-1 of that stage's enemyImageFile array.
				string tmpImageFile=StageSetting.stageSetting[i].enemyImageFile[n-1];
                Transform t=newMonster.transform;
				// Every monster of a fully cleared stage shows. In the stage being played, a
				// monster shows once it is among the first GetClearEnemyCount() enemies spawned.
				if(UserData.GetClearStageId()>=i){
					t.Find("Monster_Hateri").gameObject.SetActive(false);
					t.Find("Image").GetComponent<UITexture>().mainTexture=Resources.Load("Scenes/Top/Images/Enemy/"+tmpImageFile) as Texture2D;
					t.Find("Image").gameObject.SetActive(true);
				}
				else if(UserData.GetPlayingStageId()==i && Array.FindIndex(StageSetting.GetPlayingStageData().enemy,0,UserData.GetClearEnemyCount(),e=>e.imageFileName==tmpImageFile)>=0){
					t.Find("Monster_Hateri").gameObject.SetActive(false);
					t.Find("Image").GetComponent<UITexture>().mainTexture=Resources.Load("Scenes/Top/Images/Enemy/"+tmpImageFile) as Texture2D;
					t.Find("Image").gameObject.SetActive(true);
				}
				else{
					t.Find("Monster_Hateri").gameObject.SetActive(true);
					t.Find("Image").gameObject.SetActive(false);
				}
				newMonster.SetActive(true);
				// The grid has five columns at x -290, -140, 10, 160 and 310, and rows 150 apart
				// because of integer division by 5. Cell 7 goes to (10, -20), and the last cell,
				// 299, goes to y -8720, so each stage takes two rows.
				newMonster.transform.localPosition=new Vector3((-290+(cell%5)*150),130-(cell/5)*150,0f);
				lastPosY=130-(cell/5)*150;
				cell++;
			}
		}
		this.Find("Monster/Banner").transform.localPosition=new Vector3(0,lastPosY-160,0);
		Show("LeftColumn/Map","LeftColumn/Boss","LeftColumn/Log","LeftColumn/Monster_n","LeftColumn/Ranking");	
		Hide("LeftColumn/Map_n","LeftColumn/Boss_n","LeftColumn/Log_n","LeftColumn/Monster","LeftColumn/Ranking_n");	
		Show("Monster");	
		Hide("Map","Log","Boss","Ranking");	
		
	}
	
	/// <summary>
	/// Ranks girls by total damage, highest first, and draws one row per girl whose total is not
	/// zero.
	/// </summary>
	private void SetRankingImages(){
		Dictionary<int, BigInteger> rankingList=new Dictionary<int, BigInteger>();
		for(int i=0;i<=GirlSetting.GirlId.maxId;i++){
			BigInteger tmpPoint=UserData.GetGirlTotalDamage(i);
			if(tmpPoint==0) continue;
			rankingList[i]=tmpPoint;
		}
		// With no data the existing rows are left as they are and the banner is not moved.
		if(rankingList.Count==0){
			return;
		}
		Dictionary<int, BigInteger> rankingListSorted=new Dictionary<int, BigInteger>();
		// Selection by repeated scans. Each pass takes the largest value not yet placed, and on a
		// tie the strict comparison keeps the entry found first. For example, {0:50, 3:200, 7:120}
		// is added in the order 3, 7, 0. Every kept value is above zero, so each pass finds an
		// entry.
		for(int i=1;i<=rankingList.Count;i++){
			int rankingId=0;
			BigInteger biggest=new BigInteger("0");
			
			foreach(KeyValuePair<int,BigInteger> ranking in rankingList){
				if(biggest < ranking.Value){
					if(rankingListSorted.ContainsKey(ranking.Key)) continue;
					rankingId=ranking.Key;
					biggest=ranking.Value;
				}
			}
			rankingListSorted[rankingId]=biggest;
		}
		int cell=0;
		Hide("Ranking/ItemListBase");
		GameObject ItemListBase=this.Find("Ranking/ItemListBase");
		float lastPosY=0f;
		// Rows are numbered in the order the sorted dictionary enumerates, and that number is
		// written as the rank label.
		foreach( KeyValuePair<int,BigInteger> ranking in rankingListSorted){
			cell++;
			GameObject newRanking;
			if(com.dornetro.unityLibraries.LS.Control.layouts["Library"].transform.Find("Ranking/ItemList/List_"+cell)==null){
				newRanking=UnityEngine.Object.Instantiate(ItemListBase) as GameObject;
				newRanking.transform.parent=this.Find("Ranking/ItemList").transform;
				newRanking.name="List_"+(cell);
				newRanking.transform.localScale=new Vector3(1f,1f,1f);
			}
			else{
				newRanking=this.Find("Ranking/ItemList/List_"+(cell));
			}
			GirlSetting.RealGirlData realData=GirlSetting.GetRealGirlData(ranking.Key);
            Transform t=newRanking.transform;
			t.Find("Rank").GetComponent<UILabel>().text=""+cell;
			t.Find("Name").GetComponent<UILabel>().text=realData.name;
			t.Find("CharacterImage").GetComponent<UISprite>().spriteName=realData.fileName+"_a";
			t.Find("Gold").GetComponent<UILabel>().text="[4c2401]累計獲得G："+Counter.BigIntNumberFormat(ranking.Value,1);
			// Girls with an id above 20 show no item attack line.
			if(realData.id>20){
				t.Find("Attack").GetComponent<UILabel>().text="";
			}
			else{
				t.Find("Attack").GetComponent<UILabel>().text="アイテム攻撃力：+"+realData.itemAttackEffective+"%";
			}
			newRanking.SetActive(true);
			// Rows are 150 apart from y 120, and the banner sits 160 below the last row.
			newRanking.transform.localPosition=new Vector3(0f,120-(cell-1)*150,0f);
			lastPosY=120-(cell-1)*150;
		}
		this.Find("Ranking/Banner").transform.localPosition=new Vector3(0,lastPosY-160,0);
		
	}
	
	/// <summary>
	/// Shows the overall gold total and 31 daily rows from today back 30 days, each with a bar
	/// scaled to the largest day.
	/// </summary>
	private void SetLogImages(){
		BigInteger gold=UserData.GetGlobalLog();
		Find("Log/Count").GetComponent<UILabel>().text="[4c2401]累計G："+Counter.BigIntNumberFormat(gold,1);
		Hide("Log/ItemListBase");
		GameObject ItemListBase=this.Find("Log/ItemListBase");
		BigInteger maxPoint=new BigInteger("0");
		// Counts are kept so that bars can be scaled once the maximum over all 31 days is known,
		// which needs this second pass.
		BigInteger[] lastData=new BigInteger[31];
		float lastPosY=0f;
		for(int i=0;i<=30;i++){
			GameObject newLog;
			if(com.dornetro.unityLibraries.LS.Control.layouts["Library"].transform.Find("Log/ItemList/List_"+i)==null){
				newLog=UnityEngine.Object.Instantiate(ItemListBase) as GameObject;
				newLog.transform.parent=this.Find("Log/ItemList").transform;
				newLog.name="List_"+(i);
				newLog.transform.localScale=new Vector3(1f,1f,1f);
			}
			else{
				newLog=this.Find("Log/ItemList/List_"+(i));
			}
			// Row 0 is labeled as today; every other row shows its date as M/d.
			DateTime now=DateTime.Now;
			Transform t=newLog.transform;
			if(i==0)t.Find("Date").GetComponent<UILabel>().text="本日";
			else t.Find("Date").GetComponent<UILabel>().text=now.AddDays(0-i).ToString("M/d");
			// Daily totals are stored under a yyyyMMdd key for each day.
			BigInteger count=UserData.GetDailyLog(now.AddDays(0-i).ToString("yyyyMMdd"));
			t.Find("Count").GetComponent<UILabel>().text=Counter.BigIntNumberFormat(count,1);
			lastData[i]=count;
			if(maxPoint<count){
				maxPoint=count;
			}
			newLog.SetActive(true);
			newLog.transform.localPosition=new Vector3(0f,84-(i)*58,0f);
			lastPosY=84-(i)*58;
		}
		for(int i=0;i<=30;i++){
			// Integer percent of the largest day, so bars move in whole-percent steps. For
			// example, a maximum of 400 and a count of 150 give 15000/400 = 37, which is a scale
			// of 0.37. When every day is zero the guard avoids dividing by zero and all bars are
			// 0.
			BigInteger percent=(maxPoint==0)?new BigInteger("0"):lastData[i]*100/maxPoint;
			float f=float.Parse(percent.ToString());
			f=f/100;
			Find("Log/ItemList/List_"+i+"/Meter").transform.localScale=new Vector3(f,1,1);
		}
		this.Find("Log/Banner").transform.localPosition=new Vector3(0,lastPosY-104,0);
	}
	
	
	
	
	
	
	
	
	
    /// <summary>
    /// Opens the story talk for a boss number from 1 to 31. It fills and fades in the title,
    /// positions the boss image, and when the last tween completes it switches to the talk window
    /// and shows the first line.
    /// </summary>
    public  void OnClickBossEvent(int bossNumber){
		// Ignores clicks while a talk is already running.
		if(eventMode) return;
		eventMode=true;
		eventClickEnable=false;
		this.eventNumber=bossNumber;
		com.dornetro.unityLibraries.LS.AdManager adScript=com.dornetro.unityLibraries.LS.AdManager.GetInstance();
		adScript.HideAll();
		EventSetting.EventSettingBase e=EventSetting.eventSetting[bossNumber];
		this.Find("Event/Title/Event_Title/title1").GetComponent<UILabel>().text=e.title1;
		this.Find("Event/Title/Event_Title/title2").GetComponent<UILabel>().text=e.title2;
		// Both alphas start at 0 so that the tweens below fade them in from transparent.
		this.Find("Event/Title/Event_Title").GetComponent<UISprite>().alpha=0;
		this.Find("Event/Title/alpha_gray").GetComponent<UISprite>().alpha=0;
		this.Show("Event");
		this.Show("Event/Title");
		this.Show("Event/Title/Event_Title");
		this.Hide("Event/Talk");
        StageSetting.StageSettingBase s=StageSetting.stageSetting[bossNumber];
		this.Find("Event/Talk/enemy").GetComponent<UITexture>().mainTexture=Resources.Load("Scenes/Top/Images/Enemy/"+s.bossImageFile) as Texture2D;
		// Vertical offset of the enemy image for each boss, indexed by boss number. Entry 0 is
		// unused, and the array has 32 entries so that index 31 is valid.
		float[] chatDrawY={
			0f,     //0
			42f,    //1
			170f,   //2
			159f,   //3
			64f,    //4
			-14f,   //5
			-14f,   //6
			-14f,   //7
			-14f,   //8
			75f,    //9
			97f,    //10
			80f,    //11
			152f,   //12
			113f,   //13
			102f,   //14
			241f,   //15
			163f,   //16
			185f,   //17
			140f,   //18
			140f,   //19
			-189f,  //20
			-33f,   //21
			56f,    //22
			95f,    //23
			-139f,  //24
			214f,   //25
			91f,    //26
			-37f,   //27
			163f,   //28
			-88f,   //29
			-16f,   //30
			-66f    //31
		};
		this.Find("Event/Talk/enemy").transform.localPosition=new Vector3(345f,chatDrawY[bossNumber],0f);
		// Each task gets a start time, a duration in seconds, a from and a to value, a callback
		// that receives the current value r, and a completion callback. Tasks with an empty value
		// callback change nothing on screen.
		AnimUtils.AddTweenTask("TitleAnimation",net.talvira.cs.game.IndependentModules.Easing.Linear,Time.time,0.3f,0,1,delegate(float r){
			this.Find("Event/Title/alpha_gray").GetComponent<UISprite>().alpha=r;
		},delegate(){
		},"default");
		AnimUtils.AddTweenTask("TitleAnimation",net.talvira.cs.game.IndependentModules.Easing.Linear,Time.time,0.5f,0,1,delegate(float r){
		},delegate(){
		},"default");
		AnimUtils.AddTweenTask("TitleAnimation",net.talvira.cs.game.IndependentModules.Easing.Linear,Time.time,1,0,1,delegate(float r){
			this.Find("Event/Title/Event_Title").GetComponent<UISprite>().alpha=r;
		},delegate(){
		},"default");
		AnimUtils.AddTweenTask("TitleAnimation",net.talvira.cs.game.IndependentModules.Easing.Linear,Time.time,2,0,1,delegate(float r){
		},delegate(){
		},"default");
		AnimUtils.AddTweenTask("TitleAnimation",net.talvira.cs.game.IndependentModules.Easing.Linear,Time.time,1,1,0,delegate(float r){
			this.Find("Event/Title/Event_Title").GetComponent<UISprite>().alpha=r;
		},delegate(){
		},"default");
		// The completion of this task hides every talk piece, so that EventNextLine can show only
		// the ones the first line needs.
		AnimUtils.AddTweenTask("TitleAnimation",net.talvira.cs.game.IndependentModules.Easing.Linear,Time.time,0.5f,0,1,delegate(float r){
		},delegate(){
			this.Hide("Event/Talk/CharlotteBase");
			this.Hide("Event/Talk/SakuraBase");
			this.Hide("Event/Talk/enemy");
			this.Hide("Event/Talk/textEnemy");
			this.Hide("Event/Talk/textGirl");
			this.Hide("Event/Talk/Komado");
			this.Hide("Event/Talk/Komado/CharlotteBase");
			this.Hide("Event/Talk/Komado/SakuraBase");
			this.Show("Event/Talk/Event_Window");
			this.Show("Event/Talk");
			// The line index must be reset before EventNextLine reads it, and clicks are allowed
			// only after the first line is on screen.
			this.eventLine=0;
			this.EventNextLine();
			this.eventClickEnable=true;
		},"default");
	}
	/// <summary>
	/// Shows the next talk line, or ends the talk once the line index passes the end of the talk
	/// array.
	/// </summary>
	public   void EventNextLine(){
		com.dornetro.unityLibraries.LS.AdManager adScript=com.dornetro.unityLibraries.LS.AdManager.GetInstance();
		adScript.HideAll();
		EventSetting.EventSettingBase e=EventSetting.eventSetting[eventNumber];
		// When the index is at or past the length of the talk array, TalkEnd runs instead of
		// showing a line.
		if(e.talk.Length<=eventLine){
			TalkEnd();
			return;
		}
		// Each line holds comma-separated fields: speaker, expression, voice file, size and text.
		// At least five fields are required, and text after a fifth comma is dropped because only
		// field 4 is shown. For example, "sakura,X,,small,..." sets the face sprite to
		// Event_Sakura_X, plays no voice and uses size 40.
		string[] talk=e.talk[eventLine].Split(new char[] { ',' });
		// The girl who speaks is drawn at full colour and the other girl is dimmed to half grey;
		// the small window shows the speaker's face. An enemy line hides both girls and uses the
		// enemy text label. Any other speaker keyword keeps the previous layout.
		switch(talk[0].Replace(" ","")){
		case "sakura":
			Find("Event/Talk/SakuraBase/SakuraFace").GetComponent<UISprite>().spriteName="Event_Sakura_"+talk[1].Replace(" ","");
			Find("Event/Talk/SakuraBase").GetComponent<UISprite>().color=new Color(1,1,1);
			Find("Event/Talk/SakuraBase/SakuraFace").GetComponent<UISprite>().color=new Color(1,1,1);
			Find("Event/Talk/SakuraBase/SakuraLip").GetComponent<UISprite>().color=new Color(1,1,1);
			Find("Event/Talk/CharlotteBase").GetComponent<UISprite>().color=new Color(0.5f,0.5f,0.5f);
			Find("Event/Talk/CharlotteBase/CharlotteFace").GetComponent<UISprite>().color=new Color(0.5f,0.5f,0.5f);
			Find("Event/Talk/CharlotteBase/CharlotteLip").GetComponent<UISprite>().color=new Color(0.5f,0.5f,0.5f);
			Show("Event/Talk/SakuraBase");
			Show("Event/Talk/CharlotteBase");
			Hide("Event/Talk/enemy");
			Find("Event/Talk/Komado/SakuraBase/SakuraFace").GetComponent<UISprite>().spriteName="Event_Sakura_"+talk[1].Replace(" ","");
			Hide("Event/Talk/Komado/CharlotteBase");
			Show("Event/Talk/Komado/SakuraBase");
			Show("Event/Talk/Komado");
			
			Hide("Event/Talk/textEnemy");
			Show("Event/Talk/textGirl");
			break;
		case "charlotte":
			Find("Event/Talk/CharlotteBase/CharlotteFace").GetComponent<UISprite>().spriteName="Event_Charlotte_"+talk[1].Replace(" ","");
			Find("Event/Talk/CharlotteBase/CharlotteLip").GetComponent<UISprite>().spriteName="Event_Charlotte_"+talk[1].Replace(" ","")+"Lip";
			Find("Event/Talk/SakuraBase").GetComponent<UISprite>().color=new Color(0.5f,0.5f,0.5f);
			Find("Event/Talk/SakuraBase/SakuraFace").GetComponent<UISprite>().color=new Color(0.5f,0.5f,0.5f);
			Find("Event/Talk/SakuraBase/SakuraLip").GetComponent<UISprite>().color=new Color(0.5f,0.5f,0.5f);
			Find("Event/Talk/CharlotteBase").GetComponent<UISprite>().color=new Color(1,1,1);
			Find("Event/Talk/CharlotteBase/CharlotteFace").GetComponent<UISprite>().color=new Color(1,1,1);
			Find("Event/Talk/CharlotteBase/CharlotteLip").GetComponent<UISprite>().color=new Color(1,1,1);
			Show("Event/Talk/SakuraBase");
			Show("Event/Talk/CharlotteBase");
			Hide("Event/Talk/enemy");
			Find("Event/Talk/Komado/CharlotteBase/CharlotteFace").GetComponent<UISprite>().spriteName="Event_Charlotte_"+talk[1].Replace(" ","");
			Find("Event/Talk/Komado/CharlotteBase/CharlotteLip").GetComponent<UISprite>().spriteName="Event_Charlotte_"+talk[1].Replace(" ","")+"Lip";
			Show("Event/Talk/Komado/CharlotteBase");
			Hide("Event/Talk/Komado/SakuraBase");
			Show("Event/Talk/Komado");
			
			Hide("Event/Talk/textEnemy");
			Show("Event/Talk/textGirl");
			break;
		case "enemy":
			Hide("Event/Talk/SakuraBase");
			Hide("Event/Talk/CharlotteBase");
			Show("Event/Talk/enemy");
			Hide("Event/Talk/Komado");
			
			Show("Event/Talk/textEnemy");
			Hide("Event/Talk/textGirl");
			break;
		}
		// Sets the font size to 90, 60, 50 or 40; an unknown keyword keeps the previous size.
		switch(talk[3].Replace(" ","")){
		case "big2":
			Find("Event/Talk/textEnemy").GetComponent<UILabel>().fontSize=90;
			Find("Event/Talk/textGirl").GetComponent<UILabel>().fontSize=90;
			break;
		case "big":
			Find("Event/Talk/textEnemy").GetComponent<UILabel>().fontSize=60;
			Find("Event/Talk/textGirl").GetComponent<UILabel>().fontSize=60;
			break;
		case "normal":
			Find("Event/Talk/textEnemy").GetComponent<UILabel>().fontSize=50;
			Find("Event/Talk/textGirl").GetComponent<UILabel>().fontSize=50;
			break;
		case "small":
			Find("Event/Talk/textEnemy").GetComponent<UILabel>().fontSize=40;
			Find("Event/Talk/textGirl").GetComponent<UILabel>().fontSize=40;
			break;
		}
		// An empty voice field, once spaces are removed, plays no sound.
		if(talk[2].Replace(" ","")!=""){
			com.dornetro.unityLibraries.LS.Sound.PlaySE("Common/Sound/StoryVoice/"+talk[2].Replace(" ",""),1,1);
		}
		// The text is written to both labels, and only the label shown above is visible.
		Find("Event/Talk/textEnemy").GetComponent<UILabel>().text=talk[4];
		Find("Event/Talk/textGirl").GetComponent<UILabel>().text=talk[4];
		eventLine++;
	}
	/// <summary>
	/// Clears the talk guard so that another boss event can start, closes the event panel, and
	/// shows an ad set again unless ads are turned off.
	/// </summary>
	public  void TalkEnd(){
		this.eventMode=false;
		this.Hide("Event");
		if(UserData.GetOffAdFlag() == false){
			com.dornetro.unityLibraries.LS.AdManager script = com.dornetro.unityLibraries.LS.AdManager.GetInstance();
			script.ShowSelect(new string[]{"IMobileIconAd_top"});
		}
		
	}
}
}
