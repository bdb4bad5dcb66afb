/*
 * Runs once at startup to recover from an interrupted game and to load saved achievement counts.
 * It makes the main scene visible. If a positive LostCredit value is stored (GSSpinning writes the
 * round's pre-gamble win there), it locks every button and shows a message box. Releasing the box
 * pays the credit through the active PAL, spawns coins, clears the stored value, and slides the
 * box away before moving to GSIdle. Without such a value it goes straight to GSIdle. OnExit
 * re-enables the buttons and resets or advances startup achievements.
 */
using System;

using Game.Core.GameClasses.Objects;
using Game.Core.GameClasses.Objects.Achievements;
using Game.Core.GameClasses.Scenes;
using Kraken.Core;
using Kraken.Core.Assets;
using Kraken.Core.Input;
using Kraken.Core.Layout;
using Kraken.Core.Platform;
using Kraken.Core.GameLogic;
using Kraken.Core.Graphics.Animation;
using Kraken.Core.Graphics.Animation.Actions;
using Kraken.Core.Social;

using OpenTK;
using Kraken.Core.Graphics.Sprites;
using Vector4 = OpenTK.Vector4;
using ButtonState = Kraken.Core.Input.Button.ButtonState;

namespace Game.Core.GameClasses.States
{
	public class GSInitialStart : TemplateState<GSInitialStart>
	{
		private InteruptMessageBox _Message;

		protected override void OnEnter()
		{
			((GameObject) Game.MainScene).Visible = true;
			
			object lostCredit = DataManager.GetGameValue("LostCredit");
			// Only a boxed long above zero counts as lost credit; a missing, zero or non-long
			// value goes straight to idle.
			if (lostCredit is long && ((long?) lostCredit) > 0)
			{
				Game.MainScene.EnableButtons(false);

				Game.MainScene.StartButton.State = ButtonState.IdlePressing;
				Game.MainScene.AutoplayButton.State = ButtonState.IdlePressing;
				Game.MainScene.StakeUpButton.State = ButtonState.IdlePressing;
				Game.MainScene.StakeDownButton.State = ButtonState.IdlePressing;
				Game.MainScene.OptionsButton.State = ButtonState.IdlePressing;

				Game.MainScene.StakeDownButton.Visible = false;
				Game.MainScene.StakeUpButton.Visible = false;

				// The boxed value is unwrapped to a long and then converted explicitly to
				// Currency.
				Currency credit = (Currency) (long)((long?)lostCredit);
				_Message = new InteruptMessageBox(credit);
				_Message.OnRelease += button =>
				{
					// The payout is wrapped in its own PAL game, with a start, a bank win and an
					// end.
					PalGateway.ActivePal.StartGame();
					PalGateway.ActivePal.NormalBankWin(credit, true);
					PalGateway.ActivePal.EndGame(null);
					
					Vector4 area = new OpenTK.Vector4(-30, -100, 30, -30);

					Cashbox.CreateCoins((int) (long) credit, _Message.Position + new OpenTK.Vector2(_Message.HitBoxWidth / 2, _Message.HitBoxHeight / 2), new OpenTK.Vector2(_Message.HitBoxWidth, _Message.HitBoxHeight), area, false);
					DataManager.SetGameValue("LostCredit", 0);
					// Moving to GSIdle waits until the slide-out animation finishes, and the box
					// then disposes itself.
					_Message.Dismiss(() => SetNextGameState(GSIdle.Instance));
				};
			}
			else
			{
				SetNextGameState(GSIdle.Instance);
			}

			// Pot win counts go into slots 0 to 2, for green, red and gold. Each missing stored
			// value becomes 0.
			Game.PreviouslyWonPots[0] = (int?) DataManager.GetGameValue("AchWonGreenPot") ?? 0;

			Game.PreviouslyWonPots[1] = (int?) DataManager.GetGameValue("AchWonRedPot") ?? 0;

			Game.PreviouslyWonPots[2] = (int?) DataManager.GetGameValue("AchWonGoldPot") ?? 0;

			foreach (var sym in Game.AchievementTrackedSymbolWins)
			{
				// Each tracked symbol reads its count from a key formed by appending the symbol to
				// "AchieveWon".
				Game.PreviouslyWonSymbols[sym] = (int?) DataManager.GetGameValue($"AchieveWon{sym}") ?? 0;
			}
		}

		protected override void OnExit()
		{
			Game.MainScene.EnableButtons(true);
			Game.MainScene.OptionsButton.State = ButtonState.IdleNormal;
			Game.MainScene.OptionsButton.InputEnabled = true;

			Game.MainScene.CheckStakeBounds();

			// Lose-streak and win-streak progress restart with every launch, and the first-launch
			// achievement gains one step.
			SocialManager.ResetProgress(Achievements.AlwaysLose);
			SocialManager.ResetProgress(Achievements.FiveConsecWin);
			SocialManager.IncrementAchievementProgress(Achievements.FirstLaunch, 1);

			base.OnExit();
		}


		/// <summary>
		/// A clickable box that shows the interrupted-game text centred inside a fixed 1760 by 793
		/// container.
		/// </summary>
		private class InteruptMessageBox : Button
		{
			private readonly TextPrinter _TextPrinter;
			private readonly Container _TextContainer;

			public string Text 
			{
				get { return _TextPrinter.Text; }
			}

			/// <summary>
			/// The text container follows the box at an offset of (35, 26), so moving the box moves
			/// the text with it.
			/// </summary>
			public override Vector2 Position
			{
				get { return base.Position; }
				set
				{
					base.Position = value;
					_TextContainer.Position = value + new Vector2(35, 26);
				}
			}

			public InteruptMessageBox(Currency credit) : base(LayoutOrders.GetZValue("CongratzMsgBox"), new Sprite(TextureManager.GetTexture("Graphics/GameWide/CongratzBox.png"), 0, 0, true))
			{
				// The container must exist before Position is assigned at the end of the
				// constructor, because the Position setter moves it.
				_TextContainer = new Container(null, Position.X + 35, Position.Y + 26, 1760, 793);
				TextPrinter tp = new TextPrinter(LayoutOrders.GetZValue("AboveMsgBox"), "Graphics/Fonts/OutlinedFont")
				{
					Text = $"Interrupted Game\nThe previous game was interrupted\nbefore all winnings were awarded so\nyou have been awarded\n{credit.ToString()}",
					TextContainer = _TextContainer,
					TextAlign = TextPrinter.TextAlignment.Center,
					VerticalAlign = Sprite.VerticalAlignment.Center,
					HorizontalAlign = Sprite.HorizontalAlignment.Center,
					Scale = 10
				};

				tp.Visible = true;
				_TextPrinter = tp;

				AddSprite(_TextPrinter);
				Position = new Vector2(41, 67);

				Visible = true;
			}

			public void Dismiss(Action finishAction)
			{
				InputEnabled = false;

				// Input is disabled first so the box cannot be released twice. It then slides 1000
				// units along Y over half a second, runs the callback and disposes itself.
				AnimationController.AddTranslatableAction(this, Position, Position + new Vector2(0, 1000), 0.5f, TAction.AnimType.Linear, TAction.AnimType.Linear, () =>
				{
					finishAction?.Invoke();
					Dispose();
				});
			}
		}
	}
}
