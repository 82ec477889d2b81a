using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;
using static Scene;

public class LocksTests : GameTestBase
{
  const string Key = "unlock_all_floors";

  public override void Dispose()
  {
    StandardPurchasingModule.TestPaidProducts.Clear();
    base.Dispose();
  }

  [Fact]
  public void ALockedFloorStaysLockedWhenUnpaidAndOpensForGoodOncePaid()
  {
    FloorLockType floor = BuildLocks();
    Assert.True(floor.IsLocked());

    floor.OnCommand("BuyLocal");
    Answer();
    Assert.True(floor.IsLocked());
    Assert.False(GlobalLocksManager.Instance.IsTypeUnlocked(Key));
    Assert.False(GlobalLocksManager.Instance.GetBusy());

    StandardPurchasingModule.TestPaidProducts.Add(Key);
    floor.OnCommand("BuyLocal");
    Answer();
    Assert.False(floor.IsLocked());
    NoErrors();

    Restart();
    StandardPurchasingModule.TestPaidProducts.Clear();
    floor = BuildLocks();
    Assert.False(floor.IsLocked());
    Assert.True(GlobalLocksManager.Instance.IsTypeUnlocked(Key));
  }

  [Fact]
  public void TheGrownUpsGateOpensOnlyOnTheRightAnswer()
  {
    FloorLockType floor = BuildLocks();
    StandardPurchasingModule.TestPaidProducts.Add(Key);

    // A wrong two-digit answer clears the entry and keeps the gate shut.
    floor.OnCommand("BuyLocal");
    Assert.True(KidLock.Instance.m_Opened);
    Answer(false);
    Assert.Equal(string.Empty, KidLock.Instance.transform.Find("Panel/AnswerText").GetComponent<Text>().text);
    Assert.True(KidLock.Instance.m_Opened);
    Assert.True(floor.IsLocked());

    // A tap on the window beside the digits does nothing; Back, or a tap beside the window, closes it and the
    // attempt ends unbought.
    Press("Window", 300);
    Assert.True(KidLock.Instance.m_Opened);
    Press("Back");
    Assert.False(KidLock.Instance.m_Opened);
    Assert.True(floor.IsLocked());
    Assert.False(GlobalLocksManager.Instance.GetBusy());
    floor.OnCommand("BuyLocal");
    Press("Window", 600);
    Assert.False(KidLock.Instance.m_Opened);
    Assert.False(GlobalLocksManager.Instance.GetBusy());

    // The right answer lets the purchase through.
    floor.OnCommand("BuyLocal");
    Answer();
    Assert.False(KidLock.Instance.m_Opened);
    Assert.False(floor.IsLocked());
    NoErrors();
  }

  [Fact]
  public void ATimedUnlockHoldsUntilItsTimeThenLocksAgain()
  {
    int now = EpochTime.GetTime();
    PlayerPrefs.SetString("LocksJson", JsonUtility.ToJson(new LocksSaveData()
    {
      m_TempLocks = new[] { Key, "far", "past" },
      m_TempLocksTime = new[] { now + 2, now + 60 * 30, now - 5 }
    }));
    PlayerPrefs.Save();

    FloorLockType floor = BuildLocks();
    Assert.False(floor.IsLocked());
    Assert.False(GlobalLocksManager.Instance.IsTypeUnlocked("far"));
    Assert.False(GlobalLocksManager.Instance.IsTypeUnlocked("past"));

    DateTime end = DateTime.UtcNow.AddSeconds(3.5);
    while (DateTime.UtcNow < end && !floor.IsLocked())
    {
      EngineLoop.Step();
      System.Threading.Thread.Sleep(20);
    }
    Assert.True(floor.IsLocked());
    Assert.False(GlobalLocksManager.Instance.IsTypeUnlocked(Key));
    NoErrors();
  }

  [Fact]
  public void TheFloorStoreKeepsFloorsLockedUntilPaidAndTheSecondFloorIsAlwaysOpen()
  {
    BootScene.Build();
    IAP iap = new GameObject("IAP").AddComponent<IAP>();
    EngineLoop.Step(3);
    Assert.True(iap.IsInitialized());
    Assert.True(iap.IsFloorLocked("unlock_1_floor"));
    Assert.False(iap.IsFloorLocked("unlock_2_floor"));

    // As a floor's buy button does: the purchase is tried, and only a paid one unlocks and keeps the key.
    int unlocked = 0;
    iap.AddSuccessEvent(() => { unlocked++; iap.SaveKey("unlock_1_floor"); });
    iap.BuyProductID("unlock_1_floor");
    Assert.Equal(0, unlocked);
    Assert.True(iap.IsFloorLocked("unlock_1_floor"));

    StandardPurchasingModule.TestPaidProducts.Add("unlock_1_floor");
    iap.BuyProductID("unlock_1_floor");
    Assert.Equal(1, unlocked);
    Restart();
    StandardPurchasingModule.TestPaidProducts.Clear();
    BootScene.Build();
    iap = new GameObject("IAP").AddComponent<IAP>();
    EngineLoop.Step(3);
    Assert.False(iap.IsFloorLocked("unlock_1_floor"));
    Assert.True(iap.IsFloorLocked("unlock_3_floor"));
    NoErrors();
  }

  // Answers the question shown by the grown-ups gate ("a + b"), or a wrong number.
  internal static void Answer(bool right = true)
  {
    string[] parts = KidLock.Instance.transform.Find("Panel/QuestionText").GetComponent<Text>().text.Split('+');
    int answer = int.Parse(parts[0]) + int.Parse(parts[1]) + (right ? 0 : 1);
    foreach (char d in answer.ToString())
    {
      Press(d.ToString());
    }
    EngineLoop.Step(2);
  }

  // A tap on a part of the grown-ups gate (or that many pixels to its right) once its panel has slid in.
  internal static void Press(string button, float beside = 0)
  {
    EngineLoop.StepSeconds(1);
    TapGui(KidLock.Instance.transform.Find("Panel/" + button), beside);
  }

  // The boot scene (the locks' managers, the grown-ups gate) and two floor locks loaded by their loaders, each
  // with its countdown; the one of Key is returned.
  internal static FloorLockType BuildLocks(Action<App> settings = null)
  {
    BootScene.Build(settings);
    GameObject prefabs = new GameObject("Prefabs");
    prefabs.SetActive(false);

    GameObject lockPrefab = Child(prefabs, "FloorLock");
    FloorLockType floor = lockPrefab.AddComponent<FloorLockType>();
    Set(floor, "m_Background", Child(lockPrefab, "Background").AddComponent<SpriteRenderer>());
    Set(floor, "m_Dialog", Child(lockPrefab, "Dialog").transform);
    Set(floor, "m_PriceMesh", Child(lockPrefab, "Price").AddComponent<TextMesh>());
    Set(floor, "m_PriceLabel", Child(lockPrefab, "PriceLabel"));
    Set(floor, "m_NormalObjects", new[] { Child(lockPrefab, "Buttons") });
    Set(floor, "m_NoPurchaseObject", Child(lockPrefab, "NoPurchase"));

    LockLoader loader = null;
    foreach (string key in new[] { "unlock_3_floor", Key })
    {
      loader = new GameObject("FloorLockLoader").AddComponent<LockLoader>();
      Set(loader, "m_MainKey", key);
      Set(loader, "m_PrefabNormal", lockPrefab);
      Set(loader, "m_PrefabNoAds", lockPrefab);
      LockTime time = new GameObject("LockTime").AddComponent<LockTime>();
      Set(time, "m_TextMesh", time.gameObject.AddComponent<TextMesh>());
      Set(time, "m_Block", Child(time.gameObject, "Block").transform);
      Set(loader, "m_LockTime", time);
    }
    EngineLoop.Step(5);
    return loader.transform.childCount > 0 ? loader.GetComponentInChildren<FloorLockType>() : null;
  }

}
