/*
 * Sandwich layer snapper: when snapped onto a SandwichSH, it turns off its click, snapper and
 * mount physics bodies, passing the "Sandwitch" key to EnableBy.
 */
using UnityEngine;
using static AdvancedMonoBehaviour;

public class SandwichS : Snapper
{
    public override void OnSnappedSilent(SnapperHolder snapperHolder) {
        base.OnSnappedSilent(snapperHolder);

        if (snapperHolder is SandwichSH) {
            RunChilds<PhysicsBody>(b => {
                switch(b.GetBodyType()) {
                    case PhysicsBodyType.Click:
                    case PhysicsBodyType.Snapper:
                    case PhysicsBodyType.Mount:
                        b.EnableBy(false, "Sandwitch");
                        break;
                }
            });
        }
    }
}
