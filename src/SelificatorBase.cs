/// <summary>
/// Holds the switch between selection-menu and game states. SetGui and SetGame are empty hooks for
/// subclasses, while SetGuiUniversal and SetGameUniversal apply the shared changes to eyes, head
/// rollers, zig-zag fliers and InvokeGameGuiInterface children. The GUI side also plays a silent
/// neutral expression, turns wet and Putos effects off and refreshes bubbles. The game side does
/// not turn those back on.
/// </summary>
public class SelificatorBase : InteractableObject
{
	public virtual void SetGui()
	{
	}

	protected void SetGuiUniversal()
	{
		this.Run<CharacterEyes> (delegate(CharacterEyes a) {
			a.SetAnimationState (CharacterEyesState.Opened);
		});

		this.Run<CharacterEmotions> (delegate(CharacterEmotions a) {
			a.PlayExpression (ExpressionType.Neutral_NoSound, false, true, 1f);
		});

		this.RunChilds<HeadRoller> (delegate(HeadRoller a) {
			a.Pause(true);
		});

		this.RunChilds<WetEffect> (delegate(WetEffect a) {
			a.SetOn(false);
		});

		this.RunChilds<Putos> (delegate(Putos a) {
			a.Active (false);
		});

		this.RunChilds<BubblesEffect> (delegate(BubblesEffect a) {
			a.RefreshParticles();
		});

		this.RunChilds<RandomZigZagFlyHub> (delegate(RandomZigZagFlyHub a) {
			a.Enable(false, "selector");
		});

		this.RunChilds<InteractableObject> (delegate(InteractableObject a) {
			if(a is InvokeGameGuiInterface)
				((InvokeGameGuiInterface)a).InvokeGui();
		});
	}

	public virtual void SetGame()
	{
	}

	protected void SetGameUniversal()
	{
		this.Run<CharacterEyes> (delegate(CharacterEyes a) {
			a.SetAnimationState (CharacterEyesState.Auto);
		});
		this.RunChilds<HeadRoller> (delegate(HeadRoller a) {
			a.Pause(false);
		});

		this.RunChilds<RandomZigZagFlyHub> (delegate(RandomZigZagFlyHub a) {
			a.Enable(true, "selector");
		});

		this.RunChilds<InteractableObject> (delegate(InteractableObject a) {
			if(a is InvokeGameGuiInterface)
				((InvokeGameGuiInterface)a).InvokeGame();
		});
	}
}
