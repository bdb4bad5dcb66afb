/*
 * Builds the options menu scene. It looks up the menu container, background, two multi-animation
 * sprites, the row anchors and eight buttons by their scene names. It restores the saved sound
 * level and gamble toggle, and places stacks of coin sprites beside the Facebook and Twitter
 * buttons; those coins are shown or hidden by the main scene's free-credit checks. After
 * construction, the Set… methods either re-run those checks or force all coins on or off. Dispose
 * writes the sound level back under the key the constructor read, and disposes the coins it
 * created.
 */
using System;
using System.Collections.Generic;
using Game.Core.GameClasses.Objects;
using Kraken.Core.Assets;
using Kraken.Core.Graphics.Sprites;
using Kraken.Core.GameLogic;
using OpenTK;
using Kraken.Core.Layout;
using Kraken.Core.Input;
using Kraken.Core.Events;
using Kraken.Core.Graphics.Animation;
using Kraken.Core.Graphics.Animation.Actions;
using Kraken.Core.GameLogic.Misc;
using Kraken.Core.Graphics;
using Kraken.Core.Platform;
using Kraken.Core.Platform.Objects;
using Kraken.Core.Social;

namespace Game.Core.GameClasses.Scenes
{
    public class SOptionsScene : Scene
    {
        /// <summary>
        /// Created in the constructor and hidden at once. The null-conditional Hide call lets this
        /// field stay null if the platform layer returns no view.
        /// </summary>
        public EmbeddedWebView Advert;

        public FreeCreditButton FreeCreditButton { get; set; }

        public Container OptionsContainer;
        public Sprite OptionsBackground;
        public MultiAnimSprite OptionsRobber;
        public MultiAnimSprite OptionsCopper;

        public Anchor TopRowAnchor;
        public Anchor BotRowAnchor;

        public readonly Button[] TopRowButtons;
        public readonly Button[] BotRowButtons;
        /// <summary>
        /// The eight buttons interleaved column by column, top row first: Store, Leaderboard, Help,
        /// Facebook, Twitter, Sound, Achievement, Gamble.
        /// </summary>
        public readonly Button[] AllRowButtons;

        public readonly Button StoreButton;
        public readonly Button HelpButton;
        public readonly Button TwitterButton;
        public readonly Button AchievementButton;
        public readonly Button GambleButton;
        public readonly Button SoundButton;
        public readonly Button FacebookButton;
        public readonly Button LeaderboardButton;

        /// <summary>
        /// 27 coins per button, from stacks of 4, 15 and 8 built in the constructor.
        /// </summary>
        public readonly List<Sprite> FacebookFreeCreditCoins;
        public readonly List<Sprite> TwitterFreeCreditCoins;

        public Vector2 FreeCreditStartingPos;


        public SOptionsScene()
            : base("OptionsScene")
        {
            Visible = true;

            // Whole seconds from 1970 to the local clock time (Convert.ToInt64 rounds to the
            // nearest), appended to the advert URL so the request changes from one second to the
            // next.
            var currentTime = Convert.ToInt64((DateTime.Now - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds);
            this.Advert = PalGateway.ActivePal.CreateAnEmbeddedWebView(new Uri("http://ads.example/admobileapp.php?pid=YOUR_PUBLISHER_ID&ord=" + currentTime), new Kraken.Core.Rect(0, 0, 1920, 105));
            this.Advert?.Hide();

            FreeCreditButton =
                new FreeCreditButton("Graphics/GameWide/Reelscreen/SYMS/SYM_FREE_SPIN/",
                                    "SYM_FREE_SPINS_CLOSED.png",
                                    "SYM_FREE_SPINS_OPEN.png");

            OptionsContainer = Container.GetContainerByName("OptionsMenuContainer");
            OptionsContainer.Position += Game.RootScreenOffset;

            OptionsBackground = GetSpriteFromScene("OptionsBackground");
            OptionsRobber = (MultiAnimSprite)GetObjectFromScene("OptionsRobber");
            OptionsRobber.ScaleOriginPercent = new Vector2(0.5f, 0.5f);
            OptionsCopper = (MultiAnimSprite)GetObjectFromScene("OptionsCopper");
            OptionsCopper.ScaleOriginPercent = new Vector2(0.5f, 0.5f);

            TopRowAnchor = Anchor.GetAnchorByName("TopYOptionsRow");
            BotRowAnchor = Anchor.GetAnchorByName("BotYOptionsRow");

            StoreButton = GetButtonFromScene("StoreButton");
            HelpButton = GetButtonFromScene("HelpButton");
            TwitterButton = GetButtonFromScene("TwitterButton");
            AchievementButton = GetButtonFromScene("AchievementsButton");
            LeaderboardButton = GetButtonFromScene("LeaderboardButton");
            FacebookButton = GetButtonFromScene("FacebookButton");
            // The scene object named SoundButton must be a VolumeControl or the cast below throws;
            // a missing SoundState value reads as level 0.
            SoundButton = GetButtonFromScene("SoundButton");
            ((VolumeControl)SoundButton).CurrentLevel = (VolumeControl.VolumeLevel)((int?)DataManager.GetGameValue("SoundState") ?? 0);
            GambleButton = GetButtonFromScene("GambleButton");
            // A missing GambleState counts as false, which gives Down at half alpha; true gives Up
            // at full alpha.
            bool? gambleState = (bool?)DataManager.GetGameValue("GambleState");
            GambleButton.State = gambleState ?? false ? Button.ButtonState.Up : Button.ButtonState.Down;
            GambleButton.Alpha = gambleState ?? false ? 1 : 0.5f;

            FacebookFreeCreditCoins = new List<Sprite>();
            // Button offset plus sprite size gives one corner of the button; each stack is placed
            // by subtracting a fixed vector from that corner.
            var fCoinOffset = FacebookButton.Offset + FacebookButton.CurrentSprite.Size;
            FacebookFreeCreditCoins.AddRange(CreateCoinStack(FacebookButton.ParentAnchor, fCoinOffset - new Vector2(38, 5), 4));
            FacebookFreeCreditCoins.AddRange(CreateCoinStack(FacebookButton.ParentAnchor, fCoinOffset - new Vector2(60, 13), 15));
            FacebookFreeCreditCoins.AddRange(CreateCoinStack(FacebookButton.ParentAnchor, fCoinOffset - new Vector2(20, 20), 8));

            TwitterFreeCreditCoins = new List<Sprite>();
            var tCoinOffset = TwitterButton.Offset + TwitterButton.CurrentSprite.Size;
            TwitterFreeCreditCoins.AddRange(CreateCoinStack(TwitterButton.ParentAnchor, tCoinOffset - new Vector2(38, 5), 4));
            TwitterFreeCreditCoins.AddRange(CreateCoinStack(TwitterButton.ParentAnchor, tCoinOffset - new Vector2(60, 13), 15));
            TwitterFreeCreditCoins.AddRange(CreateCoinStack(TwitterButton.ParentAnchor, tCoinOffset - new Vector2(20, 20), 8));

            // Each coin calls the main scene again, so Game.MainScene must already exist when this
            // scene is built.
            foreach (var coin in FacebookFreeCreditCoins)
            {

                coin.Visible = Game.MainScene.CheckFacebookButtonFreeCredit();
            }

            foreach (var coin in TwitterFreeCreditCoins)
            {

                coin.Visible = Game.MainScene.CheckTwitterButtonFreeCredit();
            }

            TopRowButtons = new[] { StoreButton, HelpButton, TwitterButton, AchievementButton };
            BotRowButtons = new[] { LeaderboardButton, FacebookButton, SoundButton, GambleButton };

            // Both rows must have the same length: j steps through one row while i fills two slots
            // per step.
            AllRowButtons = new Button[TopRowButtons.Length + BotRowButtons.Length];
            for (int i = 0, j = 0; i < AllRowButtons.Length; i += 2, j++)
            {
                AllRowButtons[i] = TopRowButtons[j];
                AllRowButtons[i + 1] = BotRowButtons[j];
            }
        }

        /// <summary>
        /// Sets every coin on both buttons to vis, ignoring the main scene's checks.
        /// SetTwitterFreeCreditVisibilty and SetFacebookFreeCreditVisibility re-apply those checks.
        /// </summary>
        public void SetFreeCreditVisible(bool vis)
        {
            var creditSprites = new List<Sprite>();
            creditSprites.AddRange(FacebookFreeCreditCoins);
            creditSprites.AddRange(TwitterFreeCreditCoins);
            foreach (var sprite in creditSprites)
            {
                sprite.Visible = vis;
            }
        }

        public void SetTwitterFreeCreditVisibilty()
        {
            foreach (var coin in TwitterFreeCreditCoins)
            {
                coin.Visible = Game.MainScene.CheckTwitterButtonFreeCredit();
            }
        }

        public void SetFacebookFreeCreditVisibility()
        {
            foreach (var coin in FacebookFreeCreditCoins)
            {
                coin.Visible = Game.MainScene.CheckFacebookButtonFreeCredit();
            }
        }

        /// <summary>
        /// Coins are spaced 6 units apart and the stack ends at offset. For stackSize 4 and offset
        /// y = Y, the list holds coins at Y-18, Y-12, Y-6 and Y, in that order. A zero or negative
        /// size gives an empty list.
        /// </summary>
        private List<Sprite> CreateCoinStack(Anchor anchor, Vector2 offset, int stackSize)
        {
            var list = new List<Sprite>();
            var tempVec = offset - new Vector2(0,6*stackSize);
            for (var i = stackSize - 1; i >= 0; i--)
            {
                tempVec += new Vector2(0, 6);
                list.Add(CreateSingleCoin(anchor, tempVec));
            }
            return list;
        }

        /// <summary>
        /// Each coin is a new sprite hung on the button's parent anchor, so it moves with that
        /// anchor, and is drawn at the OptionsText depth.
        /// </summary>
        private Sprite CreateSingleCoin(Anchor anchor, Vector2 offset)
        {
            return new Sprite(TextureManager.GetTexture("Graphics/GameWide/Reelscreen/Coin.png"))
            {
                ParentAnchor = anchor,
                Offset = offset,
                VerticalAlign = Sprite.VerticalAlignment.Middle,
                HorizontalAlign = Sprite.HorizontalAlignment.Centre,
                Z = LayoutOrders.GetZValue("OptionsText")
            };
        }

        public override void Update(TimeSpan timeSinceLastUpdate)
        {
        }

        /// <summary>
        /// Saves the sound level under the key the constructor reads, so it comes back when the
        /// scene is rebuilt. The coins are disposed and both lists emptied before base.Dispose
        /// runs.
        /// </summary>
        public override void Dispose()
        {
            DataManager.SetGameValue("SoundState", (int)((VolumeControl)SoundButton).CurrentLevel);
            FreeCreditButton?.Dispose();

            foreach (var coin in FacebookFreeCreditCoins)
            {
                coin.Dispose();
            }
            FacebookFreeCreditCoins.Clear();

            foreach (var coin in TwitterFreeCreditCoins)
            {
                coin.Dispose();
            }
            TwitterFreeCreditCoins.Clear();
            base.Dispose();
        }
    }
}
