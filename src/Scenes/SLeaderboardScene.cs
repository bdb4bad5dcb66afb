/*
 * Shows a popup scene that lists leaderboard rows, each with a position, a player name and a
 * score. The constructor shows a loading popup and then gets entries in one of two ways. In
 * Android_Test mode it builds rows at once from three fixed sample entries. In every other mode it
 * asks SocialManager for up to 25 entries and passes CreateLeaderboardElements as the callback.
 * That callback builds one clipped container per entry while holding GameCore.Lock and a static
 * lock, and the scene fades in from transparent over a quarter second.
 */
using Game.Core.GameClasses.Objects;
using Kraken.Core.Assets;
using Kraken.Core.Graphics.Animation;
using Kraken.Core.Graphics.Animation.Actions;
using Kraken.Core.GameLogic;
using Kraken.Core.Graphics.Sprites;
using Kraken.Core.Layout;
using Kraken.Core.Social;
using OpenTK;

namespace Game.Core.GameClasses.Scenes
{
    public class SLeaderboardScene: SPopupScene
    {
        /// <summary>
        /// Cleared by CreateLeaderboardElements when rows are built, and set to true in the
        /// constructor after the entry request has been issued.
        /// </summary>
        private bool _Loading;

        /// <summary>
        /// Static, so row building is serialised across every instance of this scene, not just
        /// within one.
        /// </summary>
        private static readonly object _LockingObject = new object();
        public readonly PopupMessage LoadingPopup;

        public SLeaderboardScene()
        {
            // Visible from construction until CreateLeaderboardElements hides it once entries
            // arrive.
            LoadingPopup = new PopupMessage("Loading") {Visible = true};

            // The platform leaderboard button is only created in the Android_Premium and
            // Android_Free modes, so GameCenterButton is only set up in those modes.
            if(GameCore.CurrentGameMode == GameCore.GameMode.Android_Premium || GameCore.CurrentGameMode == GameCore.GameMode.Android_Free)
            {
                CreateGameCenterButton();
                GameCenterButton.OnRelease += OnGameCenterRelease;
            }

            if(GameCore.CurrentGameMode == GameCore.GameMode.Android_Test)
            {
                // In test mode the rows are built synchronously here with no SocialManager call,
                // so CreateLeaderboardElements runs before _Loading is assigned below.
                CreateLeaderboardElements(new[]
                {
                    new LeaderBoardEntry { PlayerName = "Alex Sample", Position = 1, Score = 11684300 },
                    new LeaderBoardEntry { PlayerName = "Jordan Example-Tester", Position = 2, Score = 7000 },
                    new LeaderBoardEntry { PlayerName = "Robin", Position = 3, Score = 2359 }
                });
            }
            else
            {
                // Asks for 25 entries and registers CreateLeaderboardElements as the callback, so
                // row building happens whenever SocialManager delivers the result rather than
                // during this call.
                SocialManager.GetLeaderboardEntrys("LEADERBOARD_ID_PLACEHOLDER", "GAME_CENTER_LEADERBOARD_ID_PLACEHOLDER", CreateLeaderboardElements, 25);
            }

            _Loading = true;

            // Starts fully transparent so the alpha action below can fade the scene in.
            Alpha = 0;

            // Animates alpha from 0 to 1 over 0.25 seconds, once. Only in Android_Premium mode
            // does the completion callback show the button and enable its input.
            AnimationController.AddAlphaAction(this, 0, 1, 0.25f, TAction.AnimType.Once, () =>
                {
                    var gameMode = GameCore.CurrentGameMode;
                    if (gameMode == GameCore.GameMode.Android_Premium)
                    {
                        GameCenterButton.Visible = true;
                        GameCenterButton.InputEnabled = true;
                    }
                });
        }

        /// <summary>
        /// Builds the visible rows for the given entries; a null array is treated as zero entries
        /// and still creates an empty container list.
        /// </summary>
        private void CreateLeaderboardElements(LeaderBoardEntry[] entries)
        {
            // GameCore.Lock is taken before the static object lock, and GameCore.UnLock is called
            // just before that lock is released.
            GameCore.Lock();

            lock (_LockingObject)
            {
                _Loading = false;
                LoadingPopup.Visible = false;

                // A null array gives 0 here, so the loop below never indexes into entries.
                int entryCount = entries?.Length ?? 0;
                const int heightPadding = 110;

                // Creates one container per entry, so that _ContainerList.Containers[i] lines up
                // with entries[i] in the loop.
                CreateContainerList("LeaderboardList-", 2, entryCount, 1837, 785, heightPadding);

                for (int i = 0; i < entryCount; i++)
                {
                    var container = _ContainerList.Containers[i];
                    var elementBg = new Sprite(LayoutOrders.GetZValue("PopupElement"),
                                               TextureManager.GetTexture("Graphics/OptionsMenu/PopupMenu/Popup_Item_on.png"))
                    {
                        ParentAnchor = container.TopLeftAnchor, ClipperState = true
                    };

                    elementBg.Visible = true;
                    // Clips each row to the list's anchor and size, so parts of a row outside the
                    // list area are not drawn; every text element below uses the same bounds.
                    elementBg.ClipperBounds = new Vector4(_ContainerList.ParentAnchor.X,
                                                          _ContainerList.ParentAnchor.Y,
                                                          _ContainerList.Width,
                                                          _ContainerList.Height);
                    var elementBgT = elementBg;
                    AddObjectToScene(elementBgT);
                    if (entries != null)
                    {
                        // The position number is centred 65 units in from the container's left
                        // edge and 5 down, at 0.8 scale.
                        var elementIndex = new TextPrinter(LayoutOrders.GetZValue("PopupElementTitle"), "Graphics/Fonts/OutlinedFont")
                                           {
                                               ParentAnchor = container.TopLeftAnchor,
                                               XOffset = 65,
                                               YOffset = 5,
                                               Scale = 0.8f,
                                               HorizontalAlign = Sprite.HorizontalAlignment.Centre,
                                               Text = entries[i].Position.ToString(),
                                               ClipperState = true,
                                               ClipperBounds = new Vector4(_ContainerList.ParentAnchor.X,
                                                                           _ContainerList.ParentAnchor.Y,
                                                                           _ContainerList.Width,
                                                                           _ContainerList.Height)
                                           };
                        elementIndex.Visible = true;

                        var elementIndexText = elementIndex;
                        AddObjectToScene(elementIndexText);

                        // The name sits in a 435-wide container spanning the full row height, and
                        // its name comes from the position text's Name.
                        var nameContainer = new Container(string.Format("Name-Container-{0}", elementIndexText.Name),
                                                               container.TopLeftAnchor,
                                                               435,
                                                               container.Height,
                                                               135);
                        AddObjectToScene(nameContainer);

                        // The player name is vertically centred inside nameContainer at 0.6 scale.
                        var nameText = new TextPrinter(LayoutOrders.GetZValue("PopupElementTitle"),
                                                            "Graphics/Fonts/OutlinedFont")
                                       {
                                           TextContainer = nameContainer,
                                           Scale = 0.6f,
                                           VerticalAlign = Sprite.VerticalAlignment.Centre,
                                           Text = entries[i].PlayerName
                                       };
                        nameText.Visible = true;
                        nameText.ClipperState = true;
                        nameText.ClipperBounds = new Vector4(_ContainerList.ParentAnchor.X,
                                                             _ContainerList.ParentAnchor.Y,
                                                             _ContainerList.Width,
                                                             _ContainerList.Height);
                        var elementNameText = nameText;
                        AddObjectToScene(elementNameText);

                        // The score container is 228 wide and 20 shorter than the row, and its
                        // name is also taken from the position text's Name.
                        var scoreContainer = new Container(string.Format("Score-Container-{0}", elementIndexText.Name),
                                                                container.TopLeftAnchor,
                                                                228,
                                                                container.Height - 20,
                                                                619,
                                                                10);
                        AddObjectToScene(scoreContainer);

                        // The score is right-aligned and vertically centred inside scoreContainer,
                        // so numbers of different lengths line up on their right edge.
                        var scoreText = new TextPrinter(LayoutOrders.GetZValue("PopupElementTitle"), "Graphics/Fonts/OutlinedFont")
                                        {
                                            TextContainer = scoreContainer,
                                            ClipperState = true,
                                            ClipperBounds = new Vector4(_ContainerList.ParentAnchor.X,
                                                                        _ContainerList.ParentAnchor.Y,
                                                                        _ContainerList.Width,
                                                                        _ContainerList.Height),
                                            HorizontalAlign = Sprite.HorizontalAlignment.Right,
                                            VerticalAlign = Sprite.VerticalAlignment.Centre,
                                            Text = entries[i].Score.ToString()
                                        };
                        scoreText.Visible = true;
                        var elementScoreText = scoreText;
                        AddObjectToScene(elementScoreText);
                    }
                }
                // Releases GameCore.Lock while still inside the static lock, the reverse of the
                // order in which the two were taken.
                GameCore.UnLock();
            }
        }

        /// <summary>
        /// Static because it uses no instance state; pressing the button just opens the platform's
        /// own leaderboard view.
        /// </summary>
        private static void OnGameCenterRelease(Kraken.Core.Input.Button button)
        {
            SocialManager.ShowPlatformLeaderboards();
        }

        public override void Dispose()
        {
            // The loading popup is disposed here, before the base scene's cleanup runs.
            LoadingPopup?.Dispose();
          
            base.Dispose();
        }
    }
}
