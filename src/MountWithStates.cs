/// <summary>
/// Mount that reports a MountStates value through the SetMountState hook. It reports Off after
/// Init, release, unmount and reset, OffButDrag after a press, and On once a trigger is recorded.
/// Each report follows the base call, and the hook does nothing until a subclass overrides it.
/// </summary>
public class MountWithStates : Mount {
   protected override void Init() {
      base.Init();
      SetMountState(MountStates.Off);
   }
   
   public override void ActionDown(UnityEngine.Vector3 mousePosition, int index) {
      base.ActionDown(mousePosition, index);
      SetMountState(MountStates.OffButDrag);
   }

   public override void ActionUp(UnityEngine.Vector3 mousePosition) {
      base.ActionUp(mousePosition);
      SetMountState(MountStates.Off);
   }

   public override void OnMountedSilent(CharacterTrigger trigger) {
      base.OnMountedSilent(trigger);
      SetMountState(MountStates.On);
   }

   public override void OnUnMounted(CharacterTrigger ct) {
      base.OnUnMounted(ct);
      SetMountState(MountStates.Off);
   }

   protected virtual void SetMountState(MountStates s) {
      
   }

   public override void ResetState() {
      base.ResetState();
      SetMountState(MountStates.Off);
   }
}
