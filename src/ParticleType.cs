/// <summary>
/// Lists particle effects by name, with Null first at value 0. Values follow declaration order, so
/// inserting or reordering entries renumbers the later ones and changes what Unity-serialized
/// fields holding the old numbers refer to.
/// </summary>
public enum ParticleType
{
    Null,
    ClothesWear,
    MagicDust,
    MagicDustRed,
    WaterSplashEffect,
    PackOpen,
    RockShards,
    WaterFlowEffect,
    SparksHit,
    SteamParticle,
    WetParticle,
    SteamForce,
    KalveCreation,
    RockShardsLine,
    Eating,
    MagicEggHatch,
    FoamParticles,
    ResizeToSmall,
    ResizeToBig,
    Notes,
    GUIWaterEffect,
    BatAppearing,
    GausybesRagasBurst,
    FoamParticlesAdditive,
    CharGlowGrow,
    CharGlowShrink,
    MTN_SaltSprinkle,
    MTN_PepperSprinkle,
    MTN_CrystalMine_Yellow,
    MTN_CrystalMine_Blue,
    MTN_CrystalMine_Purple,
    MTN_RockShardsTry,
    MNT_Sculpt_Hit,
	MNT_Gold_Hit,
	MNT_Lawn_Moving,
	MNT_FlowerPotExplode,
	MNT_ArrowChange,
	MNT_Lawn_Rake,
	MNT_CannonSmoke,
	MNT_IceSplit,
	MNT_LavaSplashEffect
}
