// Stand-in for Unity's Animator, AnimatorStateInfo, RuntimeAnimatorController and StateMachineBehaviour (UnityEngine):
// the Animator keeps its parameters, layer weights and the current state of each layer with its time; the state's
// time runs with the frame time (or Update) at the Animator's speed. No state-machine transitions are evaluated.
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
  public class RuntimeAnimatorController : Object
  {
    // The clips of the controller; a state whose name matches a clip takes that clip's length.
    public AnimationClip[] m_AnimationClips = new AnimationClip[0];

  }

  public abstract class StateMachineBehaviour : ScriptableObject
  {
    public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }

    public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }

    public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }
  }

  public struct AnimatorStateInfo
  {
    internal int m_FullPathHash;
    internal int m_ShortNameHash;
    internal float m_NormalizedTime;

    public float normalizedTime { get { return m_NormalizedTime; } }

    public bool IsName(string name)
    {
      int hash = Animator.StringToHash(name);
      return hash == m_FullPathHash || hash == m_ShortNameHash;
    }
  }

  public class Animator : Behaviour
  {
    [System.Serializable]
    private class LayerState
    {
      public string m_State = string.Empty;
      public float m_NormalizedTime;
      public float m_Weight;
    }

    public RuntimeAnimatorController m_Controller;
    public int m_LayerCount = 1;
    private float m_Speed = 1f;
    private bool m_KeepStateOnDisable;
    private Dictionary<string, float> m_Floats = new Dictionary<string, float>();
    private Dictionary<string, int> m_Integers = new Dictionary<string, int>();
    private Dictionary<string, bool> m_Bools = new Dictionary<string, bool>();
    private List<LayerState> m_Layers = new List<LayerState>();
    private float m_LastTime = -1f;

    public float speed
    {
      get { return m_Speed; }
      set
      {
        Advance();
        m_Speed = value;
      }
    }

    public bool keepAnimatorControllerStateOnDisable
    {
      get { return m_KeepStateOnDisable; }
      set { m_KeepStateOnDisable = value; }
    }

    public int layerCount
    {
      get { return System.Math.Max(m_LayerCount, m_Layers.Count); }
    }

    // Unity's hash of a state or parameter name: the CRC-32 of its text.
    internal static int StringToHash(string name)
    {
      uint crc = 0xFFFFFFFFu;
      foreach (byte b in Encoding.UTF8.GetBytes(name))
      {
        crc ^= b;
        for (int k = 0; k < 8; k++)
        {
          crc = (crc & 1) != 0 ? 0xEDB88320u ^ (crc >> 1) : crc >> 1;
        }
      }
      return (int)(crc ^ 0xFFFFFFFFu);
    }

    public void SetFloat(string name, float value) { m_Floats[name] = value; }
    public void SetInteger(string name, int value) { m_Integers[name] = value; }
    public void SetBool(string name, bool value) { m_Bools[name] = value; }
    public bool GetBool(string name) { bool v; return m_Bools.TryGetValue(name, out v) && v; }
    public void SetTrigger(string name) { m_Bools[name] = true; }
    public void ResetTrigger(string name) { m_Bools[name] = false; }

    public void SetLayerWeight(int layerIndex, float weight)
    {
      Layer(layerIndex).m_Weight = weight;
    }

    public float GetLayerWeight(int layerIndex)
    {
      return Layer(layerIndex).m_Weight;
    }

    public void Play(string stateName)
    {
      Play(stateName, -1, float.NegativeInfinity);
    }

    public void Play(string stateName, int layer)
    {
      Play(stateName, layer, float.NegativeInfinity);
    }

    // A layer of -1 means the base layer; a normalized time of -infinity starts the state from its beginning unless
    // it is the state already playing, which then goes on from where it is.
    public void Play(string stateName, int layer, float normalizedTime)
    {
      Advance();
      LayerState state = Layer(layer < 0 ? 0 : layer);
      if (float.IsNegativeInfinity(normalizedTime))
      {
        if (state.m_State != stateName)
        {
          state.m_NormalizedTime = 0f;
        }
      }
      else
      {
        state.m_NormalizedTime = normalizedTime;
      }
      state.m_State = stateName;
    }

    public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
    {
      Advance();
      LayerState state = Layer(layerIndex);
      AnimatorStateInfo info = new AnimatorStateInfo();
      info.m_ShortNameHash = StringToHash(state.m_State);
      info.m_FullPathHash = StringToHash((layerIndex == 0 ? "Base Layer" : "Layer " + layerIndex) + "." + state.m_State);
      info.m_NormalizedTime = state.m_NormalizedTime;
      return info;
    }

    // Moves every layer's state on by deltaTime seconds at the Animator's speed.
    public void Update(float deltaTime)
    {
      Advance();
      Step(deltaTime);
    }

    private void Advance()
    {
      float now = Time.time;
      if (m_LastTime >= 0f && now > m_LastTime && enabled && gameObject.activeInHierarchy)
      {
        Step(now - m_LastTime);
      }
      m_LastTime = now;
    }

    // A state without a clip length (its art is missing) counts as done as soon as any time runs.
    private void Step(float deltaTime)
    {
      float dt = deltaTime * m_Speed;
      if (dt <= 0f)
      {
        return;
      }
      foreach (LayerState state in m_Layers)
      {
        float length = StateLength(state.m_State);
        state.m_NormalizedTime = length > 0f ? state.m_NormalizedTime + dt / length : System.Math.Max(1f, state.m_NormalizedTime);
      }
    }

    private float StateLength(string stateName)
    {
      if (m_Controller != null && m_Controller.m_AnimationClips != null)
      {
        foreach (AnimationClip clip in m_Controller.m_AnimationClips)
        {
          if (clip != null && clip.name == stateName)
          {
            return clip.length;
          }
        }
      }
      return 0f;
    }

    private LayerState Layer(int index)
    {
      while (m_Layers.Count <= index)
      {
        LayerState state = new LayerState();
        state.m_Weight = m_Layers.Count == 0 ? 1f : 0f;
        m_Layers.Add(state);
      }
      return m_Layers[index];
    }
  }
}
