/*
 * Drives the slide-up character selection panel. Characters in the GUI are kept in a list sorted
 * by world x and laid out left to right through their selector placement models, and the window
 * can be dragged sideways within the width they occupy. Opening or closing tweens both the panel
 * and the main camera's parent and toggles physics bodies, and a timer closes the panel after
 * m_CloseTime seconds without interaction. Update handles closing, reordering, auto-scroll and
 * drag inertia each frame. The FrameManager keys "panel" and "panel_drag" are held while tweens
 * and drags run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class CharacterSelection : InteractableObject
{
    /// <summary>
    /// Singleton reference, set in Awake through InstanceStart and cleared in OnDestroy.
    /// </summary>
    public static CharacterSelection Instance;

    [SerializeField]
    protected float m_CloseTime = 5f;
    /// <summary>
    /// Set when a character is added. While it is true, Update relayouts the panel every frame, and
    /// only MoveCharactersToGame clears it.
    /// </summary>
    protected bool m_Dirty;
    protected bool m_Opened;
    /// <summary>
    /// Seconds left before the open panel closes itself; any interaction resets it to m_CloseTime.
    /// </summary>
    protected float m_TimerToClose;
    private TweenPositionY_NoOrder m_PanelTween;
    protected List<CharacterBase> m_CharactersInGui = new List<CharacterBase>();
    protected Vector3 m_InitialWindowPosition;
    /// <summary>
    /// Horizontal scroll offset of the window, kept at zero or above. The panel's local x is the
    /// initial x minus this value.
    /// </summary>
    protected float m_WindowPosition;
    /// <summary>
    /// Last step taken by WindowDisplace (old offset minus new). Update reapplies it as inertia in
    /// frames without a displacement, and FixedUpdate shrinks it by 0.77 each physics step.
    /// </summary>
    protected float m_LastDisplace;
    /// <summary>
    /// True when WindowDisplace ran during this frame; Update reads it for the inertia check and
    /// then clears it.
    /// </summary>
    protected bool m_Displacing;
    /// <summary>
    /// Frames left before the "panel_drag" registration is released. WindowDisplace sets it to 3.
    /// </summary>
    protected int m_Frames;

    protected override void Awake() { this.InstanceStart(ref Instance); }
    protected override void OnDestroy() { this.InstanceStop(ref Instance); }

    /// <summary>
    /// Releases both FrameManager keys so a panel disabled in the middle of a tween or drag does
    /// not keep them registered.
    /// </summary>
    protected void OnDisable()
    {
        FrameManager.Instance.Unregister("panel_drag");
        FrameManager.Instance.Unregister("panel");
    }

    public void OnInitializationState()
    {
        m_PanelTween.gameObject.SetActive(false);
        // Physics bodies are toggled using this object's hash code as the key, which is the same
        // key TweenPanel and ApplyState use.
        this.Run((PhysicsBody b) => { b.EnableBy(false, GetHashCode().ToString()); });
    }

    protected override void Init()
    {
        base.Init();
        m_PanelTween = transform.GetComponent<TweenPositionY_NoOrder>();
        // Each child CharacterPreparator creates a character, and that character is moved straight
        // into the GUI.
        this.RunChilds((CharacterPreparator p) => { p.Create().GetComponent<CharacterBase>().MoveCharacterToGui(); });
        // Stored so that the window offset is always measured from the starting local position.
        m_InitialWindowPosition = transform.localPosition;
    }

    /// <summary>
    /// Sorts the GUI list by world x and compares it with a copy taken before sorting to tell
    /// whether the order changed. For example, characters at x = 3 and x = 1 become [1, 3], so it
    /// returns true.
    /// </summary>
    public bool ReorderCharacterQueue()
    {
        var oldList = new List<CharacterBase>();
        oldList.AddRange(m_CharactersInGui);
        m_CharactersInGui.Sort((x, y) => { return x.transform.position.x.CompareTo(y.transform.position.x); });
        for (int i = 0; i < oldList.Count; i++)
        {
            if (oldList[i] != m_CharactersInGui[i])
            {
                return true;
            }
        }
        return false;
    }

    private void ProcessAutoMove()
    {
        // When the row is wider than the screen but the scrolled window leaves a gap on the right,
        // the offset moves down at 4 units per second. It stops once the row reaches the right
        // edge again: with w = 10 and fc = 14, an offset of 6 shrinks until it reaches 4.
        float w = GetScreenWidth();
        float fc = GetCharactersWidth();
        if (fc - m_WindowPosition < w && fc > w)
        {
            float targetPosition = w - (fc - m_WindowPosition);
            float pos = Mathf.MoveTowards(m_WindowPosition, targetPosition, Time.deltaTime * 4.0f);
            WindowDisplace(pos, false);
        }
    }

    protected void FixedUpdate()
    {
        // Decays the inertia step by a fixed factor per physics step, so a fling slows down and
        // stops.
        m_LastDisplace *= 0.77f;
    }

    private void Update()
    {
        // All per-frame work, including the close timer, runs only while the panel is open.
        if (!m_Opened)
        {
            return;
        }
        // Holding any character keeps the panel open by restarting the timer.
        if (m_CharactersInGui.Any((CharacterBase x) => { return x.IsPressed(); }))
        {
            RefreshTimeToClose();
        }
        m_TimerToClose -= Time.deltaTime;
        if (m_TimerToClose <= 0f)
        {
            TogglePanel();
        }
        // When m_Dirty is set, ReorderCharacterQueue is skipped by short-circuit evaluation, but
        // RefreshGuiCharacterPositions sorts the list anyway.
        if (m_Dirty || ReorderCharacterQueue())
        {
            RefreshGuiCharacterPositions(false);
        }
        ProcessAutoMove();

        // Inertia: in a frame with no displacement, if the last step is larger than 0.001, the
        // window keeps moving by that step with the drag clamp applied.
        if (!m_Displacing && Mathf.Abs(m_LastDisplace) > 0.001f)
        {
            WindowDisplace(GetWindowPosition() - m_LastDisplace, true);
        }
        m_Displacing = false;

        // Releases "panel_drag" three frames after the last displacement, because each
        // WindowDisplace call resets the count to 3.
        if (m_Frames > 0)
        {
            m_Frames--;
            if (m_Frames == 0)
            {
                FrameManager.Instance.Unregister("panel_drag");
            }
        }
    }

    protected void RefreshTimeToClose()
    {
        m_TimerToClose = m_CloseTime;
    }

    /// <summary>
    /// Opening refreshes the layout with fast finalization before the panel slides in. The close
    /// timer restarts both when opening and when closing.
    /// </summary>
    public void TogglePanel()
    {
        m_Opened = !m_Opened;
        if (m_Opened)
        {
            RefreshGuiCharacterPositions(true);
        }
        TweenPanel(m_Opened);
        GameButtonsAnimator.Instance.SetSelectionOpen(m_Opened, false);
        TweenMainCamera(m_Opened);

        RefreshTimeToClose();
    }

    public void ClosePanel()
    {
        if (m_Opened)
        {
            TogglePanel();
        }
    }

    /// <summary>
    /// The character's dragging placement model is told to move to the game, and the character is
    /// dropped from the list. The remaining characters are then laid out again, which is why
    /// m_Dirty can be cleared.
    /// </summary>
    public void MoveCharactersToGame(CharacterBase c, Vector3 mousePosition)
    {
        c.Run((BehaviourModelBase m) =>
        {
            if (m.GetCurModel() is InputCharacterDraggingPlacementModel)
            {
                ((InputCharacterDraggingPlacementModel)m.GetCurModel()).MoveToGame();
            }
        });
        m_CharactersInGui.Remove(c);
        RefreshGuiCharacterPositions(false);
        m_Dirty = false;
    }

    public void MoveCharacterToGui(CharacterBase c)
    {
        // Characters that are already listed are ignored, so a repeated call does not add a
        // duplicate.
        if (!m_CharactersInGui.Contains(c))
        {
            c.Run((BehaviourModelBase m) =>
            {
                if (m.GetCurModel() is InputCharacterDraggingPlacementModel)
                {
                    ((InputCharacterDraggingPlacementModel)m.GetCurModel()).MoveToGui();
                }
            });
            m_CharactersInGui.Add(c);
            m_Dirty = true;
            RefreshGuiCharacterPositions(false);
        }
    }

    /// <summary>
    /// When fast is set, each child behaviour model's current model is finalized instantly right
    /// after the new slots are assigned.
    /// </summary>
    public void RefreshGuiCharacterPositions(bool fast)
    {
        ReorderCharacterQueue();
        CalcGuiCharacterPositionsToPlacementModel();
        if (fast)
        {
            this.RunChilds((BehaviourModelBase b) =>
            {
                if (b.GetCurModel() != null)
                {
                    b.GetCurModel().InstantFinalization();
                }
            });
        }
    }

    protected void CalcGuiCharacterPositionsToPlacementModel()
    {
        // The row starts at the left screen edge plus 6 and PrePostWidth. It is centred when it is
        // narrower than the screen, and each character gets a slot as wide as its selection width.
        // Example: screen 20 and row 12 give a start x of -3.6 + 4 = 0.4, and a 2-wide character
        // then sits at 2.4 - 1 = 1.4 before the decenter offset is added.
        float screenWidth = GetScreenWidth();
        float cw = GetCharactersWidth();
        Vector3 position = new Vector3(6f - screenWidth * 0.5f + CharacterSelectionRefactorConstant.PrePostWidth,
            -1.9f, 0f);
        if (cw < screenWidth)
        {
            position.x += (screenWidth - cw) * 0.5f;
        }
        for (int i = 0; i < m_CharactersInGui.Count; i++)
        {
            try
            {
                ObjectDragger dragger = m_CharactersInGui[i].GetComponent<ObjectDragger>();
                float w = dragger.GetSelectionWidth();
                Vector3 decenter = dragger.GetSelectionPositionDecenter();
                position.x += w;
                // Each character's z is 0.15 closer to zero than the one before it: the first sits
                // at -1 - Count × 0.15 and the last at -1.15.
                position.z = -1f - (m_CharactersInGui.Count - i) * 0.15f;
                Vector3 cpos = new Vector3(position.x - 0.5f * w, position.y, position.z);
                cpos += decenter;
                m_CharactersInGui[i].Run((BehaviourModelBase m) =>
                {
                    var curModel = m.GetCurModel();
                    if (curModel is CharacterSelectorPlacementModel)
                    {
                        ((CharacterSelectorPlacementModel)curModel).SetPosition(cpos);
                    }
                });
            }
            catch (Exception e)
            {
                // A failure on one character is logged with its name (or "Null"), and the loop
                // continues with the next character.
                AnalyticsManager.LogException(e, m_CharactersInGui[i] == null ? "Null" : m_CharactersInGui[i].name);
            }
            
        }
        // The purchase block is placed at the running x reached after the last character.
        CharacterPurchaseBlock purchaseBlock = GetPurchseBlock();
        if (purchaseBlock != null)
        {
            purchaseBlock.SetLocalPosition(position);
        }
    }

	public override void ActionDown(Vector3 mousePosition, int index)
	{
		float width = GetScreenWidth();
		if (GetCharactersWidth() > width) //Cant drag, nothing to tap
		{
			base.ActionDown(mousePosition, index);
		}
	}

	public override void ActionStay(Vector3 mousePosition)
	{
		// Stay and Up events only reach the base handler after ActionDown has started a press.
		if (IsPressed())
		{
            base.ActionStay(mousePosition);
        }
	}

    public override void ActionUp(Vector3 mousePosition)
    {
        // Releasing the pointer zeroes the stored step, so no inertia carries on after the pointer
        // is lifted.
        m_LastDisplace = 0f;
        if (IsPressed())
        {
            base.ActionUp(mousePosition);
        }
    }

    /// <summary>
    /// Visible world width of the orthographic camera: twice its size times the aspect ratio. For
    /// example, size 5 at 1920×1080 gives 5 × 1.78 × 2 ≈ 17.8.
    /// </summary>
    protected float GetScreenWidth()
    {
        float a = CameraControll.Instance.GetCamera().orthographicSize;
        float f = (float)Screen.width / (float)Screen.height;
        float width = a * f * 2f;
        return width;
    }

    protected float GetCharactersWidth()
    {
        // Row width is a 0.8 base plus each character's m_WidthInGUI plus the purchase block's
        // width. If any character throws, the exception is logged and the characters after it are
        // left out of the sum.
        float width = 0.8f;
        try
        {
            for (int i = 0; i < m_CharactersInGui.Count; i++)
            {
                var x = m_CharactersInGui[i] == null;
                var y = m_CharactersInGui[i].name;
                width += m_CharactersInGui[i].Parameters().m_WidthInGUI;
            }
        } catch(Exception e)
        {
            AnalyticsManager.LogException(e,"charName");
        }
        CharacterPurchaseBlock block = GetPurchseBlock();
        if (block != null)
        {
            width += block.GetWidth();
        }
        return width;
    }

    public float GetWindowPosition()
    {
        return m_WindowPosition;
    }

    /// <summary>
    /// Sets the scroll offset and clamps it. During a drag it may not pass the row's right end, and
    /// in every case it may not go below zero. The panel then moves toward the new x at 30 units
    /// per second instead of snapping. Example: with screen width 10 and row width 14, dragging to
    /// 6 is clamped to 4.
    /// </summary>
    public void WindowDisplace(float pos, bool drag)
    {
        m_Frames = 3;
        FrameManager.Instance.Register("panel_drag");

        RefreshTimeToClose();

        // The step is recorded before clamping, so inertia uses the requested movement.
        m_LastDisplace = m_WindowPosition - pos;
        m_WindowPosition = pos;
        float width = GetScreenWidth();
        float w = GetCharactersWidth();
        if (drag && m_WindowPosition + width > w) // If dragging window makes empty screen space.
        {
            m_WindowPosition = w - width;
        }
        if (m_WindowPosition < 0) // Window is going outside
        {
            m_WindowPosition = 0;
        }
        Vector3 localPosition = m_InitialWindowPosition;
        localPosition.x = m_InitialWindowPosition.x - m_WindowPosition;
        // The window's z and y are forced to 0 and 2 whatever the initial position holds.
        localPosition.z = 0f;
        localPosition.y = 2f;
        localPosition = Vector3.MoveTowards(transform.localPosition, localPosition, 30f * Time.deltaTime);
        transform.localPosition = localPosition;
        m_Displacing = true;
    }

    /// <summary>
    /// Same placement as WindowDisplace at offset zero, but it snaps immediately and clears the
    /// inertia.
    /// </summary>
    protected void ResetWindowPosition()
    {
        m_LastDisplace = m_WindowPosition = 0f;
        Vector3 localPosition = m_InitialWindowPosition;
        localPosition.x = m_InitialWindowPosition.x - m_WindowPosition;
        localPosition.z = 0f;
        localPosition.y = 2f;
        transform.localPosition = localPosition;
    }

    private void TweenUIButtonsInstant(bool value)
    {
    }

    /// <summary>
    /// Slides the camera's parent between y 0 and y -2 over 0.7 s, with a 0.1 s delay when opening.
    /// TopsManager holds the "panel" flag until onFinished clears it. The first call creates the
    /// TweenPosition on the parent.
    /// </summary>
    public void TweenMainCamera(bool value)
    {
        TopsManager.Instance.Set(true, "panel");

        Transform par = CameraControll.Instance.GetCamera().transform.parent;
        TweenPosition tp = par.GetComponent<TweenPosition>();
        if (tp == null)
        {
            tp = UITweener.Begin<TweenPosition>(par.gameObject, 0.7f);
        }
        tp.m_From = value ? new Vector3(0, 0, 0) : new Vector3(0, -2, 0);
        tp.m_To = value ? new Vector3(0, -2, 0) : new Vector3(0, 0, 0);
        tp.duration = 0.7f;
        tp.delay = value ? 0.1f : 0f;
        tp.Reset();
        tp.Play(true);
        tp.onFinished = () => { TopsManager.Instance.Set(false, "panel"); };
    }

    /// <summary>
    /// Same end positions as TweenMainCamera, but applied at once to the parent's world position
    /// with the tween disabled.
    /// </summary>
    public void TweenMainCameraInstant(bool value)
    {
        Transform par = CameraControll.Instance.GetCamera().transform.parent;
        TweenPosition tp = par.GetComponent<TweenPosition>();
        if (tp == null)
        {
            tp = UITweener.Begin<TweenPosition>(par.gameObject, 0.7f);
        }
        tp.Reset();
        tp.enabled = false;
        tp.transform.position = value ? new Vector3(0, -2, 0) : Vector3.zero;
    }

    /// <summary>
    /// Opening slides the panel's y from -2.2 to 2 and enables physics bodies before it moves,
    /// refreshing them when it finishes. Closing waits 0.3 s, slides back to -2.2, disables the
    /// bodies first and hides the panel when it finishes. In both directions "panel" stays
    /// registered with FrameManager until the tween ends.
    /// </summary>
    private void TweenPanel(bool open)
    {
        FrameManager.Instance.Register("panel");
        m_PanelTween.from = open ? -2.2f : 2f;
        m_PanelTween.to = open ? 2f : -2.2f;
        m_PanelTween.delay = !open ? 0.3f : 0f;
        if (open)
        {
            this.Run((PhysicsBody b) => { b.EnableBy(true, GetHashCode().ToString()); });
            m_PanelTween.gameObject.SetActive(true);
            m_PanelTween.onFinished = () =>
            {
                this.Run((PhysicsBody b) => { b.Refresh(); });
                FrameManager.Instance.Unregister("panel");
            };
        }
        else
        {
            this.Run((PhysicsBody b) => { b.EnableBy(false, GetHashCode().ToString()); });
            m_PanelTween.onFinished = () => {
                m_PanelTween.gameObject.SetActive(false);
                FrameManager.Instance.Unregister("panel");
            };
        }
        // onFinished is assigned anew on every call, so only the callback for the latest direction
        // runs when the tween ends.
        m_PanelTween.Reset();
        m_PanelTween.enabled = true;
    }

    /// <summary>
    /// Non-animated variant that sets the panel's y directly: 2 when open, -0.8 when closed.
    /// </summary>
    private void TweenPanelInstant(bool open)
    {
        m_PanelTween.Reset();
        m_PanelTween.enabled = false;
        if (open)
        {
            m_PanelTween.gameObject.SetActive(true);
            this.Run((PhysicsBody b) => { b.EnableBy(true, GetHashCode().ToString()); });
        }
        else
        {
            this.Run((PhysicsBody b) => { b.EnableBy(false, GetHashCode().ToString()); });
            m_PanelTween.gameObject.SetActive(false);
        }
        Vector3 position = m_PanelTween.transform.localPosition;
        position.y = open ? 2f : -0.8f;
        m_PanelTween.transform.localPosition = position;
    }

    public bool IsOpened()
    {
        return m_Opened;
    }

    /// <summary>
    /// Returns the live list rather than a copy, so changes made by callers change what gets laid
    /// out.
    /// </summary>
    public List<CharacterBase> GetCharacters()
    {
        return m_CharactersInGui;
    }

    public override void ResetState()
    {
        // Only the character list is cleared here; the window offset and the open flag keep their
        // values.
        base.ResetState();
        m_CharactersInGui.Clear();
    }

    public void PreAction()
    {
        m_PanelTween.gameObject.SetActive(true);
    }

    /// <summary>
    /// Pairs with PreAction, which activates the panel object. Without saving, the panel is closed
    /// instantly; when saving, it is hidden again only if it was not open.
    /// </summary>
    public void PostAction(bool saving)
    {
        if (!saving)
        {
            TweenPanelInstant(false);
        } else
        {
            if (!m_Opened)
            {
                m_PanelTween.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Stores the window offset and each GUI character's DynamicObject id in list order. Null
    /// characters and characters without a DynamicObject are logged and skipped.
    /// </summary>
    public override StateMicroSaveData GetState()
    {
        CharacterSelectionMicroSaveData msd = new CharacterSelectionMicroSaveData();
        msd.WindowPosition = m_WindowPosition;
        msd.Characters = new List<string>();
        foreach (CharacterBase c in m_CharactersInGui)
        {
            if (c == null)
            {
                AnalyticsManager.LogException(new System.Exception("Saving selection state character == null"));
                continue;
            }
            if (c.GetComponent<DynamicObject>() == null)
            {
                AnalyticsManager.LogException(new System.Exception("Saving selection state has no dynamic object"), "Object name " + c.name);
                continue;
            }
            msd.Characters.Add(c.GetComponent<DynamicObject>().GetId());
        }
        return msd;
    }

    /// <summary>
    /// Data of any other type is ignored. Characters are rebuilt from the saved ids through
    /// AllObjectsRegistrator, and each is given a "Selector" placement model. The panel is left
    /// closed, with the camera reset, physics bodies off and ResetWindowPosition bringing the
    /// offset back to zero.
    /// </summary>
    public override void ApplyState(StateMicroSaveData data)
    {
        if (data is CharacterSelectionMicroSaveData)
        {
            CharacterSelectionMicroSaveData msd = (CharacterSelectionMicroSaveData)data;
            m_WindowPosition = msd.WindowPosition;
            m_CharactersInGui.Clear();
            AllObjectsRegistrator rg = RegisterManager.Instance.gameObject.GetComponent<AllObjectsRegistrator>();
            foreach (string ch in msd.Characters)
            {
                CharacterBase cb = rg.GetObjectByKey(ch).GetComponent<CharacterBase>();
                m_CharactersInGui.Add(cb);
                cb.MoveCharacterToGui();
                cb.Run((BehaviourModelBase p) =>
                {
                    p.CreatePlacementModel("Selector", string.Empty);
                });
            }
            m_Opened = false;
            TweenUIButtonsInstant(m_Opened);
            TweenMainCameraInstant(m_Opened);
            ResetWindowPosition();
            this.Run((PhysicsBody b) => { b.EnableBy(false, GetHashCode().ToString()); });
        }
    }

    /// <summary>
    /// Adds the component the first time it is requested, then returns the one on this object.
    /// </summary>
    protected CharacterPurchaseBlock GetPurchseBlock()
    {
        if (GetComponent<CharacterPurchaseBlock>() == null)
        {
            gameObject.AddComponent<CharacterPurchaseBlock>();
        }
        return GetComponent<CharacterPurchaseBlock>();
    }
}
