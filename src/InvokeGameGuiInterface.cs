/// <summary>
/// Part of a character that reacts when the character is moved to the selection bar (gui) or back
/// to the game.
/// </summary>
public interface InvokeGameGuiInterface
{
    void InvokeGui();
    void InvokeGame();
}
