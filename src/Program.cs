using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 시작: 씬 표를 등록하고 플레이어를 돌린다. 첫 씬을 만든 뒤 표준 입력의 명령을 한 줄씩 실행한다
/// (frames N, click PATH, send PATH METHOD [ARG], press X Y, move X Y, release, key escape, tree [PATH], quit).
/// 첫 인자는 첫 씬의 이름 (기본 LogoScene, 예전 시작 씬은 StartScene).
/// </summary>
public static class Program
{
	public const string LogoScene = "LogoScene";
	public const string StartScene = "StartScene";
	public const string MainScene = "MagneticPuzzle";
	public const string LobbyScene = "LobbyScene";

	public static int Main(string[] args)
	{
		RegisterScenes();
		Player.LoadScene(args.Length > 0 ? args[0] : LogoScene);

		string line;
		while ((line = Console.ReadLine()) != null)
		{
			try
			{
				if (!Player.Command(line))
					break;
			}
			catch (Exception e)
			{
				// 명령의 인자가 틀렸을 때: 알리고 다음 줄로
				Console.WriteLine("bad command: " + line + " (" + e.Message + ")");
			}
		}
		return 0;
	}

	/// <summary>
	/// 씬 표: 씬 이름 -> 그 씬이 가진 루트 스크립트와 인스펙터 값
	/// </summary>
	public static void RegisterScenes()
	{
		Player.RegisterScene(LogoScene, BuildLogoScene);
		Player.RegisterScene(StartScene, BuildStartScene);
		Player.RegisterScene(MainScene, BuildMainScene);
		// 코드가 부르는 예전 이름 (예전 시작 씬, 로그아웃·불러오기 뒤 등): 같은 씬을 만든다
		Player.RegisterScene(LobbyScene, BuildMainScene);
	}

	// UI Root: NGUI 의 루트와 카메라
	static GameObject BuildUIRoot()
	{
		GameObject uiRoot = Player.Create("UI Root");
		uiRoot.AddComponent<UIRoot>();
		GameObject cameraObject = Player.Create("UI Root/Camera");
		cameraObject.tag = "MainCamera";
		cameraObject.AddComponent<Camera>().orthographicSize = 1f;
		cameraObject.AddComponent<UICamera>();
		uiRoot.AddComponent<GUIRootInitializer>();
		BuildSharedPanels();
		return uiRoot;
	}

	// 모든 씬의 UI Root 에 있는 공용 창: 시스템 메시지, 예/아니오, 서버 연결 (닫혀 있다가 스크립트가 연다)
	static void BuildSharedPanels()
	{
		GameObject systemPanel = Player.Create("UI Root/SystemPanel");
		GUISystemPanel system = systemPanel.AddComponent<GUISystemPanel>();
		systemPanel.AddComponent<UIPanel>();
		systemPanel.AddComponent<Animator>();
		systemPanel.AddComponent<GUICloseWindowAnim>();
		AddCloseButton("UI Root/SystemPanel/OKButton", system, "OnClose");
		systemPanel.SetActive(false);

		GameObject yesOrNoPanel = Player.Create("UI Root/YesOrNoPanel");
		GUIYesOrNoPanel yesOrNo = yesOrNoPanel.AddComponent<GUIYesOrNoPanel>();
		yesOrNoPanel.AddComponent<UIPanel>();
		AddCloseButton("UI Root/YesOrNoPanel/NoButton", yesOrNo, "NoBtnClicked");
		AddButton("UI Root/YesOrNoPanel/YesButton", yesOrNo, "YesBtnClicked");
		yesOrNo.m_noBtnLabel = Player.Add<UILabel>("UI Root/YesOrNoPanel/NoButton/Label");
		yesOrNo.m_yesBtnLabel = Player.Add<UILabel>("UI Root/YesOrNoPanel/YesButton/Label");
		yesOrNoPanel.SetActive(false);

		GameObject loadingPanel = Player.Create("UI Root/ServerLoadingPanel");
		GUIServerLoadingPanel loading = loadingPanel.AddComponent<GUIServerLoadingPanel>();
		loadingPanel.AddComponent<UIPanel>();
		loadingPanel.AddComponent<Animator>();
		loadingPanel.AddComponent<GUICloseWindowAnim>();
		loading.m_connectingObject = Player.Create("UI Root/ServerLoadingPanel/Connecting");
		loading.m_failObject = Player.Create("UI Root/ServerLoadingPanel/Fail");
		loading.m_sessionExpiredObject = Player.Create("UI Root/ServerLoadingPanel/SessionExpired");
		AddButton("UI Root/ServerLoadingPanel/Fail/OKButton", loading, "OKBtnClicked");
		AddButton("UI Root/ServerLoadingPanel/SessionExpired/OKButton", loading, "OKBtnClicked");
		loadingPanel.SetActive(false);
	}

	// NGUI 버튼: 누르면 target 의 method 를 부른다 (인스펙터의 On Click 목록)
	static UIButton AddButton(string path, MonoBehaviour target, string method)
	{
		UIButton button = Player.Add<UIButton>(path);
		button.onClick.Add(new EventDelegate(target, method));
		return button;
	}

	// 창을 닫는 버튼: 창 (버튼의 부모) 이 열려 있는 동안 뒤로 가기 키도 같은 메서드를 부른다
	static UIButton AddCloseButton(string path, MonoBehaviour target, string method)
	{
		UIButton button = AddButton(path, target, method);
		AddBackKey(button.transform.parent.gameObject, target, method);
		return button;
	}

	// 창이 열려 있는 동안 뒤로 가기 키가 target 의 method 를 부른다 (GUIBackbuttonCtrl)
	static void AddBackKey(GameObject window, MonoBehaviour target, string method)
	{
		GUIBackbuttonCtrl back = window.AddComponent<GUIBackbuttonCtrl>();
		back.m_targetObject = target.gameObject;
		back.m_targetFunction = method;
	}

	// 시작 씬: 로고, 약관, 크로스 프로모션 뒤 MagneticPuzzle 을 부른다
	static void BuildLogoScene()
	{
		BuildUIRoot();
		GUILogoScene logo = Player.Add<GUILogoScene>("UI Root/LogoScene");
		logo.m_versionLabel = Player.Add<UILabel>("UI Root/LogoScene/Version");
		BuildTermsOfService();
	}

	// 약관 창: 한국어로 처음 시작할 때 Open 이 켠다. 두 동의 토글이 모두 켜지면 닫히고 기억된다
	static GUITermsOfService BuildTermsOfService()
	{
		GUITermsOfService terms = Player.Add<GUITermsOfService>("UI Root/TermsOfService");
		terms.m_agreement1 = Player.Add<UIToggle>("UI Root/TermsOfService/Agreement1").gameObject;
		terms.m_agreement2 = Player.Add<UIToggle>("UI Root/TermsOfService/Agreement2").gameObject;
		terms.m_pushAlarmToggle = Player.Add<UIToggle>("UI Root/TermsOfService/PushAlarm");
		AddButton("UI Root/TermsOfService/PushAlarm", terms, "OnClickPushAlarm");
		// 뒤로 가기 키는 약관이 스스로 받는다 (Update): 종료를 묻는 창을 열고 닫는다
		terms.m_gameQuitPanel = Player.Add<GUICloseWindowAnim>("UI Root/TermsOfService/GameQuitPanel").gameObject;
		AddButton("UI Root/TermsOfService/GameQuitPanel/YesButton", terms, "OnYes");
		AddButton("UI Root/TermsOfService/GameQuitPanel/NoButton", terms, "OnNo");
		terms.m_gameQuitPanel.SetActive(false);
		// 푸시 알림 토글의 안내 (동의, 거부): 닫기 버튼
		terms.m_pushAlarmAgreement = Player.Create("UI Root/TermsOfService/PushAlarmAgreement");
		AddButton("UI Root/TermsOfService/PushAlarmAgreement/CloseButton", terms, "OnClose");
		terms.m_pushAlarmAgreement.SetActive(false);
		terms.m_pushAlarmDisagreement = Player.Create("UI Root/TermsOfService/PushAlarmDisagreement");
		AddButton("UI Root/TermsOfService/PushAlarmDisagreement/CloseButton", terms, "OnClose");
		terms.m_pushAlarmDisagreement.SetActive(false);
		terms.gameObject.SetActive(false);
		return terms;
	}

	// 예전 시작 씬: 애니메이터의 로고 뒤 약관 ('Scene_Title' 이 끝날 때의 이벤트 OpenTermsOfService), 시작 버튼 StartGame 이
	// Google Play 에 연결하고 서버에서 불러온 뒤 LobbyScene 을 부른다. Google 로그인 버튼
	static void BuildStartScene()
	{
		BuildUIRoot();
		GUIStartScene start = Player.Add<GUIStartScene>("UI Root/StartScene");
		start.gameObject.AddComponent<Animator>().AddEvent("Scene_Title", 1f, "OpenTermsOfService");
		start.m_startGameButton = AddButton("UI Root/StartScene/m_startGameButton", start, "StartGame").gameObject;
		start.m_googleLogInButton = AddButton("UI Root/StartScene/m_googleLogInButton", start, "GoogleLogInOut").gameObject;
		start.m_versionLabel = Player.Add<UILabel>("UI Root/StartScene/Version");
		start.m_termsOfService = BuildTermsOfService().gameObject;
	}

	// 로비와 게임이 함께 있는 씬
	static void BuildMainScene()
	{
		BuildUIRoot();
		BuildLobby();
		BuildGame();
		BuildReadyBoosters();
		BuildInGameBoosters();
	}

	// 게임 중의 부스터: 준비 부스터 안내 (아이콘 다섯; 'booster_start' 애니메이션이 차례로 AddIndex 를 불러 부스터마다
	// 순서를 준다), 게임 부스터 버튼 둘과 그 구입 창, 조준 중의 안내와 취소 버튼
	static void BuildInGameBoosters()
	{
		MagneticPuzzle.GameGUIManager gui = Player.Find("UI Root/Game").GetComponent<MagneticPuzzle.GameGUIManager>();

		GUIReadyBoosterInfo ready = Player.Add<GUIReadyBoosterInfo>("UI Root/Game/ReadyBoosters");
		Animator animator = ready.gameObject.AddComponent<Animator>();
		ready.m_readyBoosterObjects = Objects("UI Root/Game/ReadyBoosters/Booster", 5);
		ready.m_readyBoosterTextures = new UISprite[5];
		for (int i = 0; i < 5; ++i)
		{
			ready.m_readyBoosterTextures[i] = ready.m_readyBoosterObjects[i].AddComponent<UISprite>();
			animator.AddEvent("booster_start", 0.15f * (i + 1), "AddIndex");
		}
		gui.m_guiReadyBoosterInfo = ready;

		GameObject boosters = Player.Create("UI Root/Game/Boosters");
		for (int i = 0; i < 2; ++i)
		{
			MagneticPuzzle.GUIUseBoosterButton button = Player.Add<MagneticPuzzle.GUIUseBoosterButton>("UI Root/Game/Boosters/Booster" + i);
			AddButton("UI Root/Game/Boosters/Booster" + i, button, "UseBooster");
		}
		MagneticPuzzle.GUIBoosterCtrl boosterCtrl = boosters.AddComponent<MagneticPuzzle.GUIBoosterCtrl>();
		boosterCtrl.m_guiBuyBoosterCtrl = AddBuyBoosterWindow("UI Root/Game/Boosters/BuyBooster");
		gui.m_guiBoosterCtrl = boosterCtrl;

		GUIBoosterInfo boosterInfo = Player.Add<GUIBoosterInfo>("UI Root/Game/BoosterInfo");
		boosterInfo.m_cancelButtons = new GameObject[2];
		boosterInfo.m_boosterIcons = new UITexture[2];
		for (int i = 0; i < 2; ++i)
		{
			boosterInfo.m_cancelButtons[i] = AddButton("UI Root/Game/BoosterInfo/CancelButton" + i, boosterInfo, "CancelBooster").gameObject;
			boosterInfo.m_boosterIcons[i] = Player.Add<UITexture>("UI Root/Game/BoosterInfo/Icon" + i);
		}
		boosterInfo.gameObject.SetActive(false);

		// 카드의 패시브 스킬 안내: 애니메이션 (Play(0)) 중간에 DoPassiveSkill
		GUICharacterPassiveSkillInfo passiveSkillInfo = Player.Add<GUICharacterPassiveSkillInfo>("UI Root/Game/PassiveSkillInfo");
		passiveSkillInfo.gameObject.AddComponent<Animator>().AddEvent("0", 0.5f, "DoPassiveSkill");
		gui.m_guiCharacterPassiveSkillInfo = passiveSkillInfo;

		// 폭풍 부스터가 맞힌 블록의 효과: 블록 그림을 옮겨 받는 스프라이트 (BlockController.DoInGameBoosterEffect)
		GameObject booster3Effect = Resources.Load<GameObject>(MagneticPuzzle.ResourceManager.resourcePath + "Booster_3_Effect");
		if (booster3Effect.transform.Find("Sprite") == null)
		{
			GameObject sprite = new GameObject("Sprite");
			sprite.transform.parent = booster3Effect.transform;
			booster3Effect.AddComponent<XCSpriteProxy>().mainSprite = sprite.AddComponent<SpriteRenderer>();
		}
	}

	// 스테이지 정보 (게임 쪽 "UI Root/Game/StageInfo") 의 준비 부스터 칸 다섯과 부스터 구입 창
	static void BuildReadyBoosters()
	{
		GUIStageInfoCtrl stageInfo = Player.Find("UI Root/Game/StageInfo").GetComponent<GUIStageInfoCtrl>();
		stageInfo.gameObject.AddComponent<GUIGameStageInfo>().m_normalGUIStageInfoCtrl = stageInfo;
		stageInfo.m_guiStageReadyItemCtrl = new GUIStageReadyItemCtrl[5];
		for (int i = 0; i < 5; ++i)
			stageInfo.m_guiStageReadyItemCtrl[i] = Player.Add<GUIStageReadyItemCtrl>("UI Root/Game/StageInfo/Boosters/Booster" + i);
		stageInfo.m_grid = Player.Add<UIGrid>("UI Root/Game/StageInfo/Boosters");

		stageInfo.m_buyBoosterCtrl = AddBuyBoosterWindow("UI Root/Game/StageInfo/BuyBooster");
	}

	// 부스터 구입 창 (닫혀 있다가 스크립트가 연다): 사기, 닫기 버튼
	static GUIBuyBoosterCtrl AddBuyBoosterWindow(string path)
	{
		GUIBuyBoosterCtrl buyBooster = Player.Add<GUIBuyBoosterCtrl>(path);
		buyBooster.gameObject.AddComponent<Animator>();
		buyBooster.gameObject.AddComponent<GUICloseWindowAnim>();
		AddButton(path + "/BuyButton", buyBooster, "BoosterBuy");
		AddCloseButton(path + "/CloseButton", buyBooster, "OnClosePanel");
		buyBooster.gameObject.SetActive(false);
		return buyBooster;
	}

	// 로비: LobbyGUIManager 와 그 창들 (닫혀 있다가 스크립트가 연다), 윗줄, 테마마다 스테이지 지도 프리팹
	static void BuildLobby()
	{
		LobbyGUIManager lobby = Player.Add<LobbyGUIManager>("UI Root/Lobby");
		foreach (GameThemeData theme in DataManager.instance.GameTheme.GetAllDatas().Values)
		{
			StagePortalInfo portal = new StagePortalInfo();
			portal.stagePortalPrefab = StageMapPrefab(theme);
			portal.themeNames = new string[] { theme.InternalName };
			lobby.m_stagePortalInfos.Add(portal);
		}
		lobby.m_loadingAnimator = Player.Add<Animator>("UI Root/Lobby/Loading");
		lobby.m_loadingAnimator.AddTransition("LoadingComplete", "field_loading_end");

		// 이벤트 스테이지: 지도를 이벤트 테마로 옮기는 버튼과 되돌아오는 버튼 (지도의 테마에 따라 하나만 보인다)
		lobby.m_enterEventStageButton = AddButton("UI Root/Lobby/EventStageButton", lobby, "OnEventStageOpen").gameObject;
		lobby.m_exitEventStageButton = AddButton("UI Root/Lobby/EventExitButton", lobby, "OnEventPanelExit").gameObject;

		GUIUserInfoPanel userInfo = Player.Add<GUIUserInfoPanel>("UI Root/Lobby/TopBar");
		AddButton("UI Root/Lobby/TopBar/HeartButton", userInfo, "OpenHeartPanel");
		AddButton("UI Root/Lobby/TopBar/GoldButton", userInfo, "OpenGoldBuyPanel");
		AddButton("UI Root/Lobby/TopBar/CashButton", userInfo, "OpenCashBuyPanel");
		// 받은 보상이 윗줄의 제 칸으로 날아가는 아이콘: 트윈이 끝나면 TweenFinished 가 그 칸의 수를 풀어 준다
		GameObject rewardMove = Player.Prefab("RewardMoveItem");
		GUIRewardMoveItem rewardMoveItem = rewardMove.AddComponent<GUIRewardMoveItem>();
		rewardMoveItem.m_tweenPosition = rewardMove.AddComponent<TweenPosition>();
		rewardMoveItem.m_tweenPosition.onFinished.Add(new EventDelegate(rewardMoveItem, "TweenFinished"));
		rewardMoveItem.m_sprite = PrefabChild(rewardMove, "Sprite").AddComponent<UISprite>();
		rewardMoveItem.m_label = PrefabChild(rewardMove, "Label").AddComponent<UILabel>();
		lobby.m_rewardMoveItemPrefab = rewardMove;

		GUIHeartPanel heart = LobbyPanel<GUIHeartPanel>("HeartPanel");
		AddButton("UI Root/HeartPanel/RequestButton", heart, "RequestHeartBtnClicked");
		AddCloseButton("UI Root/HeartPanel/CloseButton", heart, "ClosePanel");

		GUIGoldShopPanel goldShop = LobbyPanel<GUIGoldShopPanel>("GoldShopPanel");
		goldShop.m_listItemPrefab = ItemPrefab<GUIGoldShopListItem>("GoldShopItem", "BuyBtnClicked");
		AddCloseButton("UI Root/GoldShopPanel/CloseButton", goldShop, "ClosePanel");

		GUIDailyRewardPanel daily = LobbyPanel<GUIDailyRewardPanel>("Lobby/DailyRewardPanel");
		daily.m_guiDailyRewardListItem = new GUIDailyRewardListItem[7];
		for (int i = 0; i < 7; ++i)
			daily.m_guiDailyRewardListItem[i] = Player.Add<GUIDailyRewardListItem>("UI Root/Lobby/DailyRewardPanel/Day" + (i + 1));
		AddCloseButton("UI Root/Lobby/DailyRewardPanel/CloseButton", daily, "ClosePanel");

		GUIStarBoxPanel starBox = LobbyPanel<GUIStarBoxPanel>("Lobby/StarBoxPanel");
		starBox.m_gaugeTextures = new Texture2D[] { new Texture2D(1, 1), new Texture2D(1, 1), new Texture2D(1, 1), new Texture2D(1, 1), new Texture2D(1, 1) };
		starBox.m_rewardBtn = AddButton("UI Root/Lobby/StarBoxPanel/ReceiveButton", starBox, "ReceiveBtnClicked");
		AddCloseButton("UI Root/Lobby/StarBoxPanel/CloseButton", starBox, "ClosePanel");

		GUIPortPanel port = LobbyPanel<GUIPortPanel>("Lobby/PortPanel");
		AddButton("UI Root/Lobby/PortPanel/GoldButton", port, "GoldBtnClicked");
		AddButton("UI Root/Lobby/PortPanel/CashButton", port, "CashBtnClicked");
		AddCloseButton("UI Root/Lobby/PortPanel/CloseButton", port, "ClosePanel");

		GUINPCBoosterPanel npcBooster = LobbyPanel<GUINPCBoosterPanel>("Lobby/NPCBoosterPanel");
		npcBooster.m_receiveBtn = AddButton("UI Root/Lobby/NPCBoosterPanel/ReceiveButton", npcBooster, "ReceiveBtnClicked");
		AddCloseButton("UI Root/Lobby/NPCBoosterPanel/CloseButton", npcBooster, "ClosePanel");

		GUITreasureOpenPanel treasureOpen = LobbyPanel<GUITreasureOpenPanel>("Lobby/TreasureOpenPanel");
		AddButton("UI Root/Lobby/TreasureOpenPanel/SkipButton", treasureOpen, "SkipBtnClicked");
		GUITreasureBoxPanel treasureBox = LobbyPanel<GUITreasureBoxPanel>("Lobby/TreasureBoxPanel");
		treasureBox.m_freeOpenBtn = AddButton("UI Root/Lobby/TreasureBoxPanel/FreeOpenButton", treasureBox, "FreeOpenBtnClicked");
		treasureBox.m_adOpenBtn = AddButton("UI Root/Lobby/TreasureBoxPanel/AdOpenButton", treasureBox, "AdOpenBtnClicked");
		AddCloseButton("UI Root/Lobby/TreasureBoxPanel/CloseButton", treasureBox, "ClosePanel");
		int boxIndex = 0;
		foreach (TreasureBoxData box in DataManager.instance.TreasureBox.GetTreasureBoxList())
		{
			// 파는 상자마다 하나: m_index 는 상자 목록에서의 순서
			if (box.PriceType == TreasureBoxData.PriceType_e.TPT_GOLD || box.PriceType == TreasureBoxData.PriceType_e.TPT_CASH)
			{
				GUITreasureBoxItem item = Player.Add<GUITreasureBoxItem>("UI Root/Lobby/TreasureBoxPanel/" + box.InternalName);
				item.m_index = boxIndex;
				AddButton("UI Root/Lobby/TreasureBoxPanel/" + box.InternalName, item, "OnBtnDown");
			}
			++boxIndex;
		}
		GUITreasureBoxCtrl treasureButton = Player.Add<GUITreasureBoxCtrl>("UI Root/Lobby/TreasureBoxButton");
		treasureButton.m_backgroundTween = Player.Add<TweenScale>("UI Root/Lobby/TreasureBoxButton/Background");
		treasureButton.gameObject.AddComponent<UIButton>().onClick.Add(new EventDelegate(treasureButton, "BtnClicked"));

		GUIMileageConvertPanel mileage = LobbyPanel<GUIMileageConvertPanel>("Lobby/MileageConvertPanel");
		mileage.m_convertBtn = AddButton("UI Root/Lobby/MileageConvertPanel/ConvertButton", mileage, "ConvertMileageBtnClicked");
		AddButton("UI Root/Lobby/MileageConvertPanel/PlusButton", mileage, "PlusBtnClicked");
		AddButton("UI Root/Lobby/MileageConvertPanel/MinusButton", mileage, "MinusBtnClicked");
		AddCloseButton("UI Root/Lobby/MileageConvertPanel/CloseButton", mileage, "ClosePanel");
		GUICharacterLevelUpPanel levelUp = LobbyPanel<GUICharacterLevelUpPanel>("Lobby/CharacterLevelUpPanel");
		levelUp.m_levelupBtn = AddButton("UI Root/Lobby/CharacterLevelUpPanel/LevelUpButton", levelUp, "LevelUpBtnClicked");
		AddButton("UI Root/Lobby/CharacterLevelUpPanel/EffectButton", levelUp, "EffectBtnClicked");
		AddCloseButton("UI Root/Lobby/CharacterLevelUpPanel/CloseButton", levelUp, "ClosePanel");
		GUICharacterPanel character = LobbyPanel<GUICharacterPanel>("Lobby/CharacterPanel");
		character.m_listItemPrefab = ItemPrefab<GUICharacterListItem>("CharacterItem", "BtnClicked");
		character.m_equipBtn = AddButton("UI Root/Lobby/CharacterPanel/EquipButton", character, "EquipBtnClicked");
		character.m_unequipBtn = AddButton("UI Root/Lobby/CharacterPanel/UnequipButton", character, "UnequipBtnClicked");
		character.m_levelupBtn = AddButton("UI Root/Lobby/CharacterPanel/LevelUpButton", character, "LevelupBtnClicked");
		character.m_mileageConvertBtn = AddButton("UI Root/Lobby/CharacterPanel/ConvertMileageButton", character, "ConvertMileageBtnClicked");
		AddButton("UI Root/Lobby/CharacterPanel/MileageButton", character, "MileageBtnClicked");
		AddCloseButton("UI Root/Lobby/CharacterPanel/CloseButton", character, "ClosePanel");
		GUICharacterBtnCtrl characterButton = Player.Add<GUICharacterBtnCtrl>("UI Root/Lobby/CharacterButton");
		characterButton.gameObject.AddComponent<UIButton>().onClick.Add(new EventDelegate(characterButton, "BtnClicked"));

		GUICashShopPanel cashShop = LobbyPanel<GUICashShopPanel>("CashShopPanel");
		cashShop.m_listItemPrefab = ItemPrefab<GUICashShopListItem>("CashShopItem", "BuyBtnClicked");
		AddCloseButton("UI Root/CashShopPanel/CloseButton", cashShop, "ClosePanel");
		AddButton("UI Root/CashShopPanel/PackageButton", cashShop, "OnPackageShop");
		cashShop.m_shopRuleRoot = Player.Create("UI Root/CashShopPanel/ShopRule");
		cashShop.m_shopRuleDescRoot = ShopTerms("CashShopPanel", cashShop);
		GUISendHeart sendHeart = LobbyPanel<GUISendHeart>("SendHeartPanel");
		AddCloseButton("UI Root/SendHeartPanel/CloseButton", sendHeart, "ClosePanel");
		// 로그인 중 / 성공 / 실패 안내: OK 버튼, 뒤로 가기 키는 연결 중이 아닐 때만 닫는다 (BackButtonClosePanel)
		GUISocialConnectPanel socialConnect = LobbyPanel<GUISocialConnectPanel>("Lobby/SocialConnectPanel");
		AddButton("UI Root/Lobby/SocialConnectPanel/OKButton", socialConnect, "OKBtnClicked");
		AddBackKey(socialConnect.gameObject, socialConnect, "BackButtonClosePanel");
		GUIPackageNewsCtrl packageNews = LobbyPanel<GUIPackageNewsCtrl>("Lobby/PackageNewsPanel");
		packageNews.m_buyPackageItems = PackageItems(packageNews.gameObject);
		AddButton("UI Root/Lobby/PackageNewsPanel/BuyButton", packageNews, "OnClick");
		AddCloseButton("UI Root/Lobby/PackageNewsPanel/CloseButton", packageNews, "ClosePanel");
		LobbyPanel<GUICrossPromotion>("Lobby/CrossPromotionPanel");
		LobbyPanel<GUIPanelFriendRanking>("Lobby/FriendRankingPanel");
		// 꾸러미 창: 로비와 캐시 상점의 PackageButton 이 연다. 꾸러미마다 한 줄 (보상 칸 넷), 누르면 산다
		GUIBuyPackagePanel package = LobbyPanel<GUIBuyPackagePanel>("BuyPackagePanel");
		package.m_listItemPrefab = ItemPrefab<GUIBuyPackageListItem>("PackageItem", "OnBuy");
		package.m_listItemPrefab.GetComponent<GUIBuyPackageListItem>().m_buyPackageItems = PackageItems(package.m_listItemPrefab);
		AddButton("UI Root/BuyPackagePanel/CashButton", package, "OnCashShop");
		AddCloseButton("UI Root/BuyPackagePanel/CloseButton", package, "ClosePanel");
		package.m_shopRuleRoot = Player.Create("UI Root/BuyPackagePanel/ShopRule");
		package.m_shopRuleDescRoot = ShopTerms("BuyPackagePanel", package);
		AddButton("UI Root/Lobby/PackageButton", lobby, "OnPackagePanel");

		GUICouponPanel coupon = LobbyPanel<GUICouponPanel>("Lobby/CouponPanel");
		coupon.m_couponNumberLabel = Player.Add<UILabel>("UI Root/Lobby/CouponPanel/CouponNumber");
		AddButton("UI Root/Lobby/CouponPanel/ApplyButton", coupon, "OnApply");
		AddCloseButton("UI Root/Lobby/CouponPanel/CloseButton", coupon, "OnClose");
		GUISupportPanel support = LobbyPanel<GUISupportPanel>("Lobby/SupportPanel");
		GUIMenuPanel menu = Player.Add<GUIMenuPanel>("UI Root/Lobby/MenuPanel");
		AddButton("UI Root/Lobby/MenuButton", menu, "SettingBtnClicked");
		AddCloseButton("UI Root/Lobby/MenuPanel/CloseButton", menu, "ClosePanel");
		AddButton("UI Root/Lobby/MenuPanel/CouponButton", menu, "OnCouponPanel");
		AddButton("UI Root/Lobby/MenuPanel/SupportButton", menu, "OnSupportPanel");
		AddButton("UI Root/Lobby/MenuPanel/GoogleButton", menu, "SocialGoogleBtnClicked");
		AddButton("UI Root/Lobby/SupportPanel/RequestButton", support, "RequestSupport");
		AddButton("UI Root/Lobby/SupportPanel/SupportPageButton", support, "ConnectToSupportPage");
		AddCloseButton("UI Root/Lobby/SupportPanel/CloseButton", support, "OnClose");
		// 메뉴는 열 때 옆에서 밀려 들어오고 닫을 때 되돌아 나간 뒤 꺼진다 (트윈은 꺼진 채로 기다린다)
		TweenPosition menuSlide = menu.gameObject.AddComponent<TweenPosition>();
		menuSlide.from = new Vector3(-720f, 0f, 0f);
		menuSlide.duration = 0.3f;
		menuSlide.enabled = false;
		// 설정 탭: 배경음과 효과음 버튼
		menu.m_settingObject = Player.Create("UI Root/Lobby/MenuPanel/Setting");
		Player.Add<UIToggle>("UI Root/Lobby/MenuPanel/Setting/BGMButton");
		AddButton("UI Root/Lobby/MenuPanel/Setting/BGMButton", Player.Add<GUISoundButton>("UI Root/Lobby/MenuPanel/Setting/BGMButton"), "OnButtonDown").GetComponent<GUISoundButton>().m_isBGM = true;
		Player.Add<UIToggle>("UI Root/Lobby/MenuPanel/Setting/VFXButton");
		AddButton("UI Root/Lobby/MenuPanel/Setting/VFXButton", Player.Add<GUISoundButton>("UI Root/Lobby/MenuPanel/Setting/VFXButton"), "OnButtonDown");
		// 끌기 토글: 켜면 (2) CellDistance 의 반, 끄면 (1) 전부를 끌어야 블록이 움직인다 (GameManager.MinBlockPickUp). 값은 토글의 value
		ToggleInitializer drag = Player.Add<ToggleInitializer>("UI Root/Lobby/MenuPanel/Setting/DragToggle");
		UIToggle dragToggle = drag.gameObject.AddComponent<UIToggle>();
		dragToggle.onChange.Add(new EventDelegate(() => drag.ChangeState(dragToggle.value)));
		// 언어 설정 창 (처음엔 닫혀 있다)
		AddButton("UI Root/Lobby/MenuPanel/Setting/LanguageButton", menu, "OpenLanguageSetting");
		menu.m_languageObject = Player.Create("UI Root/Lobby/MenuPanel/m_languageObject");
		AddCloseButton("UI Root/Lobby/MenuPanel/m_languageObject/CloseButton", menu, "CloseLanguageSetting");
		menu.m_languageObject.SetActive(false);
		// 푸시 알림 토글: 바꾸면 저장하고 안내한다
		menu.m_pushNotificationToggle = Player.Add<UIToggle>("UI Root/Lobby/MenuPanel/m_pushNotificationToggle");
		menu.m_pushNotificationToggle.onChange.Add(new EventDelegate(menu, "OnChangeNotificationToggle"));
		// Google Play 로그인, 업적, 순위표; 다른 게임과 퍼블리셔 페이지 (주소를 연다)
		menu.m_googlePlayLoginButton = AddButton("UI Root/Lobby/MenuPanel/m_googlePlayLoginButton", menu, "GooglePlayLoginBtnClicked").gameObject;
		menu.m_googlePlayAchievementButton = AddButton("UI Root/Lobby/MenuPanel/m_googlePlayAchievementButton", menu, "GooglePlayAchievementBtnClicked").gameObject;
		menu.m_googlePlayLeaderboardButton = AddButton("UI Root/Lobby/MenuPanel/m_googlePlayLeaderboardButton", menu, "GoogleLeaderboardBtnClicked").gameObject;
		AddButton("UI Root/Lobby/MenuPanel/MoreGamesButton", menu, "VelrovoMoreBtnClicked");
		AddButton("UI Root/Lobby/MenuPanel/PublisherPageButton", menu, "VelrovoFacebookBtnClicked");
		// 필드 탭: 테마마다 한 줄, 누르면 그 테마의 지도로 간다. 줄의 RewardButton 은 그 테마의 별 상자를 연다
		AddButton("UI Root/Lobby/NavigationButton", menu, "NavigationBtnClicked");
		GUIFieldNavigationCtrl navigation = Player.Add<GUIFieldNavigationCtrl>("UI Root/Lobby/MenuPanel/Navigation");
		navigation.m_fieldListItemPref = ItemPrefab<GUIFieldListItem>("FieldItem", "OnMoveToThemeBtn");
		GUIFieldListItem fieldItem = navigation.m_fieldListItemPref.GetComponent<GUIFieldListItem>();
		fieldItem.m_rewardButton = PrefabChild(fieldItem.gameObject, "RewardButton").AddComponent<UIButton>();
		fieldItem.m_rewardButton.onClick.Add(new EventDelegate(fieldItem, "OnGetRewardBtn"));
		menu.m_navigationObject = navigation.gameObject;
		// Google Play 저장 게임: 저장과 불러오기
		menu.m_saveUIButton = AddButton("UI Root/Lobby/MenuPanel/SaveButton", menu, "SaveButtonClicked");
		menu.m_loadUIButton = AddButton("UI Root/Lobby/MenuPanel/LoadButton", menu, "LoadButtonClicked");
		// 메뉴는 닫힌 채로 시작한다 (MenuButton, NavigationButton 이 연다)
		menu.gameObject.SetActive(false);

		BuildTutorials();

		// 뒤로 가기 키: 종료를 묻는 창
		BackButtonManager back = Player.Add<BackButtonManager>("BackButtonManager");
		back.m_gameQuitPanel = Player.Create("UI Root/GameQuitPanel");
		back.m_gameQuitPanel.AddComponent<GUICloseWindowAnim>();
		Player.Add<UILabel>("UI Root/GameQuitPanel/Label").text = "Quit the game?";
		AddButton("UI Root/GameQuitPanel/YesButton", back, "OnYes");
		AddButton("UI Root/GameQuitPanel/MoreGamesButton", back, "OnMoreGames");
		AddCloseButton("UI Root/GameQuitPanel/NoButton", back, "OnNo");
		back.m_gameQuitPanel.SetActive(false);
	}

	// 로비와 게임의 첫 튜토리얼 (인스펙터의 튜토리얼 시퀀스): Resources/MagneticPuzzle/Tutorial/TutorialSequences.json
	static void BuildTutorials()
	{
		Hashtable table = JsonManager.ReadJsonString(Resources.Load<TextAsset>("MagneticPuzzle/Tutorial/TutorialSequences").text);

		MagneticPuzzle.GUITutorial.GUITutorialManager lobbyTutorial = Player.Add<MagneticPuzzle.GUITutorial.GUITutorialManager>("UI Root/Lobby/Tutorial");
		lobbyTutorial.gameObject.AddComponent<Animator>();
		foreach (Hashtable sequenceTable in (ArrayList)table["lobby"])
		{
			MagneticPuzzle.GUITutorial.TutorialSequence sequence = new MagneticPuzzle.GUITutorial.TutorialSequence();
			sequence.startCondition = (MagneticPuzzle.TUTORIAL_SEQUENCE_START_CONDITION)Enum.Parse(typeof(MagneticPuzzle.TUTORIAL_SEQUENCE_START_CONDITION), (string)sequenceTable["startCondition"]);
			sequence.startConditionParam = (string)sequenceTable["startConditionParam"];
			sequence.isBlockStageInfo = (bool)sequenceTable["isBlockStageInfo"];
			foreach (Hashtable itemTable in (ArrayList)sequenceTable["items"])
			{
				MagneticPuzzle.GUITutorial.TutorialItem item = new MagneticPuzzle.GUITutorial.TutorialItem();
				item.tutorialGameObject = TutorialText("UI Root/Lobby/Tutorial/" + itemTable["object"], (string)itemTable["text"]);
				item.startCondition = (MagneticPuzzle.TUTORIAL_ITEM_START_CONDITION)Enum.Parse(typeof(MagneticPuzzle.TUTORIAL_ITEM_START_CONDITION), (string)itemTable["startCondition"]);
				item.completeCondition = (MagneticPuzzle.TUTORIAL_ITEM_COMPLETE_CONDITION)Enum.Parse(typeof(MagneticPuzzle.TUTORIAL_ITEM_COMPLETE_CONDITION), (string)itemTable["completeCondition"]);
				item.completeConditionParam = (string)itemTable["completeConditionParam"];
				sequence.tutorialItems.Add(item);
			}
			lobbyTutorial.m_tutorialSequences.Add(sequence);
		}

		MagneticPuzzle.GameTutorial.TutorialManager gameTutorial = Player.Add<MagneticPuzzle.GameTutorial.TutorialManager>("Tutorial");
		gameTutorial.gameObject.AddComponent<Animator>();
		foreach (Hashtable sequenceTable in (ArrayList)table["game"])
		{
			MagneticPuzzle.GameTutorial.TutorialSequence sequence = new MagneticPuzzle.GameTutorial.TutorialSequence();
			sequence.tutorialSequenceStartCondition = (MagneticPuzzle.TUTORIAL_SEQUENCE_START_CONDITION)Enum.Parse(typeof(MagneticPuzzle.TUTORIAL_SEQUENCE_START_CONDITION), (string)sequenceTable["startCondition"]);
			sequence.tutorialTargetStage = (string)sequenceTable["targetStage"];
			sequence.tutorialSequenceObject = TutorialText("UI Root/GameTutorial", (string)sequenceTable["text"]).AddComponent<Animator>();
			foreach (Hashtable itemTable in (ArrayList)sequenceTable["items"])
			{
				MagneticPuzzle.GameTutorial.TutorialItem item = new MagneticPuzzle.GameTutorial.TutorialItem();
				item.tutorialAnimationName = (string)itemTable["animation"];
				item.tutorialItemStartCondition = (MagneticPuzzle.TUTORIAL_ITEM_START_CONDITION)Enum.Parse(typeof(MagneticPuzzle.TUTORIAL_ITEM_START_CONDITION), (string)itemTable["startCondition"]);
				item.startConditionGamePhase = (MagneticPuzzle.GAME_PHASE)Enum.Parse(typeof(MagneticPuzzle.GAME_PHASE), (string)itemTable["startPhase"]);
				item.tutorialCompleteCondition = (MagneticPuzzle.TUTORIAL_ITEM_COMPLETE_CONDITION)Enum.Parse(typeof(MagneticPuzzle.TUTORIAL_ITEM_COMPLETE_CONDITION), (string)itemTable["completeCondition"]);
				item.completeConditionGamePhase = (MagneticPuzzle.GAME_PHASE)Enum.Parse(typeof(MagneticPuzzle.GAME_PHASE), (string)itemTable["completePhase"]);
				sequence.tutorialItems.Add(item);
			}
			gameTutorial.m_tutorialSequences.Add(sequence);
		}
	}

	// 튜토리얼이 보여 주는 말풍선: 꺼진 채로 시작한다
	static GameObject TutorialText(string path, string text)
	{
		GameObject bubble = Player.Create(path);
		Player.Add<UILabel>(path + "/Label").text = text;
		bubble.SetActive(false);
		return bubble;
	}

	// 로비의 창 하나 (UI Root 아래 path): 닫힌 채로 시작하고 GUICloseWindowAnim 으로 열고 닫는다
	static T LobbyPanel<T>(string path) where T : MonoBehaviour
	{
		T panel = Player.Add<T>("UI Root/" + path);
		panel.gameObject.AddComponent<UIPanel>();
		panel.gameObject.AddComponent<Animator>();
		panel.gameObject.AddComponent<GUICloseWindowAnim>();
		panel.gameObject.SetActive(false);
		return panel;
	}

	// 상점 약관 창 (상점 아래, 닫혀 있다가 연다): 한국어일 때 보이는 ShopRule 의 TermsButton 이 shop 의 OpenShopTerm 으로 연다
	static GameObject ShopTerms(string shopPath, MonoBehaviour shop)
	{
		AddButton("UI Root/" + shopPath + "/ShopRule/TermsButton", shop, "OpenShopTerm");
		GUIShopTermsCtrl terms = LobbyPanel<GUIShopTermsCtrl>(shopPath + "/ShopTerms");
		AddCloseButton("UI Root/" + shopPath + "/ShopTerms/CloseButton", terms, "OnClose");
		return terms.gameObject;
	}

	// 꾸러미의 보상 칸 넷 (parent 아래 Item0..3): 그림과 "X수"
	static GUIBuyPackageItem[] PackageItems(GameObject parent)
	{
		GUIBuyPackageItem[] items = new GUIBuyPackageItem[4];
		for (int i = 0; i < 4; ++i)
		{
			items[i] = PrefabChild(parent, "Item" + i).AddComponent<GUIBuyPackageItem>();
			items[i].m_itemSprite = PrefabChild(items[i].gameObject, "Sprite").AddComponent<UISprite>();
			items[i].m_itemLabel = PrefabChild(items[i].gameObject, "Label").AddComponent<UILabel>();
		}
		return items;
	}

	// 목록 항목 프리팹: T 와, 누르면 T 의 method 를 부르는 버튼
	static GameObject ItemPrefab<T>(string name, string method) where T : MonoBehaviour
	{
		GameObject prefab = Player.Prefab(name);
		T item = prefab.AddComponent<T>();
		prefab.AddComponent<UIButton>().onClick.Add(new EventDelegate(item, method));
		return prefab;
	}

	// 테마 하나의 스테이지 지도 프리팹 (StagePortalInfo.stagePortalPrefab): 테마의 스테이지 버튼 (ThemeData),
	// 별 상자 (StarBoxData), 앞뒤 테마로 가는 포트 (PortData), NPC 부스터 (BoosterData)
	static GameObject StageMapPrefab(GameThemeData theme)
	{
		GameObject map = Player.Prefab("StageMap_" + theme.InternalName);
		map.AddComponent<UIPanel>();
		map.AddComponent<UIScrollView>();
		map.AddComponent<GUIStageMapCtrl>();

		GameObject themeObject = PrefabChild(map, theme.InternalName);
		themeObject.AddComponent<GUIStageMapThemeCtrl>().m_themeInternalName = theme.InternalName;

		List<string> stages = new List<string>(theme.StageDatas);
		if (!string.IsNullOrEmpty(theme.BonusStage))
			stages.Add(theme.BonusStage);
		foreach (string stage in stages)
		{
			GameObject item = PrefabChild(themeObject, stage);
			GUIStageMapListItem listItem = item.AddComponent<GUIStageMapListItem>();
			listItem.m_stageDataName = stage;
			listItem.m_starScoreIcon = new List<GameObject>();
			for (int i = 1; i <= 3; ++i)
				listItem.m_starScoreIcon.Add(PrefabChild(item, "Star" + i));
			item.AddComponent<UIButton>().onClick.Add(new EventDelegate(listItem, "OnStartGame"));
		}

		StarBoxData starBox = DataManager.instance.StarBox.GetStarBoxDataInTheme(theme.InternalName);
		if (starBox != null)
		{
			GameObject box = PrefabChild(themeObject, starBox.InternalName);
			box.AddComponent<Animator>();
			GUIStageMapStarboxCtrl starBoxCtrl = box.AddComponent<GUIStageMapStarboxCtrl>();
			starBoxCtrl.m_starboxName = starBox.InternalName;
			starBoxCtrl.m_gaugeSprites = new Sprite[] { new Sprite(), new Sprite(), new Sprite(), new Sprite(), new Sprite() };
			box.AddComponent<UIButton>().onClick.Add(new EventDelegate(starBoxCtrl, "BtnClicked"));
		}

		foreach (PortData port in DataManager.instance.Port.GetPortList())
		{
			// 시작 스테이지가 이 테마에 있으면 다음 테마로 가는 포트, 그 포트가 여는 스테이지가 이 테마에 있으면 앞 테마로
			GameStageData startStage = DataManager.instance.GameStage.GetStageData(port.StartConditionStage);
			bool isNext = startStage != null && startStage.Theme == theme.InternalName;
			bool isPrev = startStage != null && startStage.NextStage != null && startStage.NextStage.Theme == theme.InternalName;
			if (!isNext && !isPrev)
				continue;

			GameObject portObject = PrefabChild(map, port.InternalName);
			GUIStageMapPortCtrl portCtrl = portObject.AddComponent<GUIStageMapPortCtrl>();
			portCtrl.m_portName = port.InternalName;
			portCtrl.m_isNext = isNext;
			portCtrl.m_animator = PrefabChild(portObject, "Animator").AddComponent<Animator>();
			portCtrl.m_animator.AddTransition("on_port_open", "Port_Open");
			portObject.AddComponent<UIButton>().onClick.Add(new EventDelegate(portCtrl, "BtnClicked"));
		}

		foreach (BoosterData booster in DataManager.instance.Booster.GetBoosterList())
		{
			if (booster.Type != BoosterData.TYPE.BT_NPC)
				continue;

			GameObject npc = PrefabChild(themeObject, booster.InternalName);
			GUIStageMapNpcBoosterCtrl npcCtrl = npc.AddComponent<GUIStageMapNpcBoosterCtrl>();
			npcCtrl.m_boosterName = booster.InternalName;
			npc.AddComponent<UIButton>().onClick.Add(new EventDelegate(npcCtrl, "BtnClicked"));
		}
		return map;
	}

	static GameObject PrefabChild(GameObject parent, string name)
	{
		GameObject child = new GameObject(name);
		child.transform.SetParent(parent.transform, false);
		return child;
	}

	// 게임 쪽: 보드의 매니저들 ("Game", 보드는 "Game/TileRoot"), 게임 GUI ("UI Root/Game", 로비에서는 꺼 둔다).
	// GUILoadingGame 이 "UI Root/Lobby" 와 "UI Root/Game" 을 바꾼다
	static void BuildGame()
	{
		MagneticPuzzle.GameManager gameManager = Player.Add<MagneticPuzzle.GameManager>("Game");
		Player.Create("Game/TileRoot").tag = "TileRoot";
		MagneticPuzzle.ResourceManager resourceManager = Player.Add<MagneticPuzzle.ResourceManager>("Game");
		string[] defaultBlocks = { "Red", "Yellow", "Green", "Blue", "Purple", "Orange", "White" };
		resourceManager.m_defaultBlockData = new MagneticPuzzle.BlockData[defaultBlocks.Length];
		for (int i = 0; i < defaultBlocks.Length; ++i)
			resourceManager.m_defaultBlockData[i] = Resources.Load<MagneticPuzzle.BlockData>("MagneticPuzzle/BlockData/" + defaultBlocks[i]);
		// 특수 블록: SPECIAL_BLOCK_TYPE 순서 (0 은 기본 블록), 색마다 하나
		string[] specialBlocks = { null, "Rainbow", "Bomb", "RowBomb", "ColumnBomb", "CrossBomb" };
		foreach (string special in specialBlocks)
		{
			MagneticPuzzle.SpecialBlockData data = new MagneticPuzzle.SpecialBlockData();
			for (int i = 0; i < defaultBlocks.Length; ++i)
				data.blockData.Add(special == null ? resourceManager.m_defaultBlockData[i] : Resources.Load<MagneticPuzzle.BlockData>("MagneticPuzzle/BlockData/" + special + (i + 1)));
			resourceManager.m_specialBlockData.Add(data);
		}
		// 블록 프리팹 (XCObjectPool 의 "block"): 블록 그림은 DefaultBlockAnimation2D 와 그 스프라이트
		GameObject blockPrefab = Resources.Load<GameObject>(MagneticPuzzle.ResourceManager.resourcePath + "block");
		if (blockPrefab.transform.Find("BlockAnimation") == null)
		{
			MagneticPuzzle.BlockController block = blockPrefab.GetComponent<MagneticPuzzle.BlockController>();
			if (block.m_blockAnimation != null)
				UnityEngine.Object.DestroyImmediate(block.m_blockAnimation.gameObject);
			GameObject blockAnimation = new GameObject("BlockAnimation");
			blockAnimation.transform.parent = blockPrefab.transform;
			GameObject blockSprite = new GameObject("Sprite");
			blockSprite.transform.parent = blockAnimation.transform;
			MagneticPuzzle.DefaultBlockAnimation2D animation = blockAnimation.AddComponent<MagneticPuzzle.DefaultBlockAnimation2D>();
			animation.m_spriteRenderer = blockSprite.AddComponent<SpriteRenderer>();
			animation.m_tempAnimator = blockAnimation.AddComponent<Animator>();
			block.m_blockAnimation = animation;
			// 특수 블록을 만드는 머지: 모이는 블록이 새 특수 블록으로 날아가는 시간 (GameManager 가 넘기는 0.5 초)
			block.m_makingSpecialBlockDuration = 0.5f;
		}
		// 시한폭탄 (GameOverBombFunction) 이 터지는 효과 "eff_StoneBall": 게임은 그것이 꺼지기를 기다려 끝난다.
		// 그림 없는 효과라 움직임 없는 BlockEffectController 로 다음 프레임에 풀로 돌아간다
		Resources.Load<GameObject>(MagneticPuzzle.ResourceManager.resourcePath + "eff_StoneBall").GetComponent<BlockEffectController>();
		// 장착한 카드의 프리팹 (Card_Game/<이름>): CharacterBase 의 에센스를 보여 주는 스킬 게이지를 가진다
		foreach (CharacterData character in DataManager.instance.Character.GetCharacterDataList())
		{
			GameObject card = Resources.Load<GameObject>(MagneticPuzzle.ResourceManager.resourcePath + "Card_Game/" + Google2u.ClientCharacterData.Instance.GetRow(character.InternalName)._CharacterPrefabName);
			if (card.transform.Find("SkillGauge") != null)
				continue;
			GUICardSkillGauge gauge = PrefabChild(card, "SkillGauge").AddComponent<GUICardSkillGauge>();
			gauge.m_gauge = PrefabChild(gauge.gameObject, "Gauge").AddComponent<UISprite>();
			gauge.m_maxEffect = PrefabChild(gauge.gameObject, "MaxEffect");
		}
		Player.Add<MagneticPuzzle.ObserverManager>("Game");
		Player.Add<SpriteManager>("Game");
		Player.Add<MagneticPuzzle.ClientDataManager>("Game");
		Player.Add<XCObjectPool>("Game");

		GUILoadingGame loadingGame = Player.Add<GUILoadingGame>("Game");
		if (Player.Find("UI Root/Lobby") == null)
			Player.Create("UI Root/Lobby");
		loadingGame.m_lobbyRoot = Player.Find("UI Root/Lobby");
		loadingGame.m_gameRoot = Player.Create("UI Root/Game");
		loadingGame.m_gameRoot.SetActive(false);

		MagneticPuzzle.GameGUIManager gui = loadingGame.m_gameRoot.AddComponent<MagneticPuzzle.GameGUIManager>();
		gui.m_guiCamera = Player.Find("UI Root/Camera").GetComponent<Camera>();
		// 보스 HP 바: 숨어 있다가 보스 스테이지의 목표가 날아가 닿으면 보인다 (GUIClearConditionCtrl.OnFinished)
		gui.m_guiBossHpBar = Player.Add<GUIBossHPBar>("UI Root/Game/BossHpBar");
		gui.m_guiBossHpBar.gameObject.SetActive(false);

		// 목표 항목 셋: 시작 패널의 목표가 날아가 자리를 잡는다
		for (int i = 0; i < 3; ++i)
		{
			GameObject item = Player.Create("UI Root/Game/Goals/Goal" + i);
			item.AddComponent<TweenScale>();
			gui.m_guiClearConditionItems.Add(item.AddComponent<MagneticPuzzle.GUIClearConditionItem>());
		}

		Player.Add<TweenScale>("UI Root/Game/ScoreEffect");
		gui.m_guiScoreEffectCtrl = Player.Add<GUIScoreEffectCtrl>("UI Root/Game/ScoreEffect");

		// 점수 게이지와 별 셋
		MagneticPuzzle.GUIScoreCtrl score = Player.Add<MagneticPuzzle.GUIScoreCtrl>("UI Root/Game/ScoreGauge");
		score.m_rankObject = Objects("UI Root/Game/ScoreGauge/Rank", 3);
		score.m_scoreLevelMarker = Objects("UI Root/Game/ScoreGauge/Star", 3);
		gui.m_guiScoreCtl = score;

		// 스테이지 정보: 이름, 설명, 목표, 시작 버튼
		GUIStageInfoCtrl stageInfo = Player.Add<GUIStageInfoCtrl>("UI Root/Game/StageInfo");
		stageInfo.m_blockSprite = new UI2DSprite[3];
		stageInfo.m_blockLabel = new UILabel[3];
		for (int i = 0; i < 3; ++i)
		{
			stageInfo.m_blockSprite[i] = Player.Add<UI2DSprite>("UI Root/Game/StageInfo/Goal" + i + "/Sprite");
			stageInfo.m_blockLabel[i] = Player.Add<UILabel>("UI Root/Game/StageInfo/Goal" + i + "/Count");
		}
		stageInfo.m_bossSprite = Player.Add<UI2DSprite>("UI Root/Game/StageInfo/Boss/Sprite");
		stageInfo.m_normalStageStartBtnObject = Player.Create("UI Root/Game/StageInfo/StartButton");
		stageInfo.m_normalStageStartBtnObject.AddComponent<UIButton>().onClick.Add(new EventDelegate(stageInfo, "GameStart"));
		// 보너스 스테이지의 시작 버튼: PlayableNum 번은 무료, 그 뒤에는 PlayGold (그 값의 라벨과 골드 그림)
		stageInfo.m_specialStageStartBtnObject = AddButton("UI Root/Game/StageInfo/SpecialStartButton", stageInfo, "GameStart").gameObject;
		stageInfo.m_specialStagePriceLabel = Player.Add<UILabel>("UI Root/Game/StageInfo/SpecialStartButton/Price");
		stageInfo.m_specialStagePriceSprite = Player.Add<UISprite>("UI Root/Game/StageInfo/SpecialStartButton/Gold");
		stageInfo.m_clearStars = Objects("UI Root/Game/StageInfo/Star", 3);
		stageInfo.gameObject.AddComponent<Animator>();
		stageInfo.gameObject.AddComponent<GUICloseWindowAnim>();
		AddCloseButton("UI Root/Game/StageInfo/CloseButton", stageInfo, "ClosePanel");
		gui.m_guiStageInfoCtrl = stageInfo;

		// 게임 시작 때의 목표 안내
		GameObject quest = Player.Create("UI Root/Game/Quest");
		quest.SetActive(false);
		gui.m_guiGameQuestCtrl = quest.AddComponent<MagneticPuzzle.GUIGameQuestCtrl>();
		for (int i = 0; i < 3; ++i)
			gui.m_guiGameQuestCtrl.m_clearConditionCtrls.Add(Player.Add<MagneticPuzzle.GUIClearConditionCtrl>("UI Root/Game/Quest/Goal" + i));

		// 일시 정지: 계속, 다시 하기, 나가기 (뒤의 둘은 묻는 창을 거친다)
		GameObject pause = Player.Create("UI Root/Game/Pause");
		pause.SetActive(false);
		MagneticPuzzle.GUIPauseCtrl pauseCtrl = pause.AddComponent<MagneticPuzzle.GUIPauseCtrl>();
		AddCloseButton("UI Root/Game/Pause/ResumeButton", pauseCtrl, "Unpause");
		AddButton("UI Root/Game/Pause/RetryButton", pauseCtrl, "Retry");
		AddButton("UI Root/Game/Pause/ExitButton", pauseCtrl, "ExitGame");
		pauseCtrl.m_guiGameQuitPopup = Player.Add<MagneticPuzzle.GUIGameQuitPopup>("UI Root/Game/QuitPopup");
		AddButton("UI Root/Game/QuitPopup/YesButton", pauseCtrl.m_guiGameQuitPopup, "OnYes");
		AddCloseButton("UI Root/Game/QuitPopup/NoButton", pauseCtrl.m_guiGameQuitPopup, "OnNo");
		pauseCtrl.m_guiGameQuitPopup.gameObject.SetActive(false);
		gameManager.m_pausePanel = pause;
		gameManager.m_pauseButton = AddButton("UI Root/Game/PauseButton", gameManager, "Pause").gameObject;

		GameObject gameClear = Player.Create("UI Root/Game/GameClear");
		gameClear.SetActive(false);
		MagneticPuzzle.GUIGameClearCtrl gameClearCtrl = gameClear.AddComponent<MagneticPuzzle.GUIGameClearCtrl>();
		// 이번 별과 그 뒤의 빈 별, 별 보상 셋 (Awake 가 자식에서 찾는다), 에센스 보상 (없으면 라벨째 숨는다)
		gameClearCtrl.m_clearStar = Objects("UI Root/Game/GameClear/Star", 3);
		gameClearCtrl.m_clearStarBack = Objects("UI Root/Game/GameClear/StarBack", 3);
		for (int i = 0; i < 3; ++i)
			Player.Add<MagneticPuzzle.GUIRewardItemCtrl>("UI Root/Game/GameClear/StarReward" + i);
		gameClearCtrl.m_totalCashObject = Player.Create("UI Root/Game/GameClear/Cash");
		gameClearCtrl.m_totalCashLabel = Player.Add<UILabel>("UI Root/Game/GameClear/Cash/Label");
		AddButton("UI Root/Game/GameClear/NextButton", gameClearCtrl, "NextStage");
		AddButton("UI Root/Game/GameClear/RetryButton", gameClearCtrl, "Retry");
		AddButton("UI Root/Game/GameClear/ExitButton", gameClearCtrl, "ExitGame");
		gameManager.m_gameClearPanel = gameClear;

		// 스테이지 5 를 깬 뒤의 앱 리뷰: 리뷰 (상점 주소) 와 닫기 모두 기다리던 일로 간다
		GUIAppReview review = Player.Add<GUIAppReview>("UI Root/AppReview");
		review.m_appReviewPanel = Player.Create("UI Root/AppReview/Panel");
		review.m_appReviewPanel.AddComponent<UIPanel>();
		review.m_appReviewPanel.AddComponent<Animator>();
		review.m_appReviewPanel.AddComponent<GUICloseWindowAnim>();
		AddButton("UI Root/AppReview/Panel/ReviewButton", review, "OnOpen");
		AddCloseButton("UI Root/AppReview/Panel/CloseButton", review, "OnClose");
		review.m_appReviewPanel.SetActive(false);

		// 피버: 게이지와, 게이지가 차면 켜지는 시작 안내 (켜질 때마다 기본 상태를 처음부터 돌고 끝에서 닫힌다)
		Player.Add<SpriteRenderer>("UI Root/Game/FeverGauge");
		Player.Add<MagneticPuzzle.GUIFeverGaugeCtrl>("UI Root/Game/FeverGauge");
		GameObject hugTimeStart = Player.Create("UI Root/Game/HugTimeStart");
		Animator hugTimeAnimator = hugTimeStart.AddComponent<Animator>();
		hugTimeAnimator.AddEvent("", 1f, "CloseAnimation");
		hugTimeStart.AddComponent<MagneticPuzzle.XCAutoAnimatorEnabler>().animator = hugTimeAnimator;
		hugTimeStart.AddComponent<GUICloseWindowAnim>();
		hugTimeStart.SetActive(false);
		gameManager.m_hugTimeStartPanel = hugTimeStart;

		// 턴이 다 되었을 때: 광고로 이어 하기 또는 포기, 포기하면 다시 하기 또는 나가기
		GameObject gameOver = Player.Create("UI Root/Game/GameOver");
		gameOver.SetActive(false);
		MagneticPuzzle.GUIGameOver guiGameOver = gameOver.AddComponent<MagneticPuzzle.GUIGameOver>();
		guiGameOver.m_continuePanel = Player.Create("UI Root/Game/GameOver/Continue");
		guiGameOver.m_adButton = AddButton("UI Root/Game/GameOver/Continue/AdButton", guiGameOver, "OnWatchAd").gameObject;
		AddButton("UI Root/Game/GameOver/Continue/GiveUpButton", guiGameOver, "OnGiveUp");
		guiGameOver.m_failPanel = Player.Create("UI Root/Game/GameOver/Fail");
		AddButton("UI Root/Game/GameOver/Fail/RetryButton", guiGameOver, "Retry");
		AddButton("UI Root/Game/GameOver/Fail/ExitButton", guiGameOver, "ExitGame");
		gameManager.m_gameOverPanel = gameOver;
		GameObject adMovie = Player.Create("UI Root/Game/AdMovie");
		adMovie.SetActive(false);
		// 닫는 애니메이션의 끝 (클립 이벤트): 턴 둘을 돌려주고 닫힌다
		adMovie.AddComponent<Animator>().AddEvent("game_start_quest_close", 1f, "OnClose");
		guiGameOver.m_adMoviePanel = adMovie.AddComponent<GUIAdMoviePanel>();
	}

	// PATH0 .. PATH(n-1): 인스펙터의 오브젝트 배열
	static GameObject[] Objects(string path, int n)
	{
		GameObject[] objects = new GameObject[n];
		for (int i = 0; i < n; ++i)
			objects[i] = Player.Create(path + i);
		return objects;
	}
}
