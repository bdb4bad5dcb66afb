/*
 * Waits for the press that starts the next free spin, with GSSpinning set as the following state.
 * A press, a start button already disabled on entry, or active autoplay each take one from the
 * free-spins counter and set _EndState, which IsComplete reports.
 */
using System;
using Kraken.Core.Audio;
using Kraken.Core.GameLogic.States;
using Kraken.Core.Input;
using Kraken.Core.Platform.Analytics;

namespace Game.Core.GameClasses.States.Freespins
{
    public class GSFreespinsWaitInput : TemplateState<GSFreespinsWaitInput>
    {
        private bool _EndState;

        protected override void OnEnter()
        {
            Game.StatePrinter.Text = StateName;
            _EndState = false;

            AnalyticsManager.SetGameState("Freespins-Pick");

            if (!AudioManager.IsAudioPlaying("FreespinsMusic"))
            {
                AudioManager.PlayAudio("FreespinsMusic", -1);
            }

            SetNextGameState(GSSpinning.Instance);
            if (Game.MainScene.StartButton.State == Button.ButtonState.DISABLED)
            {
                StartFreespins(null);
            }
            Game.MainScene.StartButton.OnRelease += StartFreespins;
        }

        public override void Update(TimeSpan timeSinceUpdate)
        {
            base.Update(timeSinceUpdate);

            // Under autoplay, one spin is taken on the first update only, and _EndState stops any
            // further decrements from Update.
            if (!Game.GameController.AutoplayActive || _EndState) return;

            Game.MainScene.FreespinsCurrencyField.ChangeValueBy(-1, true);

            _EndState = true;
        }

        protected void StartFreespins(Button btn)
        {
            // Presses that arrive while this state is not active are ignored; OnExit also detaches
            // this handler.
            if(!GameStateService.IsGameStateActive(this))
                return;
            Game.MainScene.FreespinsCurrencyField.ChangeValueBy(-1, true);

            _EndState = true;
        }

        public override bool IsComplete() => _EndState;

        protected override void OnExit()
        {
            Game.MainScene.StartButton.OnRelease -= StartFreespins;
            base.OnExit();
        }
    }
}
