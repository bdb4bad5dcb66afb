/*
 * Animates the options screen away and hands control back to idle play. The robber sprite bounces
 * down first, and only when that finishes does the options container slide off the bottom and the
 * main scene sprites that were pushed aside slide back. A timed callback then ends the options
 * scene and switches to GSIdle.
 */
using System;
using Kraken.Core;
using Kraken.Core.Events;
using Kraken.Core.Audio;
using Kraken.Core.Graphics;
using Kraken.Core.Graphics.Animation;
using Kraken.Core.Graphics.Animation.Actions;
using Kraken.Core.GameLogic;
using Kraken.Core.GameLogic.States;
using Kraken.Core.Graphics.Sprites;
using Kraken.Core.Layout;
using Kraken.Core.Input;
using OpenTK;

namespace Game.Core.GameClasses.States.Options
{
	public class GSCloseOptionsMenu : TemplateState<GSCloseOptionsMenu>
	{
		protected override void OnEnter()
		{
			Game.StatePrinter.Text = StateName;
			Game.OptionsScene.Advert?.Dispose();
			MultiAnimSprite optionsRobber = Game.OptionsScene.OptionsRobber;
			AnimationController.AddBouncingOffsetAction(optionsRobber, 50, 0.3f,
				optionsRobber.Offset, optionsRobber.Offset + new Vector2(0, 500), default(TAction.EndBehaviour), () =>
				{
					// The drop is the window height plus the robber's height, so the container
					// moves past the bottom edge by more than a full screen.
					Container container = Game.OptionsScene.OptionsContainer;
					AnimationController.AddTranslatableOffsetAction(container, container.Offset,
						container.Offset + new Vector2(0, GraphicsManager.GetWindow(0).GetHeight() + Game.OptionsScene.OptionsRobber.Height), 0.65f);
					BringBackMovedOptionsScreenSprites();
				});

			Game.MainScene.OptionsBackButton.InputEnabled = false;

			Game.MainScene.OptionsButton.State = Button.ButtonState.DISABLED;
			Game.MainScene.OptionsButton.InputEnabled = true;
			Game.MainScene.OptionsButton.Visible = true;
			Game.MainScene.OptionsBackButton.Visible = false;
		}

		private void BringBackMovedOptionsScreenSprites()
		{
			foreach (GameObject obj in Game.MainScene.MoveUpSprites)
			{
				AnimationController.AddTranslatableOffsetAction(obj, obj.Offset,
					obj.Offset - Game.MainScene.OptionsOffScreenMoveMod, Game.MainScene.OptionsOffScreenTime);
			}

			// These sprites move along the other axis because X and Y of the move modifier are
			// swapped: a modifier of (0, 300) subtracts (300, 0) from the offset.
			foreach (GameObject obj in Game.MainScene.MoveLeftSprites)
			{
				AnimationController.AddTranslatableOffsetAction(obj, obj.Offset,
					obj.Offset - new Vector2(Game.MainScene.OptionsOffScreenMoveMod.Y, Game.MainScene.OptionsOffScreenMoveMod.X),
					Game.MainScene.OptionsOffScreenTime);
			}
			// Waiting 1.2 times the slide time (for example 0.6 s for a 0.5 s slide) lets the
			// slides finish before the options scene is ended.
			new TimedCallback(TimeSpan.FromSeconds(Game.MainScene.OptionsOffScreenTime * 1.2f), () =>
			{
				Game.EndOptionsScene();
				SetNextGameState(GSIdle.Instance);
			});
		}
	}
}
