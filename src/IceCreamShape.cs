/*
 * Ice cream whose topping and bottom sprites are picked from lists by index. The topping index
 * also sets the food color from m_ColorsByTopping, so that list must line up with
 * m_ToppingsSprites index for index. Both indices are saved in IceCreamMicroSaveData and reapplied
 * on load, with the topping shown without sound. ResetState hides the topping again.
 */
using System.Collections.Generic;
using UnityEngine;

public class IceCreamMicroSaveData : StateMicroSaveData
{
    /// <summary>
    /// Indices into m_ToppingsSprites and m_BottomsSprite.
    /// </summary>
    public int TopNr;
    public int BotNr; 
}

public class IceCreamShape : InteractableObject
{
    [SerializeField]
	protected List<Sprite> m_ToppingsSprites;

    [SerializeField]
    protected List<Color32> m_ColorsByTopping;

    [SerializeField]
	protected List<Sprite> m_BottomsSprite;

	[SerializeField]
	protected FoodParameters m_FoodParametersScript;

	[SerializeField]
	protected SpriteRenderer m_BottomRenderer;
	[SerializeField]
	protected SpriteRenderer m_TopRenderer;

	[SerializeField]
	protected OptiTwoStateAnimationController m_TopAnimation;

	protected int m_TopNr;
	protected int m_BotNr;

	public void ShowTopping()
	{
		m_TopAnimation.Play(true, false);
	}

	public void SetRandomTopping()
	{
		// The int overload of Random.Range excludes its upper bound, so the result is 0..Count-1;
		// an empty list yields 0, which has no sprite to index.
		m_TopNr = Random.Range(0, m_ToppingsSprites.Count);
        ChangeTopping(m_TopNr);
	}

	public void SetRandomBottom()
	{
		m_BotNr = Random.Range(0, m_BottomsSprite.Count);
        ChangeBottom(m_TopNr);
    }

    protected void ChangeTopping(int index)
    {
        m_TopRenderer.sprite = m_ToppingsSprites[index];
        // LiquidContainer_Transparent averages this color when it dissolves the food.
        m_FoodParametersScript.m_Color = m_ColorsByTopping[index];
    }

	protected void ChangeBottom(int index)
	{
		m_BottomRenderer.sprite = m_BottomsSprite[m_BotNr];
	}

    public override StateMicroSaveData GetState()
    {
        return new IceCreamMicroSaveData()
        {
            TopNr = m_TopNr,
            BotNr = m_BotNr
        };
    }

    public override void ApplyState(StateMicroSaveData data)
    {
        // The cast requires data produced by this class's GetState.
        IceCreamMicroSaveData iceCreamData = (IceCreamMicroSaveData)data;
        m_TopNr = iceCreamData.TopNr;
        m_BotNr = iceCreamData.BotNr;
        ChangeTopping(m_TopNr);
        ChangeBottom(m_BotNr);
        // Loading marks the topping as shown, silently.
        m_TopAnimation.Play(true, true);
    }

    public override void ResetState()
    {
        base.ResetState();
        m_TopAnimation.Play(false, true);
    }
}
