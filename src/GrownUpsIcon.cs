/*
 * A button that plays a click sound and asks GrownUps to open, which goes through the kid lock
 * first; ShowButton passes showing or hiding to an animation controller.
 */
using UnityEngine;

[RequireComponent(typeof(UnityEngine.UI.Button))]
public class GrownUpsIcon : AdvancedMonoBehaviour
{
    public static GrownUpsIcon Instance;
    public UnityEngine.UI.Button m_Button;
    public OptiTwoStateAnimationController m_Animation;

    protected void Awake()
    {
        InstanceStart(ref Instance);
    }

    protected void OnDestroy()
    {
        InstanceStop(ref Instance);
    }

    public override void Start()
    {
        // m_Button must be assigned in the inspector, or this throws.
        m_Button.onClick.AddListener(OpenGrownUps);
    }

    public void OpenGrownUps()
    {
        SoundManager.Instance.CreateAudio(PickSounds.Plastic, 0, false, transform);

        GrownUps.Instance.Open();
    }

    public void ShowButton(bool value)
    {
        m_Animation.Play(value, false);
    }
}
