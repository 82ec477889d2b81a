/// <summary>
/// Per-sprite flag recording whether the sprite is enabled, true by default.
/// </summary>
public class CharacterSpriterEntity : AdvancedMonoBehaviour
{
	protected bool m_SpriteEnambled = true;

	public void Enable(bool e)
	{
		m_SpriteEnambled = e;
	}

	public bool IsEnabled()
	{
		return m_SpriteEnambled;
	}
}
