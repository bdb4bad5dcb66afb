/*
 * Switches the game into free spins. The free-spins counter is reset to the awarded count, and the
 * normal background and reel overlay cross-fade to their free-spins versions over
 * FADE_TO_FREESPINS. When the overlay fade completes, the round model moves into free spins, the
 * start button is enabled and GSFreespinsWaitInput is set as the next state.
 */
using Game.Core.GameClasses.Objects.Achievements;
using Kraken.Core.Graphics.Animation;
using Kraken.Core.Graphics.Animation.Actions;
using Kraken.Core.GameLogic.States;
using Kraken.Core.Input;
using Kraken.Core.Social;

namespace Game.Core.GameClasses.States.Freespins
{
    public class GSFreespinsStart : TemplateState<GSFreespinsStart>
    {
        private const float FADE_TO_FREESPINS = 0.2f;

        protected override void OnEnter()
        {
            Game.StatePrinter.Text = StateName;
            Game.MainScene.LogoAnimation.EndBehaviour = Kraken.Core.Graphics.Sprites.AnimSprite.EndAnimBehaviour.DISAPPEAR;

            // Resetting before ChangeValueBy makes the counter show exactly this spin's awarded
            // count, whatever the pick state added to it.
            Game.MainScene.FreespinsCurrencyField.Reset();
            Game.MainScene.FreespinsCurrencyField.ChangeValueBy(Game.GameController.CurrentRoundModel.CurrentSpin.FreeSpinsData.NumberOfSpins, true);
            Game.MainScene.FreespinsBackground.Visible = true;
            AnimationController.AddAlphaAction(Game.MainScene.GameBackground, 1f, 0f, FADE_TO_FREESPINS);
            AnimationController.AddAlphaAction(Game.MainScene.FreespinsBackground, 0f, 1f, FADE_TO_FREESPINS);
            Game.MainScene.BackgroundController.EnterFreespins(FADE_TO_FREESPINS);

            Game.MainScene.FreespinsReelOverlay.Visible = true;
            AnimationController.AddAlphaAction(Game.MainScene.ReelOverlay, 1f, 0f, FADE_TO_FREESPINS);
            AnimationController.AddAlphaAction(Game.MainScene.FreespinsReelOverlay, 0f, 1f, FADE_TO_FREESPINS, TAction.AnimType.LINEAR,
            () =>
            {
                Game.GameController.CurrentRoundModel.MoveToFreeSpins(true);

                Game.MainScene.StartButton.State = Button.ButtonState.NORMAL;
                Game.MainScene.StartButton.InputEnabled = true;

                SetNextGameState(GSFreespinsWaitInput.Instance);
            });
        }

        protected override void OnExit()
        {
            // The ten-freespins achievement advances by one on every exit.
            SocialManager.IncrementAchievementProgress(Achievements.TenFreespins, 1);
            base.OnExit();
        }
    }
}
