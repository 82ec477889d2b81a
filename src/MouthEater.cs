/*
 * Lets a character eat edible food released onto its mouth: an interaction is queued that shrinks
 * the food toward the mouth and destroys it, sends particles tinted with the food's color and
 * makes the character open its mouth, then smile.
 */
using UnityEngine;

public class MouthEater : InteractableObject
{
    /// <summary>
    /// Searched from the parents on every read, so it is null when no character is above;
    /// EatFoodParticles reads it once into a local.
    /// </summary>
    public virtual CharacterBase m_Character
    {
        get
        {
            return GetComponentInParent<CharacterBase>();
        }
    }

    protected virtual bool IsEdibleFood(FoodColor f)
    {
        return f != null && f.m_CanBeEaten;
    }

    protected virtual bool IsFood(GameObject g)
    {
        return g.GetComponent<FoodColor>() != null;
    }

    public override void ColliderInteractsOnActionUp(PhysicsBody p, bool pInitiator)
    {
        if (!pInitiator)
            return;

        // Food is the object owning the released body; the mouth's own object and a mouth with no
        // character are skipped.
        ObjectBase food = StaticGetParentObject(p.transform);
        if (food == null || food == GetParentObject() || m_Character == null)
            return;
        if (!IsFood(food.gameObject))
            return;

        FoodColor color = food.GetComponent<FoodColor>();
        if (IsEdibleFood(color))
            AddInteraction(food, this, () => Eat(food, color), transform.position.z);
    }

    protected virtual void Eat(ObjectBase food, FoodColor color)
    {
        food.Run<BehaviourModelBase>(b =>
        {
            b.UnLockForced();
            b.CreatePlacementModel("ShrinkDestroy", string.Empty, new StandardMoveShrinkDestroyPlacementModelParams(transform, Vector3.zero, Vector3.zero, null));
        });
        EatFoodParticles(color != null ? color.m_Color : Color.white);
    }

    public void EatFoodParticles(Color c)
    {
        // One unit lower in z than the mouth; the 2-second lifetime makes ParticleManager destroy
        // it.
        GameObject effect = ParticleManager.CreateEffect(ParticleType.Eating, transform.position - Vector3.forward, 2f);
        if (effect != null)
        {
            foreach (var p in effect.GetComponentsInChildren<ParticleSystem>())
            {
                var main = p.main;
                main.startColor = c;
            }
        }

        CharacterBase character = m_Character;
        if (character != null)
        {
            character.Run<CharacterEmotions>(e =>
            {
                e.PlayExpression(ExpressionType.Open, false, false, 0.5f);
                e.PlayExpressionDelayed(ExpressionType.Smile, 0.5f);
            });
        }
    }
}
