using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;
using Firebase.Analytics;
using Firebase.RemoteConfig;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Scene;

public class AdsTests : GameTestBase
{
  /// <summary>
  /// The listener Serve starts. It stays null in tests that never serve, and Dispose closes
  /// whichever one is current.
  /// </summary>
  HttpListener m_Server;
  /// <summary>
  /// Requests the server thread has taken, on any path and images included. It is incremented with
  /// Interlocked from that thread and read by the tests.
  /// </summary>
  int m_Requests;

  public AdsTests()
  {
    // These remote config and analytics stores are static and outlive a test, so each test starts
    // with no defaults, no test values and an empty event log.
    FirebaseRemoteConfig.SetDefaults(new Dictionary<string, object>());
    FirebaseRemoteConfig.TestValues.Clear();
    FirebaseAnalytics.LoggedEvents.Clear();
  }

  public override void Dispose()
  {
    // Undoes the static settings the tests change so none leaks into the next test: the ad
    // network's test video flags, the remote values, the web redirect and the network
    // reachability. With the redirect null, a web download ends in an error.
    IronSource.TestVideoAvailable = false;
    IronSource.TestVideoClosedEarly = false;
    FirebaseRemoteConfig.TestValues.Clear();
    WWW.BaseUrlOverride = null;
    EngineLoop.InternetReachability = NetworkReachability.NotReachable;
    if (m_Server != null)
      m_Server.Close();
    base.Dispose();
  }

  [Fact]
  public void RemoteConfigAnswersTheGameDefaultsOnceFetched()
  {
    BootScene.Build();
    Fetch();

    // The constructor left TestValues empty, so these are the values the game itself sets as
    // defaults.
    Assert.True(FirebaseRemoteConfig.GetValue(InitRemoteConfigBase.CAN_WATCH_ADS).BooleanValue);
    Assert.Equal(15, FirebaseRemoteConfig.GetValue(InitRemoteConfigBase.CROSS_PROMO_UNLOCK_TIME).LongValue);
    Assert.Equal("0", FirebaseRemoteConfig.GetValue(InitRemoteConfigBase.SIDE_BANNER_VERSION).StringValue);
    // The fetched values reach their users: the ads rotation is stored and the ads unlock lasts 15 minutes.
    Assert.Equal(FirebaseRemoteConfig.GetValue(InitRemoteConfigBase.ADS_PRIORITY).StringValue, PlayerPrefs.GetString("AdPriority"));
    // Right after SetTimeWatched the 15-minute unlock has a moment less than 15:00 left, so only
    // the minutes, 14, are checked.
    AdsController.m_Instance.SetTimeWatched();
    Assert.StartsWith("14:", AdsController.m_Instance.GetTimeleftString());
    Assert.Empty(EngineLoop.Errors);
  }

  [Fact]
  public void AnAdWatchedToItsEndOpensEveryFloorForTheRemoteTimeAndNoAdIsShownWhileAdsAreOff()
  {
    FloorLockType floor = LocksTests.BuildLocks();
    Fetch();
    EngineLoop.StepSeconds(3);

    // No network has an ad: the sequence ends unwatched and the rotation stays where it was.
    List<LockEffectType> results = new List<LockEffectType>();
    AdsInitialize.Instance.WatchAd(r => results.Add(r));
    EngineLoop.Step(3);
    Assert.Equal(new[] { LockEffectType.UnlockUnsucc }, results);
    Assert.Equal(0, PlayerPrefs.GetInt("AdIndex"));
    FloorsOpen(false);

    // The lock's watch button goes through the grown-ups gate to the first network of the rotation; a video
    // closed before its end opens nothing.
    IronSource.TestVideoAvailable = true;
    IronSource.TestVideoClosedEarly = true;
    floor.OnCommand("WatchAds");
    LocksTests.Answer();
    EngineLoop.Step(3);
    // The rotation moves on from 0 to 1 because a video was shown, even though it was closed
    // before its end.
    Assert.Equal(1, PlayerPrefs.GetInt("AdIndex"));
    Assert.False(GlobalLocksManager.Instance.GetBusy());
    Assert.False(GlobalDestinationManager.Instance.m_GuiCamera.enabled);
    FloorsOpen(false);

    // Watched to its end: every floor opens for the remote 15 minutes, counting down.
    IronSource.TestVideoClosedEarly = false;
    floor.OnCommand("WatchAds");
    LocksTests.Answer();
    EngineLoop.Step(3);
    FloorsOpen(true);

    // Ads switched off: the watch button does nothing.
    App.Instance.DisableAds = true;
    floor.OnCommand("WatchAds");
    // With ads off the gate is never opened, which KidLock.m_Opened shows.
    Assert.False(KidLock.Instance.m_Opened);
    Assert.Empty(EngineLoop.Errors);

    // The floors stay open on the next start until the time is up.
    Restart();
    LocksTests.BuildLocks();
    FloorsOpen(true);
    ((Dictionary<string, int>)Field(GlobalLocksManager.Instance, "m_TempLocks"))[GlobalLocksManager.UNLOCK_ADS_KEY] = EpochTime.GetTime();
    EngineLoop.StepSeconds(0.5f);
    FloorsOpen(false);

    // All free: no lock is made at all.
    Restart();
    Assert.Null(LocksTests.BuildLocks(a => a.AllFree = true));
  }

  [Fact]
  public void AMalformedRemoteAdsRotationIsIgnoredAndAnAdRequestStillEnds()
  {
    // "{bad" cannot be read as a rotation, so the game must keep its default one without raising
    // an error.
    FirebaseRemoteConfig.TestValues[InitRemoteConfigBase.ADS_PRIORITY] = "{bad";
    BootScene.Build();
    Fetch();

    // The default rotation stays in use: with no network to show an ad, the request ends unwatched.
    List<LockEffectType> results = new List<LockEffectType>();
    AdsInitialize.Instance.WatchAd(r => results.Add(r));
    EngineLoop.Step(3);
    Assert.Equal(new[] { LockEffectType.UnlockUnsucc }, results);
    Assert.Empty(EngineLoop.Errors);
  }

  // Whether every floor lock is open, showing the time left of the ads unlock.
  static void FloorsOpen(bool open)
  {
    foreach (LockBase floor in LocksManager.Instance.GetLockTypes())
    {
      Assert.Equal(open, !floor.IsLocked());
      LockTime time = (LockTime)Field(floor, "m_LockTime");
      Assert.Equal(open, time.gameObject.activeSelf);
      // The label counts down from the remote 15 minutes, and the pattern allows for up to ten
      // seconds gone: 14:57 matches, 14:49 does not.
      if (open)
        Assert.Matches(@"^(15:00|14:5\d)$", time.GetComponent<TextMesh>().text);
    }
  }

  [Fact]
  public void TheSideBannerShowsTheServersAppsAndNothingWhenTheServerIsSilent()
  {
    BootScene.Build();
    SideBanner banner = SideBannerScene();
    // With no server and no BaseUrlOverride, the list download fails, yet the banner still counts
    // as created, with nothing in its layout.
    Fetch();
    Assert.True(banner.m_IsCreated);
    Assert.Empty(banner.m_Components);
    Assert.Equal(0, banner.transform.Find("Layout").childCount);

    Restart();
    // Serve comes before the build so the redirect is in place before any download starts.
    Serve();
    BootScene.Build();
    banner = SideBannerScene();
    Fetch();
    Assert.True(banner.m_IsCreated);
    BannerComponents app = Assert.Single(banner.m_Components);
    // The two screenshots are the two ImageURL entries of the served list.
    Assert.Equal(2, app.m_ScreenShots.Count);
    Transform shown = banner.transform.Find("Layout").GetChild(0);
    Assert.Equal("Farm", shown.Find("Outline/AppName").GetComponent<Text>().text);
    banner.ShowBanners();

    // The store link waits for the gate: nothing opens until LocksTests.Answer.
    shown.Find("Outline/Button").GetComponent<Button>().onClick.Invoke();
    Assert.Empty(EngineLoop.OpenedUrls);
    LocksTests.Answer();
    Assert.Contains("https://store.example/farm", EngineLoop.OpenedUrls);
    Assert.Empty(EngineLoop.Errors);
  }

  [Fact]
  public void TheMoreAppsScreenShowsTheServersAppsOnceANewListIsPublished()
  {
    // Nothing published (version 0): no list is asked for and none is shown.
    Serve();
    Transform content = OpenMoreApps();
    // m_Requests at 0 shows that no request of any kind, images included, reached the server.
    Assert.Equal(0, m_Requests);
    Assert.Equal(0, content.Find("Banners").childCount);
    Assert.False(MoreAppsIcon.m_Instance.m_Button.gameObject.activeSelf);

    // A new version whose server is silent: still nothing, and no error.
    Restart();
    // The listener from the first part is closed, so the server is silent for this part.
    m_Server.Close();
    FirebaseRemoteConfig.TestValues[InitRemoteConfigBase.MORE_APPS_VERSION] = 1;
    content = OpenMoreApps();
    Assert.Equal(0, content.Find("Banners").childCount);
    // The preloader stays up while no list has arrived.
    Assert.True(MoreApps.Instance.transform.Find("UI/Panel/Preloader").gameObject.activeSelf);
    Assert.Empty(EngineLoop.Errors);

    // Published with an icon: the icon shows on the intro and opens the screen.
    Restart();
    // A new listener on a new port, and m_Server now holds it.
    Serve();
    // With an icon version set, the intro shows the more-apps icon, which the version-0 part above
    // found hidden.
    FirebaseRemoteConfig.TestValues[InitRemoteConfigBase.MORE_APPS_ICON_VERSION] = 2;
    StartIntro();
    TapGui(MoreAppsIcon.m_Instance.m_Button.transform);
    Assert.True(MoreApps.Instance.transform.Find("UI/Panel").gameObject.activeSelf);
    EngineLoop.StepSeconds(8);
    content = MoreApps.Instance.transform.Find("UI/Panel/Scroll View/Content");
    Assert.Equal("Castle", content.Find("MainBanner/Name").GetComponent<Text>().text);
    Transform farm = content.Find("Banners/Farm");
    Assert.Equal("Farm", farm.Find("AppName").GetComponent<Text>().text);
    Assert.False(MoreApps.Instance.transform.Find("UI/Panel/Preloader").gameObject.activeSelf);
    TapGui(farm.Find("Open"));
    LocksTests.Answer();
    Assert.Equal(new[] { "https://store.example/farm" }, EngineLoop.OpenedUrls);
    Assert.Contains("MoreApps_Click", FirebaseAnalytics.LoggedEvents);

    // Once the gate has slid out, Back slides the screen out and brings the intro back.
    EngineLoop.StepSeconds(1);
    TapGui(MoreApps.Instance.transform.Find("UI/Panel/Back"));
    EngineLoop.StepSeconds(1.5f);
    Assert.False(MoreApps.Instance.transform.Find("UI/Panel").gameObject.activeSelf);
    Assert.True(Intro.Instance.transform.Find("Intro").gameObject.activeSelf);
    Assert.Empty(EngineLoop.Errors);
  }

  [Fact]
  public void TheMoreAppsScreenSubscribesAnAddressBehindTheGate()
  {
    Transform button = OpenMoreApps().Find("Subscribe/ButtonSubscribe");
    EngineLoop.InternetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
    // A Guid gives an address no earlier send has used.
    button.parent.Find("InputSubscribe").GetComponent<InputField>().text = Guid.NewGuid().ToString("N") + "@mail.example";
    TapGui(button);
    LocksTests.Answer();
    Assert.True(button.Find("TextDone").gameObject.activeSelf);
    Assert.False(button.Find("TextSending").gameObject.activeSelf);
    Assert.Empty(EngineLoop.Errors);
  }

  [Fact]
  public void EachAppOnTheMoreAppsScreenOpensItsOwnLinkAndADragReachesThoseBelowTheScreen()
  {
    Serve();
    FirebaseRemoteConfig.TestValues[InitRemoteConfigBase.MORE_APPS_VERSION] = 1;
    Transform content = OpenMoreApps();
    foreach (string app in new[] { "Farm", "Zoo", "Bees", "Ships" })
    {
      Transform open = content.Find("Banners/" + app + "/Open");
      // An Open button below the screen's bottom edge (y under 0) is brought up with a single
      // 400-pixel drag before it is checked and tapped.
      if (GuiScreen(open).y < 0)
        DragUp(400);
      Assert.InRange(GuiScreen(open).y, 80, 1000);
      TapGui(open);
      LocksTests.Answer();
      // A second passes after each link, so the gate has slid out before the next tap.
      EngineLoop.StepSeconds(1);
    }
    // The content stops at its end, with the footer on the screen.
    DragUp(1000);
    Assert.InRange(GuiScreen(content.Find("Footer/Rate")).y, 50, 1030);
    TapGui(content.Find("Footer/Rate"));
    LocksTests.Answer();
    Assert.Equal(new[] { "https://store.example/farm", "https://store.example/zoo", "https://store.example/bees", "https://store.example/ships",
      "https://store.example/rate" }, EngineLoop.OpenedUrls);
    Assert.Empty(EngineLoop.Errors);
  }

  // A drag that many pixels up, from low on the more-apps screen.
  static void DragUp(float pixels)
  {
    // The touch starts at y = 300, and each of ten frames moves it a tenth further. For 400 pixels
    // the finger passes 340, 380 and so on up to 700. A frame is stepped after each move so the
    // scroll view sees every position.
    EngineLoop.TouchDown(0, new Vector2(960, 300));
    EngineLoop.Step();
    for (int i = 1; i <= 10; i++)
    {
      EngineLoop.TouchMove(0, new Vector2(960, 300 + pixels * i / 10));
      EngineLoop.Step();
    }
    EngineLoop.TouchUp(0);
    EngineLoop.Step();
  }

  static Transform OpenMoreApps()
  {
    StartIntro();
    // OpenStore opens the screen directly, without the icon or the gate.
    MoreApps.Instance.OpenStore();
    EngineLoop.StepSeconds(8);
    Assert.True(MoreApps.Instance.transform.Find("UI/Panel").gameObject.activeSelf);
    return MoreApps.Instance.transform.Find("UI/Panel/Scroll View/Content");
  }

  [Fact]
  public void TheGrownUpsScreenOpensBehindTheGateAndOpensItsLinks()
  {
    GrownUps grownUps = StartIntro();

    TapGui(GrownUpsIcon.Instance.transform);
    // Back on the gate turns the visit away: after the slide-out time the grown-ups panel is still
    // closed.
    LocksTests.Press("Back");
    EngineLoop.StepSeconds(1.5f);
    Assert.False(grownUps.transform.Find("UI/Panel").gameObject.activeSelf);

    OpenGrownUps(grownUps);
    // Inside the screen the links open with no second gate. The first expected event,
    // Grown_ups_reading_opened, is logged before any link is pressed.
    Press(grownUps, "Facebook/ButtonFacebook");
    Press(grownUps, "Instagram/ButtonInstagram");
    Press(grownUps, "Footer/Footer");
    Assert.Equal(new[] { "http://links.example/facebook", "http://links.example/instagram", "https://www.kidsgames.example" }, EngineLoop.OpenedUrls);
    Assert.Equal(new[] { "Grown_ups_reading_opened", "Grown_ups_facebook_liked", "Grown_ups_instagram_pressed", "Grown_ups_web_page_opened" }, FirebaseAnalytics.LoggedEvents);

    // Back slides the screen out and brings the intro back.
    TapGui(grownUps.transform.Find("UI/Panel/Back"));
    EngineLoop.StepSeconds(1.5f);
    Assert.False(grownUps.transform.Find("UI/Panel").gameObject.activeSelf);
    Assert.True(Intro.Instance.transform.Find("Intro").gameObject.activeSelf);
    Assert.Empty(EngineLoop.Errors);
  }

  // The grown-ups icon tapped and the gate answered: the screen slides in.
  static void OpenGrownUps(GrownUps grownUps)
  {
    TapGui(GrownUpsIcon.Instance.transform);
    LocksTests.Answer();
    EngineLoop.StepSeconds(1.5f);
    Assert.True(grownUps.transform.Find("UI/Panel").gameObject.activeSelf);
  }

  [Fact]
  public void AnalyticsEventsAreLoggedOnceFirebaseIsUpAndSingleTimeEventsOnlyOnce()
  {
    // With Services off, the events asked for are neither logged nor kept for later, as the final
    // list shows.
    BootScene.Build(a => a.Services = false);
    EngineLoop.Step(3);
    AnalyticsManager.Instance.guiLogEvent("Game_button");
    AnalyticsManager.Instance.SingleTimeObject("Ghost_released");
    Assert.Empty(FirebaseAnalytics.LoggedEvents);

    Restart();
    BootScene.Build();
    EngineLoop.Step(3);
    AnalyticsManager.Instance.guiLogEvent("Game_button");
    AnalyticsManager.Instance.SingleTimeObject("Ghost_released");
    // The second Ghost_released is dropped within the same run. The one after Restart is dropped
    // too, so the single-time mark outlives a restart.
    AnalyticsManager.Instance.SingleTimeObject("Ghost_released");
    Restart();
    BootScene.Build();
    EngineLoop.Step(3);
    AnalyticsManager.Instance.SingleTimeObject("Ghost_released");
    Assert.Equal(new[] { "Game_button", "Ghost_released" }, FirebaseAnalytics.LoggedEvents);
    Assert.Empty(EngineLoop.Errors);
  }

  [Fact]
  public void TheMailSubscriptionSendsAnAddressAndRefusesAnEmptyOne()
  {
    GrownUps grownUps = StartIntro();
    OpenGrownUps(grownUps);
    Transform button = grownUps.transform.Find("UI/Panel/Scroll View/SlideContent/Subscribe/ButtonSubscribe");
    InputField input = grownUps.transform.Find("UI/Panel/Scroll View/SlideContent/Subscribe/InputSubscribe").GetComponent<InputField>();

    input.text = "parent@mail.example";
    Press(grownUps, "Subscribe/ButtonSubscribe");
    // Before reachability is set, the send stops at TextNoInternet.
    Assert.True(button.Find("TextNoInternet").gameObject.activeSelf);

    EngineLoop.InternetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
    // An empty address is refused once the network is reachable.
    input.text = "";
    Press(grownUps, "Subscribe/ButtonSubscribe");
    Assert.True(button.Find("TextBadEmail").gameObject.activeSelf);
    Assert.False(button.Find("TextNoInternet").gameObject.activeSelf);

    input.text = Guid.NewGuid().ToString("N") + "@mail.example";
    Press(grownUps, "Subscribe/ButtonSubscribe");
    Assert.True(button.Find("TextSending").gameObject.activeSelf);
    Assert.False(button.Find("TextBadEmail").gameObject.activeSelf);
    // TextSending shows at once and TextDone one frame later.
    EngineLoop.Step();
    Assert.True(button.Find("TextDone").gameObject.activeSelf);
    Assert.False(button.Find("TextSending").gameObject.activeSelf);
    // Pressing again after a send gives TextSubscribed.
    Press(grownUps, "Subscribe/ButtonSubscribe");
    EngineLoop.Step();
    Assert.True(button.Find("TextSubscribed").gameObject.activeSelf);
    Assert.Empty(EngineLoop.Errors);
  }

  static void Press(GrownUps grownUps, string path)
  {
    TapGui(grownUps.transform.Find("UI/Panel/Scroll View/SlideContent/" + path));
  }

  // The game started with its intro, where the grown-ups screen is loaded.
  static GrownUps StartIntro()
  {
    BootScene.Build(a => a.Intro = true);
    Fetch();
    EngineLoop.StepSeconds(3);
    Assert.NotNull(GrownUps.Instance);
    return GrownUps.Instance;
  }

  // Steps the loop past the remote config fetch, whose end comes from another thread.
  internal static void Fetch()
  {
    // Two frames let the fetch begin. SpinUntil then waits up to 2000 ms for the flag set on the
    // fetch thread, returning false without throwing if it never comes. Six more frames let the
    // game act on the fetched values.
    EngineLoop.Step(2);
    SpinWait.SpinUntil(() => InitRemoteConfigBase.Instance.m_DataFetched, 2000);
    EngineLoop.Step(6);
  }

  static SideBanner SideBannerScene()
  {
    GameObject prefabs = new GameObject("Prefabs");
    // The prefab root is inactive, so the reference banner under it stays inactive. SideBanner
    // only gets it through m_BannerReference.
    prefabs.SetActive(false);
    GameObject reference = Child(prefabs, "Banner");
    GameObject outline = Child(reference, "Outline");
    outline.AddComponent<RectTransform>();
    Child(outline, "AppName").AddComponent<Text>();
    Child(outline, "Icon").AddComponent<Image>();
    Child(outline, "Button").AddComponent<Button>();
    Child(reference, "Mask");

    GameObject go = new GameObject("SideBanner");
    // The banner object is inactive while its reference and app info are set and is activated
    // last, so the component starts with them in place.
    go.SetActive(false);
    go.AddComponent<RectTransform>().sizeDelta = new Vector2(0, 300);
    Child(go, "Layout").AddComponent<GridLayoutGroup>();
    SideBanner banner = go.AddComponent<SideBanner>();
    banner.m_BannerReference = reference;
    banner.m_Info = new AppInfo() { AppName = "Game", Platform = "Android", Version = "1.0" };
    go.SetActive(true);
    return banner;
  }

  // The advert server on this machine: the side banner and more apps lists and their images.
  void Serve()
  {
    // A 40 by 30 PNG, served for every path other than the three list paths, so every image URL
    // gets a picture.
    byte[] png = new Texture2D(40, 30).EncodeToPNG();
    string list = "[{\"AppName\":\"Farm\",\"Link\":\"https://store.example/farm\",\"IconURL\":\"https://img.example/farm/icon.png\"," +
      "\"ImageURL\":[\"https://img.example/farm/0.png\",\"https://img.example/farm/1.png\"]}]";
    string apps = "{\"MainBannerImageUrl\":\"https://img.example/castle/main.png\",\"MainBannerIconUrl\":\"https://img.example/castle/icon.png\"," +
      "\"MainBannerClickUrl\":\"https://store.example/castle\",\"MainBannerAppName\":\"Castle\"," +
      "\"RateUrl\":\"https://store.example/rate\",\"AppList\":[" + string.Join(",", Array.ConvertAll(new[] { "Farm", "Zoo", "Bees", "Ships" }, app =>
      "{\"Name\":\"" + app + "\",\"IconUrl\":\"https://img.example/icon.png\",\"ClickUrl\":\"https://store.example/" + app.ToLower() + "\"}")) + "]}";
    string icon = "{\"IconBinary\":\"" + Convert.ToBase64String(png) + "\"}";
    // Binding a TcpListener to port 0 gets a free loopback port from the system. It is stopped at
    // once so the HttpListener can take that port.
    System.Net.Sockets.TcpListener probe = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
    probe.Start();
    int port = ((IPEndPoint)probe.LocalEndpoint).Port;
    probe.Stop();
    m_Server = new HttpListener();
    m_Server.Prefixes.Add("http://127.0.0.1:" + port + "/");
    m_Server.Start();
    WWW.BaseUrlOverride = "http://127.0.0.1:" + port;
    // The thread keeps its own reference, so it goes on serving the listener it started with even
    // after a later Serve replaces m_Server.
    HttpListener server = m_Server;
    new Thread(() =>
    {
      try
      {
        // GetContext blocks until a request comes and throws once the listener is closed; the
        // empty catch then ends the thread. IsBackground keeps the thread from holding the test
        // process open.
        while (true)
        {
          HttpListenerContext c = server.GetContext();
          Interlocked.Increment(ref m_Requests);
          string path = c.Request.Url.AbsolutePath;
          // Routing is by exact path alone: /SideAdds gets the side banner list, /MoreAppsV2 the
          // more-apps list, /MoreApps the icon JSON, and anything else, such as /farm/icon.png,
          // the PNG.
          byte[] body = path == "/SideAdds" ? System.Text.Encoding.UTF8.GetBytes(list) : path == "/MoreAppsV2" ? System.Text.Encoding.UTF8.GetBytes(apps) :
            path == "/MoreApps" ? System.Text.Encoding.UTF8.GetBytes(icon) : png;
          c.Response.OutputStream.Write(body, 0, body.Length);
          c.Response.Close();
        }
      }
      catch (Exception)
      {
      }
    }) { IsBackground = true }.Start();
  }
}
