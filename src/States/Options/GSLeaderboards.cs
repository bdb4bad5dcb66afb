/*
 * Shows the leaderboard scene from the options menu. Entry creates the scene and hands the back
 * button to ExitLeaderBoard. A back press hides the loading popup and fades the scene out, and
 * then BackToOptions disposes the scene and returns to the options menu input state.
 */
using Game;
using Game.Core.GameClasses.Scenes;
using Kraken.Core.GameLogic.States;
using Kraken.Core.Platform.Analytics;
using Kraken.Core.Input;

namespace Game.Core.GameClasses.States.Options
{
	public class GSLeaderboards : TemplateState<GSLeaderboards>
	{
		private SLeaderboardScene _Scene;

		protected override void OnEnter()
		{
			Game.StatePrinter.Text = StateName;
			AnalyticsManager.SetGameState("Leaderboards");
			_Scene = new SLeaderboardScene();
			Game.MainScene.OptionsBackButton.OnRelease += ExitLeaderBoard;
			Game.MainScene.OptionsBackButton.InputEnabled = true;
			Game.MainScene.OptionsBackButton.State = Button.ButtonState.STANDARD;
			Game.MainScene.StartButton.State = Button.ButtonState.DISABLED;
			Game.MainScene.StartButton.InputEnabled = false;

		}

		private void ExitLeaderBoard(Button butt)
		{
			if (!IsGameStateActive())
			{
				return;
			}
			_Scene.LoadingPopup.Visible = false;
			_Scene.FadeOut(BackToOptions);
		}

		private void BackToOptions()
		{
			_Scene?.Dispose();
			SetNextGameState(GSInputOptionsMenu.Instance);
		}

		protected override void OnExit()
		{
			// Only the handler is removed here; the back button's enabled state is left for the
			// next state to set.
			Game.MainScene.OptionsBackButton.OnRelease -= ExitLeaderBoard;
			base.OnExit();
		}
	}
}
