/*
 * Opens the board with the robber's entrance and queues GSBoardWaitInput. It starts looping board
 * music and runs the robber from off screen to its layout spot over 0.8 seconds, then sets it
 * idle. The "let's go" text bounces down into place, and 0.3 seconds later it fades out while the
 * logo fades in over 0.5 seconds. LogoVisible turns true only when the logo fade ends, so
 * IsComplete holds this state until then. Leaving counts EnterBoard progress.
 */
using Game.Core.GameClasses.Objects.Achievements;
using Kraken.Core.Assets;
using Kraken.Core.Audio;
using Kraken.Core.Events;
using Kraken.Core.Social;
using Kraken.Core.Graphics.Animation;
using Kraken.Core.GameLogic.States;
using OpenTK;
using System;

namespace Game.Core.GameClasses.States.Board.Robber
{
    public class GSBoardSpawnRobber : TemplateState<GSBoardSpawnRobber>
    {
        private const float ROBBER_INITIAL_SPAWN = -150;

        bool LogoVisible;

        protected override void OnEnter()
        {
            Game.StatePrinter.Text = StateName;
            
            // Reset on every entry because the singleton instance is reused.
            LogoVisible = false;
            SetNextGameState(GSBoardWaitInput.Instance);

            AudioManager.PlayAudio("BoardMusic", -1, 1f, 1f, true);

            Game.BoardScene.Visible = true;

            // The goal is read before the robber is moved, so it is the robber's own layout
            // position.
            Vector2 goal = Game.BoardScene.Robber.BoardAnimations.Position;
            // Only x moves off screen, to -150. The y comes from the animations, so the run is
            // horizontal.
            Game.BoardScene.Robber.Position = new Vector2(ROBBER_INITIAL_SPAWN, Game.BoardScene.Robber.BoardAnimations.Y);
            Game.BoardScene.Robber.BoardAnimations.SetNextAnim("Run", true);
            Game.BoardScene.Robber.BoardAnimations.Playing = true;
            Game.BoardScene.Robber.Visible = true;

            AnimationController.AddTranslatableAction(
                Game.BoardScene.Robber,
                Game.BoardScene.Robber.Position,
                goal,
                0.8f,
                Kraken.Core.Graphics.Animation.Actions.TAction.AnimType.LINEAR,
                Kraken.Core.Graphics.Animation.Actions.TAction.AnimType.LINEAR,
                () =>
                {
                    Game.BoardScene.Robber.BoardAnimations.SetNextAnim("Idle", true);
                });

            Vector2 moveOffSetLetsGo = new Vector2(0, -1000);

            // The text starts 1000 units above its layout spot. A text at y 300 starts at y -700
            // and ends back at 300.
            Vector2 startPositionNewRound = Game.BoardScene.LetsGoText.Position + moveOffSetLetsGo;
            Vector2 endPositionNewRound = Game.BoardScene.LetsGoText.Position;

            Game.BoardScene.LetsGoText.Position = startPositionNewRound;
            Game.BoardScene.LetsGoText.Visible = true;
            
            Game.BoardScene.BoardLogo.Alpha = 0;
            Game.BoardScene.BoardLogo.Visible = true;

            // The 0.3 second wait and both fades start only after the bounce calls back.
            AnimationController.AddBouncingAction(Game.BoardScene.LetsGoText, 15, 0.3f, startPositionNewRound, endPositionNewRound, Kraken.Core.Graphics.Animation.Actions.TAction.EndBehaviour.CYCLE, () =>
            {
                new TimedCallback(TimeSpan.FromSeconds(0.3f), () =>
                {
                    AnimationController.AddAlphaAction(Game.BoardScene.LetsGoText, 1, 0, 0.5f);
                    AnimationController.AddAlphaAction(Game.BoardScene.BoardLogo, 0, 1, 0.5f, Kraken.Core.Graphics.Animation.Actions.TAction.AnimType.LINEAR, () =>
                    {
                        LogoVisible = true;
                    });
                });
            });
        }

        public override bool IsComplete()
        {
            return LogoVisible;
        }

        protected override void OnExit()
        {
            SocialManager.IncrementAchievementProgress(Achievements.EnterBoard, 1);
            base.OnExit();
        }
    }
}
