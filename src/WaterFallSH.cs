/*
 * Makes a bathtub holder act as a waterfall. A snapped character is wetted, turned to face the
 * configured direction, and shown with splash particles at its top. Release stops the continuous
 * wetness and turns the emission off. OnEnable and PostLoad turn the particles back on for
 * anything already snapped.
 */
using System.Collections.Generic;
using UnityEngine;

public class WaterFallSH : BathtubSH
{
    [SerializeField]
    protected List<ParticleSystem> m_SplashParticles;
    [SerializeField]
    protected Transform m_SplashTransform;
    [SerializeField]
    protected HorseSnapDirection m_Direction;

    protected void OnEnable()
    {
        RefreshParticles();
    }

    public override void Snap(Snapper snapper)
    {
        if(m_Direction != HorseSnapDirection.Undefined)
        {
            // With any direction set, the flip is cleared first; SnapSilent then sets it to true
            // for Right and false for Left.
            snapper.GetParentObject().Run((FlipObjectDragger d) => d.SetFlip(false));
        }
        base.Snap(snapper);
    }

    protected override void SnapSilent(Snapper snapper)
    {
        base.SnapSilent(snapper);

        snapper.GetParentObject().Run((WetEffect w) => 
        {
            w.SetOn(true);
            w.SetContinuesOn(true);
        });

        // Read back from the holder rather than set to this snapper, so it reflects whatever is
        // snapped now.
        m_SnappedObject = GetAnySnappedSnapper();

        if (m_Direction == HorseSnapDirection.Right)
        {
            snapper.GetParentObject().Run((FlipObjectDragger d) => d.SetFlip(true));
        }
        else if (m_Direction == HorseSnapDirection.Left)
        {
            snapper.GetParentObject().Run((FlipObjectDragger d) => d.SetFlip(false));
        }
    }

    public override void PlayEffects(Snapper snapper)
    {
        base.PlayEffects(snapper);
        EnableParticles(true);
        UpdateParticlesPosition(snapper);
    }

    public override void Release(Snapper snapper)
    {
        base.Release(snapper);
        snapper.GetParentObject().Run((WetEffect w) => w.SetContinuesOn(false));

        m_SnappedObject = GetAnySnappedSnapper();

        EnableParticles(false);
    }

    public override void ResetState()
    {
        base.ResetState();
        EnableParticles(false);
    }

    protected void EnableParticles(bool e)
    {
        foreach(var p in m_SplashParticles)
        {
            p.EnableEmission(e);
        }
    }

    protected void UpdateParticlesPosition(Snapper snapper)
    {
        snapper.GetParentObject().RunChilds((CharacterScelet s) =>
        {
            // Only the skeleton top's x and y are used, and z keeps the splash transform's own
            // depth; with several skeletons the last one wins.
            m_SplashTransform.position = s.m_Top.position.SetZ(m_SplashTransform.position.z);
        });
    }

    protected void RefreshParticles()
    {
        var snapper = GetAnySnappedSnapper();

        // With nothing snapped, the particles are left as they are rather than turned off.
        if (snapper != null)
        {
            EnableParticles(true);
            UpdateParticlesPosition(snapper);
        }
    }

    public override void PostLoad()
    {
        base.PostLoad();
        RefreshParticles();
    }
}
