/*
 * Runs while the help scene is open. The stake buttons work only during this state, and autoplay
 * is hidden. A back press fades the options scene in and fades the help scene out, then disposes
 * the help scene and returns to GSInputOptionsMenu.
 */
using Game.Core.GameClasses.Scenes;
using Kraken.Core.GameLogic.States;
using Kraken.Core.Graphics.Animation;
using Kraken.Core.Input;
using Kraken.Core.Platform.Analytics;

namespace Game.Core.GameClasses.States.Options.HelpPages
{
    public class GSHelpPageOpen : TemplateState<GSHelpPageOpen>
    {
        protected override void OnEnter()
        {
            Game.StatePrinter.Text = this.StateName;

            Game.MainScene.StakeUpButton.OnRelease += Game.MainScene.OnStakeUp;
            Game.MainScene.StakeDownButton.OnRelease += Game.MainScene.OnStakeDown;
            Game.MainScene.CheckStakeBounds();
            // The help scene has faded autoplay out; hidden, it cannot be switched on unseen.
            Game.MainScene.AutoplayButton.Visible = false;

            Game.MainScene.OptionsBackButton.OnRelease += BackToOptionScreen;
        }

        protected void BackToOptionScreen(Button butt)
        {
            // Releases that arrive while another state is active are ignored.
            if (!GameStateService.IsGameStateActive(this))
                return;

            // Unhooking first means a second release during the fade does nothing.
            Game.MainScene.OptionsBackButton.OnRelease -= BackToOptionScreen;

            AnimationController.AddAlphaAction(Game.OptionsScene, 0, 1, 0.5f); //Fade in.
            // The help scene is disposed and cleared only after its fade completes; then the
            // options input state takes over.
            Game.HelpScene.Fade(false, () =>
            {
                Game.HelpScene?.Dispose();
                Game.HelpScene = null;

                this.SetNextGameState(GSInputOptionsMenu.Instance);
            });
        }

        protected override void OnExit()
        {
            Game.MainScene.StakeUpButton.OnRelease -= Game.MainScene.OnStakeUp;
            Game.MainScene.StakeDownButton.OnRelease -= Game.MainScene.OnStakeDown;
            Game.MainScene.AutoplayButton.Visible = true;

            base.OnExit();
        }
    }
}
