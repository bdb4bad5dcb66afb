/*
 * Builds the achievements popup. It makes one row for each entry in Achievements.AllAchievements,
 * and each row has an icon, a bar and a name. Every row starts in the grey "off" look and switches
 * to the "on" textures and white text once the achievement's first target level is reached. On
 * Google Play Game Services or Apple Game Center it also adds a button that opens the platform's
 * own achievement view. The popup fades in from alpha 0. Only when that fade ends are the back
 * button and, on Google Play, the platform button made usable.
 */
using System;
using System.Linq;
using Game.Core.GameClasses.Objects.Achievements;
using Kraken.Core.Assets;
using Kraken.Core.GameLogic;
using Kraken.Core.GameLogic.States;
using Kraken.Core.Graphics;
using Kraken.Core.Graphics.Sprites;
using Kraken.Core.Graphics.Animation;
using Kraken.Core.Graphics.Animation.Actions;
using Kraken.Core.Input;
using Kraken.Core.Layout;
using OpenTK;
using Kraken.Core.Social;

namespace Game.Core.GameClasses.Scenes
{
	public class SAchievementScene : SPopupScene
	{
		public SAchievementScene()
		{
			CreateContainerList("AchievementList-", 2, Achievements.AllAchievements.Count, 1837, 785, 110);
			// The list was created with exactly as many rows as there are achievements, so
			// container iter and achievement iter describe the same row.
			for (int iter = 0; iter < _ContainerList.Containers.Count; ++iter)
			{
				Container container = _ContainerList.Containers[iter];
				Achievement achievement = Achievements.AllAchievements[iter];
				Sprite icon = new Sprite(LayoutOrders.GetZValue("PopupElement"), TextureManager.GetTexture("Graphics/OptionsMenu/PopupMenu/ACHIEVEMENT_ICON_OFF.png", true), 0, 0, true)
				              {
				              	ParentAnchor = container.TopLeftAnchor, 
								ClipperState = true,
								ClipperBounds = new Vector4(_ContainerList.ParentAnchor.X, _ContainerList.ParentAnchor.Y, _ContainerList.Width, _ContainerList.Height),
								Offset = new Vector2(20, 20),
								Visible = true
				              };

				AddObjectToScene(icon);
				Sprite bar = new Sprite(LayoutOrders.GetZValue("PopupElement"), TextureManager.GetTexture("Graphics/OptionsMenu/PopupMenu/Popup_Item_off.png", true), 0, 0, true)
				             {
				             	ParentAnchor = container.TopLeftAnchor, 
								ClipperState = true,
								ClipperBounds = new Vector4(_ContainerList.ParentAnchor.X, _ContainerList.ParentAnchor.Y, _ContainerList.Width, _ContainerList.Height),
								Visible = true
				             };

				AddObjectToScene(bar);
				TextPrinter name = new TextPrinter(LayoutOrders.GetZValue("PopupElementTitle"), "Graphics/Fonts/OutlinedFont")
				                   {
				                       ParentAnchor = container.TopLeftAnchor, 
										YOffset = 30,
										XOffset = 120,
										Scale = 0.45f,
										Visible = true
				                   };
				name.Colour = new Colour(0.55f, 0.55f, 0.55f);
				name.ClipperState = true;
				// Every element of a row is clipped to the container list's rectangle, like the
				// icon and bar above, so the parts that fall outside the list's area are cut off.
				name.ClipperBounds = new Vector4(_ContainerList.ParentAnchor.X, _ContainerList.ParentAnchor.Y, _ContainerList.Width, _ContainerList.Height);
				name.Text = achievement.Name;
				AddObjectToScene(name);
				// An achievement counts as unlocked when its first target value is among the
				// levels achieved. Only then are the text colour and both textures swapped.
				if (achievement.GetLevelsAchieved().Contains(achievement.TargetValues[0]))
				{
					name.Colour = Colour.White;
					bar.Texture = TextureManager.GetTexture("Graphics/OptionsMenu/PopupMenu/Popup_Item_on.png", true);
					icon.Texture = TextureManager.GetTexture("Graphics/OptionsMenu/PopupMenu/ACHIEVEMENT_ICON.png", true);
				}
			}

			if (GameCore.CurrentGameMode == GameCore.GameMode.GooglePlayGameServices ||
				GameCore.CurrentGameMode == GameCore.GameMode.AppleGameCenter)
			{
				CreateGameCenterButton();
				GameCenterButton.OnRelease += OnGameCenterRelease;
			}

			// The fade action below runs from 0 to 1, so the popup starts fully transparent.
			Alpha = 0;
			AnimationController.AddAlphaAction(this, 0.0f, 1.0f, 0.25f, TAction.AnimType.Linear, delegate ()
			{
				if (GameCore.CurrentGameMode == GameCore.GameMode.GooglePlayGameServices)
				{
					GameCenterButton.Visible = true;
					GameCenterButton.InputEnabled = true;
				}
				// The back button is re-enabled and put in the Up state only after the fade has
				// completed.
				Game.MainScene.OptionsBackButton.InputEnabled = true;
				Game.MainScene.OptionsBackButton.State = Button.ButtonState.Up;
			});
		}

		private static void OnGameCenterRelease(Button button)
		{
			SocialManager.ShowPlatformAchievements();
		}
		
		public override void Dispose()
		{
			base.Dispose();
			// GameCenterButton is cleared after base.Dispose, so the scene no longer holds the
			// button.
			GameCenterButton = null;
		}
	}
}
