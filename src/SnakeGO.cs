using UnityEngine;

/// <summary>
/// Snake in its basket: it comes out, turned toward the player, while a character plays the flute
/// near it and goes back in otherwise. SnakeFluteLogic decides which.
/// </summary>
public class SnakeGO : AdvancedMonoBehaviour
{
    protected const string OUT_PARAMETER = "Out";

    protected Animator m_SnakeAnimator;
    protected bool m_Out;

    public override void Start()
    {
        m_SnakeAnimator = GetComponentInChildren<Animator>();
        SnakeFluteLogic logic = GetLogic();
        if (logic != null)
        {
            logic.Register(this);
        }
    }

    protected void OnDestroy()
    {
        SnakeFluteLogic logic = GetLogic();
        if (logic != null)
        {
            logic.Unregister(this);
        }
    }

    protected SnakeFluteLogic GetLogic()
    {
        if (RegisterManager.Instance == null)
        {
            return null;
        }
        return RegisterManager.Instance.GetComponent<SnakeFluteLogic>();
    }

    public void MoveOut(Transform player)
    {
        Vector3 scale = transform.localScale;
        float side = player.position.x < transform.position.x ? -1f : 1f;
        scale.x = Mathf.Abs(scale.x) * side;
        transform.localScale = scale;

        SetOut(true);
    }

    public void MoveIn()
    {
        SetOut(false);
    }

    protected void SetOut(bool o)
    {
        if (m_Out == o)
        {
            return;
        }

        m_Out = o;
        if (m_SnakeAnimator != null)
        {
            m_SnakeAnimator.SetBool(OUT_PARAMETER, o);
        }
    }
}
