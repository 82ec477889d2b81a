/// <summary>
/// Holds string identifiers for pick-up sounds ("P_"), drop sounds ("D_") and castle sounds ("C_",
/// with "C_F1_" to "C_F3_" in the nested floor classes). The pick and drop lists share many
/// material names, such as Metal, Wood and Glass, but the sets differ: PickSounds.Spray has no drop
/// counterpart, and DropSounds.IceBox has no pick counterpart. All members are static readonly, not
/// const, so they cannot be switch case labels.
/// </summary>
public static class PickSounds
{
    /// <summary>
    /// Null holds the non-null string "P_Null", so a C# null check does not match it.
    /// </summary>
    public static readonly string Null = "P_Null";
    public static readonly string Pick = "P_Pick";
    public static readonly string Metal = "P_Metal";
    public static readonly string Clothes = "P_Clothes";
    public static readonly string Tesla = "P_Tesla";
    public static readonly string Wood = "P_Wood";
    public static readonly string Clay = "P_Clay";
    public static readonly string Glass = "P_Glass";
    public static readonly string Plastic = "P_Plastic";
    public static readonly string Hay = "P_Hay";
    public static readonly string Book = "P_Book";
    public static readonly string Chain = "P_Chain";
    public static readonly string Spray = "P_Spray";
    public static readonly string Tool = "P_Tool";
    public static readonly string Stone = "P_Stone";
    public static readonly string Treasure = "P_Treasure";
    public static readonly string Projectile = "P_Projectile";
    public static readonly string Car = "P_Car";
    public static readonly string Shaker = "P_Shaker";
    public static readonly string Toy = "P_Toy";
    public static readonly string DiamondBig1 = "P_DiamondBig1";
    public static readonly string DiamondBig2 = "P_DiamondBig2";
    public static readonly string DiamondBig3 = "P_DiamondBig3";
    public static readonly string Diamond = "P_Diamond";
    public static readonly string Ice = "P_Ice";
    public static readonly string HeavyRock = "P_HeavyRock";
}

public static class DropSounds
{
    /// <summary>
    /// Like PickSounds.Null, this is the real string "D_Null", not a null reference.
    /// </summary>
    public static readonly string Null = "D_Null";
    public static readonly string Drop = "D_Drop";
    public static readonly string Metal = "D_Metal";
    public static readonly string Clothes = "D_Clothes";
    public static readonly string Tesla = "D_Tesla";
    public static readonly string Wood = "D_Wood";
    public static readonly string Clay = "D_Clay";
    public static readonly string Glass = "D_Glass";
    public static readonly string Plastic = "D_Plastic";
    public static readonly string Hay = "D_Hay";
    public static readonly string Book = "D_Book";
    public static readonly string Chain = "D_Chain";
    public static readonly string Keptuve = "D_Keptuve";
    public static readonly string Stone = "D_Stone";
    public static readonly string Treasure = "D_Treasure";
    public static readonly string Projectile = "D_Projectile";
    public static readonly string Shaker = "D_Shaker";
    public static readonly string Toy = "D_Toy";
    public static readonly string Ball = "D_Ball";
    public static readonly string BabyBed = "D_BabyBed";
    public static readonly string Diamond = "D_Diamond";
    public static readonly string Ice = "D_Ice";
    public static readonly string IceBox = "D_IceBox";
    public static readonly string HeavyRock = "D_HeavyRock";
}

public static class CastleSounds
{
    public static readonly string Null = "C_Null";
    public static readonly string FireLoop = "C_FireLoop";
    public static readonly string WaterLoop = "C_WaterLoop";
    public static readonly string WaterSplash = "C_WaterSplash";
    public static readonly string Snap = "C_Snap";
    public static readonly string MagicDust = "C_MagicDust";
    public static readonly string GateLoop = "C_GateLoop";
    public static readonly string GateClose = "C_GateClose";
    public static readonly string DoorsOpen = "C_DoorsOpen";
    public static readonly string DoorsClose = "C_DoorsClose";
    public static readonly string Trash = "C_Trash";
    public static readonly string CurtainsOpen = "C_CurtainsOpen";
    public static readonly string CurtainsClose = "C_CurtainsClose";
    public static readonly string DrawerOpen = "C_DrawerOpen";
    public static readonly string DrawerClose = "C_DrawerClose";
    public static readonly string CandleOn = "C_CandleOn";
    public static readonly string CandleOff = "C_CandleOff";
    public static readonly string TorchOn = "C_TorchOn";
    public static readonly string TorchOff = "C_TorchOff";
    public static readonly string TorchBurn = "C_TorchBurn";
    public static readonly string FireplaceBurn = "C_FireplaceBurn";
    public static readonly string KeyLockSnap = "C_KeyLockSnap";
    public static readonly string ElevatorLoop = "C_ElevatorLoop";
    public static readonly string ElevatorStop = "C_ElevatorStop";
    public static readonly string ElevatorStart = "C_ElevatorStart";
    public static readonly string ClosetScroll = "C_ClosetScroll";
    public static readonly string FireSnapAdditive = "C_FireSnapAdditive";
    public static readonly string WaterSplashStronger = "C_WaterSplashStronger";
    public static readonly string DrinkSound = "C_DrinkSound";
    /// <summary>
    /// Four separate numbered keys; nothing here picks among them.
    /// </summary>
    public static readonly string FishJump1 = "C_FishJump1";
    public static readonly string FishJump2 = "C_FishJump2";
    public static readonly string FishJump3 = "C_FishJump3";
    public static readonly string FishJump4 = "C_FishJump4";
    public static readonly string ChestOpen = "C_ChestOpen";
    public static readonly string ChestClose = "C_ChestClose";
    public static readonly string MagicShrink = "C_MagicShrink";
    public static readonly string MagicGrow = "C_MagicGrow";

    /// <summary>
    /// These floor classes repeat the MountainSounds nesting, so MountainSounds.Floor1 and
    /// CastleSounds.Floor1 coexist and must be written with the outer class name.
    /// </summary>
    public static class Floor1
    {
        public static readonly string HenActivate = "C_F1_HenActivate";
        public static readonly string Hen1 = "C_F1_Hen1";
        public static readonly string Hen2 = "C_F1_Hen2";
        public static readonly string Hen3 = "C_F1_Hen3";
        public static readonly string HenEat = "C_F1_HenEat";
        public static readonly string EggHatch = "C_F1_EggHatch";
        public static readonly string SpongeLoop = "C_F1_SpongeLoop";
        public static readonly string SoapLoop = "C_F1_SoapLoop";
        public static readonly string HorseComb = "C_F1_HorseComb";
        public static readonly string WellRoll = "C_F1_WellRoll";
        public static readonly string WellEnd = "C_F1_WellEnd";
        public static readonly string WellSplash = "C_F1_WellSplash";
        public static readonly string MattressSnap = "C_F1_MattressSnap";
        public static readonly string ChainSnap = "C_F1_ChainSnap";
        public static readonly string FenceOpen = "C_F1_FenceOpen";
        public static readonly string FenceClose = "C_F1_FenceClose";
        public static readonly string AnchorDown = "C_F1_AnchorDown";
        public static readonly string AnchorUp = "C_F1_AnchorUp";
        public static readonly string SailDown = "C_F1_SailDown";
        public static readonly string SailUp = "C_F1_SailUp";
        public static readonly string BatFlyOut = "C_F1_BatFlyOut";
        public static readonly string BatBlink = "C_F1_BatBlink";
        public static readonly string SpiderRelease = "C_F1_SpiderRelease";
        public static readonly string PiemensDudele = "C_F1_PiemensDudele";
        public static readonly string Kirtiklis1 = "C_F1_Kirtiklis1";
        public static readonly string Kirtiklis2 = "C_F1_Kirtiklis2";
        public static readonly string Kirtiklis3 = "C_F1_Kirtiklis3";
    }

    public static class Floor2
    {
        public static readonly string BakingLoop = "C_F2_BakingLoop";
        public static readonly string KettleWhistle = "C_F2_KettleWhistle";
        public static readonly string BoilingPot = "C_F2_BoilingPot";
        public static readonly string BakeryWhistle = "C_F2_BakeryWhistle";
        public static readonly string BakeryOpen = "C_F2_BakeryOpen";
        public static readonly string BakeryClose = "C_F2_BakeryClose";
        public static readonly string BakeryAction = "C_F2_BakeryAction";
        public static readonly string SoupPotVocal1 = "C_F2_SoupPotVocal1";
        public static readonly string SoupPotVocal2 = "C_F2_SoupPotVocal2";
        public static readonly string SoupPotVocal3 = "C_F2_SoupPotVocal3";
        public static readonly string MousePeekOut = "C_F2_MousePeekOut";
        public static readonly string SamovarasVocal1 = "C_F2_SamovarasVocal1";
        public static readonly string SamovarasVocal2 = "C_F2_SamovarasVocal2";
        public static readonly string Dudmaisis = "C_F2_Dudmaisis";
        public static readonly string Fleita = "C_F2_Fleita";
        public static readonly string Ksilofonas = "C_F2_Ksilofonas";
        public static readonly string Liutna1 = "C_F2_Liutna1";
        public static readonly string Liutna2 = "C_F2_Liutna2";
        public static readonly string Skrabalas = "C_F2_Skrabalas";
        public static readonly string Tamburinas = "C_F2_Tamburinas";
        public static readonly string Viola = "C_F2_Viola";
        public static readonly string CobraFlute = "C_F2_CobraFlute";
        public static readonly string OpenFlames = "C_F2_OpenFlames";
        public static readonly string BlowFlames = "C_F2_BlowFlames";
        public static readonly string MouseVocals1 = "C_F2_MouseVocals1";
        public static readonly string MouseVocals2 = "C_F2_MouseVocals2";
        public static readonly string MouseVocals3 = "C_F2_MouseVocals3";
        public static readonly string MouseVocals4 = "C_F2_MouseVocals4";
    }

    public static class Floor3
    {
        public static readonly string FireGust = "C_F3_FireGust";
        public static readonly string FireBlaze = "C_F3_FireBlaze";
        public static readonly string RockFly1 = "C_F3_RockFly1";
        public static readonly string RockFly2 = "C_F3_RockFly2";
        public static readonly string RockFly3 = "C_F3_RockFly3";
        public static readonly string RockFly4 = "C_F3_RockFly4";
        public static readonly string HitGround1 = "C_F3_HitGround1";
        public static readonly string HitGround2 = "C_F3_HitGround2";
        public static readonly string HitGround3 = "C_F3_HitGround3";
        public static readonly string HitGround4 = "C_F3_HitGround4";
        public static readonly string CatapultFire = "C_F3_CatapultFire";
        public static readonly string Dumples = "C_F3_Dumples";
        public static readonly string HammerHit = "C_F3_HammerHit";
        public static readonly string CannonBarrelUp = "C_F3_CannonBarrelUp";
        public static readonly string CannonBarrelDown = "C_F3_CannonBarrelDown";
        public static readonly string CannonWickBurn = "C_F3_CannonWickBurn";
        public static readonly string CannonFire = "C_F3_CannonFire";
        public static readonly string CannonRoll = "C_F3_CannonRoll";
        /// <summary>
        /// "C_F3_CannonSnap" is distinct from MountainSounds.Floor3.CannonSnap, whose value is
        /// "M_F3_CannonSnap".
        /// </summary>
        public static readonly string CannonSnap = "C_F3_CannonSnap";
        public static readonly string SharpeningGuns = "C_F3_SharpeningGuns";
        public static readonly string GlobeSpin = "C_F3_GlobeSpin";
        public static readonly string PianoOpen = "C_F3_PianoOpen";
        public static readonly string PianoClose = "C_F3_PianoClose";
        public static readonly string ShowerLoop = "C_F3_ShowerLoop";
        public static readonly string ToothBrushLoop = "C_F3_ToothBrushLoop";
        public static readonly string Shampoo = "C_F3_Shampoo";
        public static readonly string ToiletFart = "C_F3_ToiletFart";
        public static readonly string ClockTick = "C_F3_ClockTick";
        public static readonly string ClockDingDong = "C_F3_ClockDingDong";
        public static readonly string PerfumeSpray = "C_F3_PerfumeSpray";
        public static readonly string ToiletFlush = "C_F3_ToiletFlush";
        public static readonly string HandleSqueakOpen = "C_F3_HandleSqueakOpen";
        public static readonly string HandleSqueakClose = "C_F3_HandleSqueakClose";
        public static readonly string KalveMetalHeating = "C_F3_KalveMetalHeating";
        public static readonly string Klavesinas1 = "C_F3_Klavesinas1";
        public static readonly string Klavesinas2 = "C_F3_Klavesinas2";
        public static readonly string TreasureChestSnap = "C_F3_TreasureChestSnap";
        public static readonly string SharpeningMetal = "C_F3_SharpeningMetal";
    }

}
