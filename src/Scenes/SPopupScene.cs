/*
 * Base for popup scenes. The constructor fetches the popup background sprite. Subclasses call
 * CreateContainerList to lay out containers at a named anchor, and may call CreateGameCenterButton
 * to add a mode-specific social button. Adding that button hides and disables the main scene's
 * autoplay button, and Dispose turns the autoplay button back on whether or not the button was
 * made. FadeOut fades the scene out, then runs the caller's action.
 */
using System;
using Kraken.Core.Layout;
using Kraken.Core.Graphics.Sprites;
using Kraken.Core.Assets;
using Game.Core.GameClasses.Objects;
using OpenTK;
using Kraken.Core.Graphics.Animation;
using Kraken.Core.Graphics.Animation.Actions;
using Kraken.Core.GameLogic;
using Kraken.Core.Interfaces;
using Kraken.Core.Input;

namespace Game.Core.GameClasses.Scenes
{
	public class SPopupScene : Scene
	{
		protected ContainerList _ContainerList;

		protected Sprite _PopupBackgroundSprite;

        #region Game Center Button

        public Button GameCenterButton;

        #endregion Game Center Button


        public SPopupScene()
            : base("PopupScene")
        {
            Visible = true;

            _PopupBackgroundSprite = this.GetSpriteFromScene("PopupSceneBackground");
        }

		/// <summary>
		/// Each call builds a new list at PopupListAnchor, with 0.12 separation and no top or
		/// bottom buffer. It adds the list to the scene and points _ContainerList at it.
		/// </summary>
		protected virtual void CreateContainerList(string prefix, int columns, int count, int width = 1837, int height = 785, int containerHeight = 110)
		{
			const float topAndBottomBuffer = 0;
			const float separation = 0.12f;

            _ContainerList = new ContainerList(Anchor.GetAnchorByName("PopupListAnchor"), width,
                                               height, containerHeight, columns, count, prefix,
                                               separation, topAndBottomBuffer);

			AddObjectToScene(_ContainerList);
		}

        protected void CreateGameCenterButton()
        {
            // Google mode uses the GooglePlay image nudged by (10, 15); every other mode uses the
            // other image at zero offset.
            string fileName = GameCore.CurrentGameMode == GameCore.GameMode.Google ? "GooglePlay.png" : "Game-Center-icon.png";

            Vector2 offset = GameCore.CurrentGameMode == GameCore.GameMode.Google ? new Vector2(10, 15) : Vector2.Zero;

            GameCenterButton = new Button(LayoutOrders.GetZValue("BottomBarBtn"),
                                          new Sprite(TextureManager.GetTexture(string.Format("Graphics/OptionsMenu/PopupMenu/{0}", fileName))),
                                          null,
                                          null,
                                          null,
                                          null,
                                          null)
                                {
                                    Visible = true,
                                    InputEnabled = true,
                                    ParentAnchor = Anchor.GetAnchorByName("PopupSocialButtonAnchor"),
                                    Offset = offset
                                };
            AddObjectToScene(GameCenterButton);

            // Stays hidden and disabled until Dispose restores it.
            Game.MainScene.AutoplayButton.Visible = false;
            Game.MainScene.AutoplayButton.InputEnabled = false;
        }

	    public void FadeOut(Action finishAction)
	    {
            // Fades alpha linearly from 1 to 0 over 0.25. In the callback, GameMode.None also
            // hides and disables the button if one exists, then finishAction runs if given.
            AnimationController.AddAlphaAction(this, 1, 0, 0.25f, TAction.AnimType.Linear, () =>
                {
                    if (GameCore.CurrentGameMode == GameCore.GameMode.None)
                    {
                        if (GameCenterButton != null)
                        {
                            GameCenterButton.Visible = false;
                            GameCenterButton.InputEnabled = false;
                        }
                    }
                    if (finishAction != null)
                    {
                        finishAction();
                    }
                });
	    }

        public override void Update(TimeSpan timeSinceLastUpdate)
        {
        }

        public override void Dispose()
        {
            base.Dispose();

            this.GameCenterButton = null;
            Game.MainScene.AutoplayButton.Visible = true;
            Game.MainScene.AutoplayButton.InputEnabled = true;
        }
	}
}
