/*
 * A number-question gate. InitLock picks a random question, clears the entry and slides the panel
 * in. The digit buttons 1 to 9 append their names to the entry and check it. A correct two-digit
 * entry hides the panel, plays the accept sound and fires the unlock callback once; a wrong one
 * clears the entry and plays the denied animation. Both back buttons close the panel and fire the
 * denied callback once.
 */
using UnityEngine;
using UnityEngine.UI;

public class KidLock : AdvancedMonoBehaviour
{
    public static KidLock Instance;

    [SerializeField]
    protected string[] m_Questions;
    [SerializeField]
    protected string[] m_Answers;
    [SerializeField]
    protected Animation m_DeniedAnimation;

    Camera m_Camera;

    Text m_QuestionText;

    Text m_AnswerText;
     
    protected UnlockDelegate m_DelegateUnlock;

    protected UnlockDelegate m_DelegateDenied;

    int m_QuestionID;
    
    string m_CurrentAnswer;
    public bool m_Opened;

    public override void Start()
    {
        InstanceStart(ref Instance);

        // The camera is a sibling, found under the parent.
        m_Camera = transform.parent.Find("Camera").GetComponent<Camera>();

        // The buttons must be named "1" to "9", because the name is the digit that gets appended;
        // t is declared inside the loop, so each listener keeps its own button.
        for (int i = 1; i <= 9; i++)
        {
            var t = transform.Find("Panel/" + i.ToString());

			t.GetComponent<Button>().onClick.AddListener(() => {
                AddNumber(t.name);
                SoundManager.Instance.CreateAudio(PickSounds.Plastic, 0, false, transform);
			});
        }

        m_QuestionText = transform.Find("Panel/QuestionText").GetComponent<Text>();
        m_AnswerText = transform.Find("Panel/AnswerText").GetComponent<Text>();

		// A tap on the background closes silently, while Back also plays a sound; in both cases
		// the denied callback runs at most once, then is cleared.
		transform.Find("Panel/BackgroundBack").GetComponent<Button>().onClick.AddListener(() => {
            EnableDialog(false);
            m_DelegateDenied?.Invoke();
            m_DelegateDenied = null;
		});
		transform.Find("Panel/Back").GetComponent<Button>().onClick.AddListener(() => {
            SoundManager.Instance.CreateAudio(PickSounds.Plastic, 0, false, transform);
            
			EnableDialog(false);
            m_DelegateDenied?.Invoke();
            m_DelegateDenied = null;
		});
    }

    public void InitLock()
    {
        // The upper bound is exclusive, giving 0 to Length-1; an empty m_Questions makes the next
        // line throw.
        m_QuestionID = UnityEngine.Random.Range(0, m_Questions.Length);
        m_QuestionText.text = m_Questions[m_QuestionID];
        m_CurrentAnswer = string.Empty;

        RedrawInput();

        EnableDialog(true);
    }

    public void EnableDialog(bool value)
    {
        // Repeated calls with the same value do nothing, so calling InitLock while the panel is
        // open changes the question without restarting the slide.
        if (m_Opened != value)
        {
            m_Opened = value;

            GameObject panel = transform.Find("Panel").gameObject;

            TweenAnchorPosition tap = panel.GetComponent<TweenAnchorPosition>();
            // The tween is disabled while its endpoints are changed, then enabled and reset at the
            // end.
            tap.enabled = false;

            tap.from = value ? new Vector3(0, 500, 0) : Vector3.zero;
            tap.to = value ? Vector3.zero : new Vector3(0, 500, 0);

            if (value)
            {
                panel.SetActive(true);
                tap.onFinished = null;

                m_Camera.enabled = true;
            }
            else
            {
                // When closing, the camera and panel switch off only after the slide ends, and the
                // handler then removes itself.
                tap.onFinished = delegate ()
                {
                    m_Camera.enabled = false;

                    panel.SetActive(false);

                    tap.onFinished = null;
                };
            }

            tap.enabled = true;
            tap.Reset();
        }
    }

    public void SetAccessGrantedDelegate(UnlockDelegate del)
    {
        m_DelegateUnlock = del;
    }

    public void SetAccessDeniedDelegate(UnlockDelegate del)
    {
        m_DelegateDenied = del;
    }


    public void AddNumber(string value)
    {
        m_CurrentAnswer += value;

        RedrawInput();

        CheckAnswer();
    }

    void RedrawInput()
    {
        m_AnswerText.text = m_CurrentAnswer;
    }

    void CheckAnswer()
    {
        // Only a two-character entry is checked. For answer "12": pressing 1 gives "1" and nothing
        // happens; pressing 2 gives "12", which matches. A wrong second digit clears the entry.
        if (m_CurrentAnswer.Length > 1 && m_CurrentAnswer.Length < 3)
        {
            if (m_CurrentAnswer == m_Answers[m_QuestionID])
            {
                // The dialog is closed before the callback runs, and the callback is then cleared,
                // so the next unlock needs a new SetAccessGrantedDelegate call.
                EnableDialog(false);

                SoundManager.Instance.CreateAudio(MountainSounds.KidLockAccept, 0, false, transform);

                m_DelegateUnlock?.Invoke();

                m_DelegateUnlock = null;
            }
            else
            {
                m_CurrentAnswer = string.Empty;
                RedrawInput();

                SoundManager.Instance.CreateAudio(MountainSounds.KidLockDenied, 0, false, transform);

                m_DeniedAnimation.Play();
            }
        }
    }

    
}
