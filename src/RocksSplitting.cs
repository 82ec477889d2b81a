using UnityEngine;


/// <summary>
/// Breaks a rock in stages, with m_Clicks as the only saved state. While m_Clicks is 3 or less,
/// each Hit removes one rock piece. After that, Hit drops small random-size diamonds of
/// m_CrystalColor onto m_FallPlace, and hides crystals as the count rises. Each diamond comes only
/// after m_BreakTime extra hits. ActionDown plays the stone or crystal rush effect for the current
/// stage, and stops reacting once the count passes 15.
/// </summary>
public class RocksSplitting : InteractableObject {
    [SerializeField] protected ParticleType m_RushParticles;
    [SerializeField] protected SoundType m_RushRockAudio;
    [SerializeField] protected SoundType m_RushCrystalAudio;
    [SerializeField] protected Animation m_RockRushAnimation;
    [SerializeField] protected Animation m_CrystalRushAnimation;
    [SerializeField] protected Transform m_RushEffectPositionTransform;
    [SerializeField] protected ParticleType m_SplitParticle;
    [SerializeField] protected Diamond.DiamondColors m_CrystalColor;
    [SerializeField] protected GameObject[] m_Rocks;
    [SerializeField] protected GameObject[] m_Crystals;
    [SerializeField] protected CrystalsIC m_Creator;
    [SerializeField] protected PhysicsBody m_FallPlace;
    [SerializeField] protected PhysicsBody m_ClickZone;
    [SerializeField] protected PhysicsBody m_DynamicZone;
    [SerializeField] protected StaticHint m_Hint;

    protected int m_Clicks;
    protected int m_BreakTime;


    public override void ActionDown(Vector3 mousePosition, int index) {
        base.ActionDown(mousePosition, index);
        if(m_Clicks > 15) {
            return;
        }
        // Counts 4 to 15 play the crystal rush, and counts 0 to 3 play the stone rush.
        if(m_Clicks > 3) {
            DiamondBreakOffsRushEffect();
            return;
        } else {
            StoneBreakOffsRushEffect();
        }
        
    }

    public void Hit(Vector3 position) {
        if(m_Clicks > 3) {
            Vector3 effectPos = transform.position;
            effectPos.z -= 1;
            ParticleManager.CreateEffect(m_SplitParticle, effectPos, 2);
            // Each diamond first uses up m_BreakTime hits. With a value of 2 to 4, a diamond drops
            // every 3 to 5 hits.
            if(m_BreakTime > 0) {
                m_BreakTime--;
            } else {
                m_Clicks++;
                var go = m_Creator.CreateObject();
                var d = go.GetComponent<Diamond>();
                // The modulo and +1 give a size index from 1 to Diamond.Size_Count.
                d.CreateDiamond(Random.Range(0, 100000) % Diamond.Size_Count + 1, m_CrystalColor);
                d.ChangeSize(Diamond.DiamondSize.Small);
                ObjectDropPlacementModelParams p = new ObjectDropPlacementModelParams();
                p.m_Position = (Vector3)m_FallPlace.GetRandomPoint();
                // The drop height is between 0.5 and 0.9.
                p.m_Height = 0.5f + Random.Range(0.0f, 0.4f);
                go.GetComponent<StandardDynamicBehaviourModel>().CreatePlacementModel(
                    "Drop", 
                    string.Empty, 
                    p);
                BreakOffCrystal();
                RandomizeBreakTime();
                ForgetHints();
            }
        } else {
            ForgetHints();
            // This raises m_Clicks by one and hides rocks below the new count. For example, going
            // from 0 to 1 hides m_Rocks[0], and the fourth hit sets 4, which begins the crystal
            // stage.
            BreakOffStone(m_Clicks + 1);
            position.z -= 1;
            ParticleManager.CreateEffect(ParticleType.RockShards, position, 2);
        }

        // One of three strike sounds plays on every hit, in both stages.
        string[] sounds = { CastleSounds.Floor1.Kirtiklis1, CastleSounds.Floor1.Kirtiklis2, CastleSounds.Floor1.Kirtiklis3 };
        int i = Random.Range(0, sounds.Length);
        SoundManager.Instance.CreateAudio(sounds[i], 0, false, transform, true);
    }

    protected void ForgetHints() {
        if(m_Hint != null) {
            m_Hint.Forget();
        }
    }

    protected void StoneBreakOffsRushEffect() {
        m_RockRushAnimation.Stop();
        m_RockRushAnimation.Play();
        SoundManager.Instance.CreateAudio(m_RushRockAudio, 0, false, transform, true);
        ParticleManager.CreateEffect(m_RushParticles, m_RushEffectPositionTransform.position, 2);
    }

    protected void DiamondBreakOffsRushEffect() {
        m_CrystalRushAnimation.Stop();
        m_CrystalRushAnimation.Play();
        SoundManager.Instance.CreateAudio(m_RushCrystalAudio, 0, false, transform, true);
        ParticleManager.CreateEffect(m_RushParticles, m_RushEffectPositionTransform.position, 2);
    }

    protected void BreakOffStone(int n) {
        m_Clicks = n;
        for(int i = 0; i < m_Rocks.Length; i++) {
            // Rocks with an index below n are hidden and the rest are shown.
            m_Rocks[i].SetActive(i >= n);
        }
    }

    protected void BreakOffCrystal() {
        // Both zones get the result of m_Clicks <= 15, with this object's hash code as the key.
        m_ClickZone.EnableBy(m_Clicks <= 15, GetHashCode().ToString());
        m_DynamicZone.EnableBy(m_Clicks <= 15, GetHashCode().ToString());

        // Integer division rounds toward zero, so a test of -1 or -2 would give 0. The explicit -1
        // keeps every crystal shown below 7 clicks. For example, 7 clicks hides crystal 0, and 10
        // clicks gives n=1, which hides crystals 0 and 1.
        int test = m_Clicks - 7;
        int n = test / 3;
        if(test < 0) { n = -1; }

        for(int i = 0; i < m_Crystals.Length; i++) {
            m_Crystals[i].SetActive(n < i);
        }
    }

    public override StateMicroSaveData GetState() {
        // Only the click count is saved. m_BreakTime is randomised again in PostLoad.
        return new IntMicroSaveData() { ValueI = m_Clicks };
    }

    public override void ResetState() {
        base.ResetState();
        // At 0 clicks every rock is shown, and because 0 is below 7, every crystal is shown too.
        BreakOffStone(0);
        BreakOffCrystal();
    }

    public override void ApplyState(StateMicroSaveData data) {
        // The data must be an IntMicroSaveData, or the cast throws.
        IntMicroSaveData save = (IntMicroSaveData)data;
        BreakOffStone(save.ValueI);
        BreakOffCrystal();
    }

    public override void PostLoad() {
        base.PostLoad();
        RandomizeBreakTime();
    }

    protected void RandomizeBreakTime() {
        // The upper bound of the int overload is exclusive, so this gives 2, 3 or 4.
        m_BreakTime = Random.Range(2, 5);
    }
}
