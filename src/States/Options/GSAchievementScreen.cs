/*
 * Runs the achievements screen inside the options menu. On entry it builds the achievements scene,
 * hands the shared back button to ExitAchievements and locks the start button. A back press fades
 * the scene out, disposes it and returns to the options menu input state, and OnExit removes the
 * handler so repeated visits do not stack it.
 */
using Game;
using Game.Core.GameClasses.Scenes;
using Kraken.Core.GameLogic.States;
using Kraken.Core.Platform.Analytics;
using Kraken.Core.Input;

namespace Game.Core.GameClasses.States.Options
{
	public class GSAchievementScreen : TemplateState<GSAchievementScreen>
	{
		private SAchievementScene _Scene;

		protected override void OnEnter()
		{
			Game.StatePrinter.Text = StateName;
			AnalyticsManager.SetGameState("Achievements");
			_Scene = new SAchievementScene();

			Game.MainScene.OptionsBackButton.State = Button.ButtonState.STANDARD;
			Game.MainScene.OptionsBackButton.InputEnabled = true;
			Game.MainScene.OptionsBackButton.OnRelease += ExitAchievements;

			Game.MainScene.StartButton.State = Button.ButtonState.DISABLED;
			Game.MainScene.StartButton.InputEnabled = false;

		}

		protected void ExitAchievements(Button butt)
		{
			// Presses that arrive while this state is not the active one are ignored.
			if (!IsGameStateActive())
			{
				return;
			}
			_Scene.FadeOut(() =>
			{
				_Scene?.Dispose();
				SetNextGameState(GSInputOptionsMenu.Instance);
			});
		}

		protected override void OnExit()
		{
			Game.MainScene.OptionsBackButton.State = Button.ButtonState.DISABLED;
			Game.MainScene.OptionsBackButton.InputEnabled = false;
			Game.MainScene.OptionsBackButton.OnRelease -= ExitAchievements;

			base.OnExit();
		}


	}
}
