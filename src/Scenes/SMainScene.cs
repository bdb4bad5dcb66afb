/*
 * Builds and runs the main slot screen. The constructor looks up named objects in the scene, adds
 * the reelset, cashbox and background controller, and builds currency fields for winnings, free
 * spins and three progressive pots. It also creates five static physics boundaries in the shared
 * Game.PhysicsWorld. At runtime, the handlers for pot changes, autoplay and the stake buttons
 * update shared GameController state and the bottom-bar buttons. CheckStakeBounds is the gate that
 * enables or disables play by comparing the Cashbox's shown credit with the stake. Several methods
 * reach the scene through Game.MainScene rather than this. Dispose must undo the event
 * subscriptions and remove the fixtures, because both live on shared objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FarseerPhysics;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Dynamics.Contacts;
using Game.Core.GameClasses.Objects;
using Game.Core.GameClasses.Objects.BackgroundController;
using Game.Core.GameClasses.Objects.CurrencyField;
using Game.Core.GameClasses.Objects.Reels;
using Game.Core.GameClasses.States;
using Game.Core.GameClasses.Stats.Controllers;
using Game.Core.GameClasses.Stats.Data;
using Kraken.Core;
using Kraken.Core.Audio;
using Kraken.Core.GameLogic;
using Kraken.Core.GameLogic.Reels;
using Kraken.Core.GameLogic.States;
using Kraken.Core.Graphics;
using Kraken.Core.Graphics.Sprites;
using Kraken.Core.Input;
using Kraken.Core.Interfaces;
using Kraken.Core.Layout;
using Kraken.Core.Platform;
using Kraken.GameModel.Wins;
using OpenTK;

namespace Game.Core.GameClasses.Scenes
{
    public class SMainScene : Scene
    {
        /// <summary>
        /// Pixel-space boundary rectangles that the constructor converts with
        /// ConvertUnits.ToSimUnits. The two 10-wide, 4320-tall side walls sit at x = -5 and x =
        /// 1925, on either side of a span 1920 wide.
        /// </summary>
        private readonly Vector2 _LeftWallPos = new Vector2(-5, 0);
        private readonly Vector2 _LeftWallSize = new Vector2(10, 4320);
        private readonly Vector2 _RightWallPos = new Vector2(1920 + 5, 0);
        private readonly Vector2 _RightWallSize = new Vector2(10, 4320);

        /// <summary>
        /// Not readonly because the constructor shifts it by Game.RootScreenOffset before the
        /// ceiling fixture is created.
        /// </summary>
        private Vector2 _CeilingPos = new Vector2(1920 / 2, -50);

        private readonly Vector2 _CeilingSize = new Vector2(1920, 100);

        /// <summary>
        /// Also shifted in the constructor, but subtracting Game.RootScreenOffset, which is the
        /// opposite sign from the ceiling.
        /// </summary>
        public Vector2 BottomBarLeftPos = new Vector2(587, 997);
        public readonly Vector2 BottomBarLeftSize = new Vector2(1180, 166);
        public readonly Vector2 BottomBarRightPos = new Vector2(1600, 997);
        public readonly Vector2 BottomBarRightSize = new Vector2(624, 166);

        public bool StartOneGame { get; set; }

        public Vector2 OptionsOffScreenMoveMod = new Vector2(0, -500);
        public float OptionsOffScreenTime = 0.5f;

        /// <summary>
        /// Static Cat1 fixtures owned by this scene and removed from the physics world in Dispose.
        /// </summary>
        private readonly Fixture _BottomBarLeft;
        private readonly Fixture _BottomBarRight;
        private readonly Fixture _LeftWall;
        private readonly Fixture _RightWall;
        private readonly Fixture _Ceiling;

        public CopsReelset Reelset;
        public List<double> ReelStartSpinTimes;
        public TextPrinter CreditPrinter;
        public TextPrinter StakePrinter;
        public Button StartButton;
        public Button AutoplayButton;
        public Button StakeUpButton;
        public Button StakeDownButton;
        public Button OptionsButton;
        public Button OptionsBackButton;
        public Cashbox Cashbox;
        public CurrencyField WinningsCurrencyField;
        public Sprite WinningsBank;
        public WinlineDisplay WinlineDisplay;
        public AnimSprite LogoAnimation;
        public ProgressiveCurrencyField[] PotCurrencyFields;

        public Sprite GameBackground;

        public Sprite FreespinsBackground;
        public Sprite FreespinsBank;
        public CurrencyField FreespinsCurrencyField;
        public Sprite ReelOverlay;
        public Sprite FreespinsReelOverlay;
        public Sprite FreespinsBonusMessage;

        public List<Sprite> SwagBanks;
        public Sprite MainLogo;
        public Sprite ReelShadow;
        public AnimSprite ReelHighlight;
        public Vector2 ReelHighlightStartPos;

        public Sprite BottomBarBlank;
        public Sprite BottomBarMask;
        public Sprite StakePanel;

        internal BackgroundController BackgroundController;

        public List<GameObject> MoveUpSprites;
        public List<GameObject> MoveLeftSprites;

        public SMainScene() : base ("MainScene")
        {
            // A missing "GambleState" value comes back null and is treated as false.
            Boolean? gambleActive = (bool?) DataManager.GetGameValue ("GambleState");
            Game.GameController.GambleActive = gambleActive ?? false;

            Reelset = new CopsReelset
            {
                Visible = true
            };

            // The reelset is added to the scene first, then its teaser gets three symbol rules;
            // the 'G' rule also passes an array containing 4.
            AddObjectToScene (Reelset);

            Reelset.Teaser.TeaseSymbol ('R', 2);
            Reelset.Teaser.TeaseSymbol ('S', 2);
            Reelset.Teaser.TeaseSymbol ('G', 2, new int[] { 4 });

            CreditPrinter = GetTextPrinterFromScene ("MainCreditText");
            StakePrinter = GetTextPrinterFromScene ("StakeText");
            StartButton = GetButtonFromScene ("PlayBtn");
            StakeUpButton = GetButtonFromScene ("StakePlusBtn");
            StakeDownButton = GetButtonFromScene ("StakeMinusBtn");
            OptionsButton = GetButtonFromScene ("MenuBtn");
            OptionsBackButton = GetButtonFromScene ("OptionsBackButton");

            AutoplayButton = GetButtonFromScene ("AutoplayBtn");

            // Sprites that are null are skipped; every other autoplay sprite is centre-aligned.
            foreach (Sprite button in AutoplayButton.AllButtonSprites)
            {
                if (button != null)
                {
                    button.VerticalAlign = Sprite.VerticalAlignment.Center;
                    button.HorizontalAlign = Sprite.HorizontalAlignment.Center;
                }
            }

            // First() throws if the button has no sprites. The offset grows by half that sprite's
            // size, e.g. a 200×100 sprite adds (100, 50), to match the switch to centre alignment.
            Sprite defaultSprite = AutoplayButton.AllButtonSprites.First ();
            AutoplayButton.Offset += new Vector2 (defaultSprite.Size.X / 2f, defaultSprite.Size.Y / 2f);
            AutoplayButton.InputEnabled = true;

            WinningsCurrencyField = new CurrencyField (GetTextPrinterFromScene ("WinningBankText"), TimeSpan.FromSeconds (1.0));
            WinningsCurrencyField.SetContainer(Container.GetContainerByName("WinningBankContainer"));

            WinningsBank = GetSpriteFromScene ("WinningsBank");

            this.CreditPrinter.Text = PalGateway.ActivePal.GetCreditBank (true).ToString ();
            this.StakePrinter.Text = Game.GameController.StakeController.CurrentStake.ToString ();

            // These shifts must happen before the fixtures below read the positions; later changes
            // would not move the bodies.
            _CeilingPos += Game.RootScreenOffset;
            BottomBarLeftPos -= Game.RootScreenOffset;
            BottomBarRightPos -= Game.RootScreenOffset;

            // Each boundary is made static, stores itself as UserData so a contact's fixture
            // points back at the boundary, and is put in Cat1.
            _BottomBarLeft = Game.PhysicsWorld.CreateRectangle(ConvertUnits.ToSimUnits((Microsoft.Xna.Framework.Vector2)BottomBarLeftSize), ConvertUnits.ToSimUnits((Microsoft.Xna.Framework.Vector2)BottomBarLeftPos));
            _BottomBarLeft.Body.BodyType = BodyType.Static;
            _BottomBarLeft.UserData = _BottomBarLeft;
            _BottomBarLeft.CollisionCategories = Category.Cat1;

            _BottomBarRight = Game.PhysicsWorld.CreateRectangle(ConvertUnits.ToSimUnits((Microsoft.Xna.Framework.Vector2)BottomBarRightSize), ConvertUnits.ToSimUnits((Microsoft.Xna.Framework.Vector2)BottomBarRightPos));
            _BottomBarRight.Body.BodyType = BodyType.Static;
            _BottomBarRight.UserData = _BottomBarRight;
            _BottomBarRight.CollisionCategories = Category.Cat1;

            _LeftWall = Game.PhysicsWorld.CreateRectangle(ConvertUnits.ToSimUnits((Microsoft.Xna.Framework.Vector2)_LeftWallSize), ConvertUnits.ToSimUnits((Microsoft.Xna.Framework.Vector2)_LeftWallPos));
            _LeftWall.Body.BodyType = BodyType.Static;
            _LeftWall.UserData = _LeftWall;
            _LeftWall.CollisionCategories = Category.Cat1;

            _RightWall = Game.PhysicsWorld.CreateRectangle(ConvertUnits.ToSimUnits((Microsoft.Xna.Framework.Vector2)_RightWallSize), ConvertUnits.ToSimUnits((Microsoft.Xna.Framework.Vector2)_RightWallPos));
            _RightWall.Body.BodyType = BodyType.Static;
            _RightWall.UserData = _RightWall;
            _RightWall.CollisionCategories = Category.Cat1;

            _Ceiling = Game.PhysicsWorld.CreateRectangle(ConvertUnits.ToSimUnits((Microsoft.Xna.Framework.Vector2)_CeilingSize), ConvertUnits.ToSimUnits((Microsoft.Xna.Framework.Vector2)_CeilingPos));
            // The ceiling alone gets a collision filter; see OnCeilingCollision for which contacts
            // it keeps.
            _Ceiling.OnCollision += OnCeilingCollision;
            _Ceiling.Body.BodyType = BodyType.Static;
            _Ceiling.CollisionCategories = Category.Cat1;
            _Ceiling.UserData = _Ceiling;

            this.Cashbox = new Cashbox(GetSpriteFromScene("MainBottomBarCoinMask"));
            this.AddObjectToScene (Cashbox);

            this.LogoAnimation = (AnimSprite)GetObjectFromScene ("LogoAnimation");

            // Order matters. Index i is cast to ProgressiveData.ProgressiveType and also indexes
            // GetPotValues(), so this array must list the pots in the enum's order. The printer
            // names are built as "GreenPotText", "RedPotText" and "GoldPotText".
            string[] pots = { "Green", "Red", "Gold" };

            this.PotCurrencyFields = new ProgressiveCurrencyField[pots.Length];

            // Only the first half of GetReels() is summed. With 10 reels returning 1000 each,
            // reelsSpinTime is 5000, which the pot fields take as milliseconds for their count
            // animation.
            Reel[] reels = new Reel[Reelset.GetReels().Length/2];

            for (int index = 0; index < reels.Length; index++)
            {
                reels[index] = Reelset.GetReel(index);
            }

            double reelsSpinTime = reels.Sum(reel => reel.GetSpinTime ());

            for (int i = 0; i < pots.Length; i++)
            {
                this.PotCurrencyFields[i] =
                    new ProgressiveCurrencyField (GetTextPrinterFromScene(String.Format ("{0}PotText", pots [i])),
                        TimeSpan.FromMilliseconds (reelsSpinTime),
                        (ProgressiveData.ProgressiveType)i);
                // Starts each field at its stored pot value, so later OnPotValueChange deltas
                // apply on top of it.
                this.PotCurrencyFields[i].ChangeValueBy ((long)ProgressiveData.GetPotValues () [i], true);
            }

            this.GameBackground = this.GetSpriteFromScene ("MainGameBg");

            this.FreespinsBackground = this.GetSpriteFromScene ("FreespinsBG");

            this.FreespinsBank = this.GetSpriteFromScene ("FreespinsBank");

            this.FreespinsCurrencyField = new CurrencyField (GetTextPrinterFromScene ("FreespinsBankText"), TimeSpan.Zero);

            this.ReelOverlay = this.GetSpriteFromScene ("ReelOverlay");

            this.FreespinsReelOverlay = this.GetSpriteFromScene ("FreespinsReelOverlay");

            this.FreespinsBonusMessage = this.GetSpriteFromScene ("FreespinsBonusMessage");

            this.SwagBanks = new List<Sprite> { GetSpriteFromScene ("RedSwagBank"), GetSpriteFromScene ("GoldSwagBank"), GetSpriteFromScene ("GreenSwagBank") };

            MainLogo = GetSpriteFromScene ("MainLogo");

            this.ReelShadow = this.GetSpriteFromScene ("ReelShadow");

            // The cast assumes the scene object named "ReelHighlight" is an AnimSprite; otherwise
            // it throws InvalidCastException.
            this.ReelHighlight = (AnimSprite)this.GetSpriteFromScene ("ReelHighlight");

            // Keeps the highlight's constructed position so it can be referred back to after the
            // sprite moves.
            this.ReelHighlightStartPos = this.ReelHighlight.Position;

            this.BottomBarBlank = this.GetSpriteFromScene ("MainBottomBar");

            this.BottomBarMask = this.GetSpriteFromScene("MainBottomBarCoinMask");
            
            this.StakePanel = this.GetSpriteFromScene("StakePanel");

            // Every reel, not just the half used above, records its current spin time as
            // DefaultSpinTime. Each reel must be a CopsReel or the cast throws.
            foreach (Reel reel in this.Reelset.GetReels())
            {
                ((CopsReel)reel).DefaultSpinTime = reel.GetSpinTime ();
            }

            // Created after all sprites are fetched because it receives this scene.
            BackgroundController = new BackgroundController(this);

            AddObjectToScene(BackgroundController);

            // Groups are built last so every referenced object has already been looked up; the pot
            // entries are the text objects, not the fields.
            MoveUpSprites = new List<GameObject>(){ MainLogo };
            MoveUpSprites.AddRange(SwagBanks);
            MoveUpSprites.AddRange(PotCurrencyFields.Select(field => field.CurrencyText));

            MoveLeftSprites = new List<GameObject> { WinningsBank, WinningsCurrencyField.CurrencyText};

            // Both subscriptions are removed in Dispose. ProgressiveData.OnValueChange is a static
            // event, so it would otherwise keep this scene reachable.
            AutoplayButton.OnRelease += ToggleAutoplay;
            ProgressiveData.OnValueChange += OnPotValueChange;
        }

        /// <summary>
        /// In Farseer, returning false from OnCollision drops the contact. The ceiling therefore
        /// blocks a body only while it moves with negative Y velocity and its Y position is past
        /// the window's canvas offset Y; all other contacts pass through.
        /// </summary>
        public Boolean OnCeilingCollision(Fixture f1, Fixture f2, Contact contact)
        {
            return f2.Body.LinearVelocity.Y < 0 && f2.Body.Position.Y > GraphicsManager.GetWindow (0).GetCanvasOffset ().Y;
        }

        public override void Update (TimeSpan timeSinceLastUpdate)
        {
            // Do nothing
        }

        /// <summary>
        /// Stored ticks are read as a nullable long; when there is no value, tick 0 makes the
        /// elapsed time huge and the result true. The result is true only when more than four hours
        /// have passed. A tweet 3 hours ago gives 4h − 3h = +1h, so false; 5 hours ago gives −1h,
        /// so true. Exactly four hours gives 0 and returns false.
        /// </summary>
        public bool CheckTwitterButtonFreeCredit()
        {
            object gameValue = DataManager.GetGameValue("TwitterTicks");
            DateTime lastTweet = new DateTime((long?)gameValue ?? 0);
            TimeSpan timeSinceLastTweet = DateTime.Now - lastTweet;
            TimeSpan fourHours = TimeSpan.FromHours(4) - timeSinceLastTweet;
            return fourHours.TotalSeconds < 0;
        }

        /// <summary>
        /// Same four-hour rule as the Twitter check, reading "FacebookTicks". Here a null value is
        /// handled by an explicit check, and otherwise the value is unboxed directly as long.
        /// </summary>
        public bool CheckFacebookButtonFreeCredit()
        {
            object gameValue = DataManager.GetGameValue("FacebookTicks");
            DateTime lastTweet = new DateTime(0);
            if (gameValue != null)
            {
                lastTweet = new DateTime((long)gameValue);
            }
            TimeSpan timeSinceLastTweet = DateTime.Now - lastTweet;
            TimeSpan fourHours = TimeSpan.FromHours(4) - timeSinceLastTweet;
            return fourHours.TotalSeconds < 0;
        }

        /// <summary>
        /// Replaces any previous WinlineDisplay reference with a new one. The wins, looping and
        /// isDummy arguments go both to its constructor and to StartHighlight, and finishedWinlines
        /// goes only to the constructor.
        /// </summary>
        public void StartHighlighting(List<BaseWin> wins, Boolean looping = false, Boolean isDummy = false, int delayInMilliseconds = 0, Action finishedWinlines = null)
        {
            WinlineDisplay = new WinlineDisplay(wins, looping, isDummy, finishedWinlines);
            WinlineDisplay.StartHighlight(wins, looping, isDummy);
        }

        /// <summary>
        /// Finds the field whose ProgressiveType matches; if several matched, the last one would be
        /// used. Any running animation is skipped first, so the delta applies to a settled value.
        /// </summary>
        void OnPotValueChange (ProgressiveData.ProgressiveType type, long newValue, long oldValue)
        {
            ProgressiveCurrencyField field = null;

            foreach (ProgressiveCurrencyField progressiveCurrencyField in this.PotCurrencyFields)
            {
                if (progressiveCurrencyField.ProgressiveType == type)
                {
                    field = progressiveCurrencyField;

                    if (progressiveCurrencyField.Animating)
                    {
                        progressiveCurrencyField.Skip();
                    }
                }
            }

            // A drop means the pot was reset. With old 900 and new 100, the field is reset and
            // then raised by 100; a rise from 500 to 520 simply adds 20. If no field matches,
            // field is null and nothing happens.
            if (newValue < oldValue)
            {
                field?.Reset();
                field?.ChangeValueBy(newValue);
            }
            else
            {
                field?.ChangeValueBy(newValue - oldValue);
            }
        }

        /// <summary>
        /// Returns the same set of assets that VisibleMainSceneAssetsForFeatures toggles, except
        /// the free-spins extras. Pot entries are their CurrencyText objects, and everything is
        /// read via Game.MainScene.
        /// </summary>
        public List<IAlphable> MainSceneAssetsToRemove()
        {
            List<IAlphable> result = Game.MainScene.PotCurrencyFields.Select(progressiveCurrencyField => progressiveCurrencyField.CurrencyText).Cast<IAlphable>().ToList();
            result.Add(Game.MainScene.Reelset);
            result.AddRange(Game.MainScene.SwagBanks);
            result.Add(Game.MainScene.ReelOverlay);
            result.Add(Game.MainScene.MainLogo);
            result.Add(Game.MainScene.ReelShadow);
            return result;
        }

        /// <summary>
        /// A new list is built on each call, holding the ten bottom-bar printers, buttons and
        /// sprites.
        /// </summary>
        public  List<IAlphable> GetBottomBar()
        {
            List<IAlphable> result = new List<IAlphable>(){CreditPrinter,StakePrinter,StartButton,AutoplayButton,StakeUpButton,
                                                StakeDownButton,OptionsButton,BottomBarBlank,BottomBarMask,StakePanel};
            return result;
        }

        public void VisibleMainSceneAssetsForFeatures(Boolean visible)
        {
            foreach (ProgressiveCurrencyField field in PotCurrencyFields)
            {
                field.Visible = visible;
            }
            Reelset.Visible = visible;
            foreach (Sprite swagBank in SwagBanks)
            {
                swagBank.Visible = visible;
            }
            ReelOverlay.Visible = visible;
            MainLogo.Visible = visible;
            ReelShadow.Visible = visible;

            // The free-spins overlay and logo animation are touched only during free spins.
            // Outside free spins they keep whatever state they had. When shown, the animation
            // plays and loops; when hidden, it stops and does nothing at its end.
            if(Game.GameController.CurrentRoundModel.InFreeSpins())
            {
                FreespinsReelOverlay.Visible = visible;

                LogoAnimation.Visible = visible;
                LogoAnimation.Playing = visible;
                LogoAnimation.EndBehaviour = visible
                    ? AnimSprite.EndAnimBehaviour.Loop
                    : AnimSprite.EndAnimBehaviour.DoNothing;
            } 
        }

        /// <summary>
        /// The flag is flipped before the button is refreshed so that UpdateAutoplayButton reads
        /// the new value. The idle state's OnStart receives the button only while GSIdle is the
        /// active game state.
        /// </summary>
        public void ToggleAutoplay(Button butt)
        {
            Game.GameController.AutoplayActive = !Game.GameController.AutoplayActive;
            this.UpdateAutoplayButton ();

            if(GameStateService.IsGameStateActive(GSIdle.Instance))
            {
                GSIdle.Instance.OnStart(butt);
            }
        }

        /// <summary>
        /// Down while autoplay is active and Up otherwise; other states such as Disabled are
        /// overwritten.
        /// </summary>
        public void UpdateAutoplayButton()
        {
            AutoplayButton.State = Game.GameController.AutoplayActive
                ? Button.ButtonState.Down
                : Button.ButtonState.Up;
        }

        /// <summary>
        /// The stake changes first, then the text updates, then CheckStakeBounds hides the +/−
        /// buttons at the ends of the range and re-checks credit. The help scene's winplan is
        /// refreshed only if it exists.
        /// </summary>
        public void OnStakeUp(Button btn)
        {
            Game.GameController.StakeController.IncreaseStake();
            Game.MainScene.StakePrinter.Text = Game.GameController.StakeController.CurrentStake.ToString();

            this.CheckStakeBounds();

            AudioManager.PlayAudio("StakeUp");

            Game.HelpScene?.UpdateWinplanValues();
        }

        /// <summary>
        /// Mirror of OnStakeUp, moving the stake down and playing "StakeDown".
        /// </summary>
        public void OnStakeDown(Button btn)
        {
            Game.GameController.StakeController.DecreaseStake ();
            Game.MainScene.StakePrinter.Text = Game.GameController.StakeController.CurrentStake.ToString();

            this.CheckStakeBounds();

            AudioManager.PlayAudio("StakeDown");

            Game.HelpScene?.UpdateWinplanValues();
        }

        /// <summary>
        /// The displayed Cashbox credit is checked, not the bank. During autoplay, a single queued
        /// game or while coins are still falling, lack of credit is not final: active coins are
        /// disposed, presumably crediting their value, and the re-checked bounds give the answer.
        /// </summary>
        public Boolean CheckEnoughCredit()
        {
            Boolean enoughCredit = true;

            if (Game.MainScene.Cashbox.GetShownCredit() < (int)Game.GameController.StakeController.CurrentStake)
            {
                if ((Game.GameController.AutoplayActive || Game.MainScene.StartOneGame) || Coin.GetListOfActiveCoins().Count > 0)
                {
                    foreach (Coin coin in Coin.GetListOfActiveCoins())
                    {
                        coin.Dispose();
                    }

                    // Besides giving the answer, CheckStakeBounds updates the stake and play
                    // buttons and may clear AutoplayActive and StartOneGame.
                    enoughCredit = this.CheckStakeBounds ();
                }
                else
                {
                    enoughCredit = false;
                }
            }

            return enoughCredit;
        }

        /// <summary>
        /// The minus button is hidden at stake index 0, and the plus button is hidden when the
        /// current stake equals MaxStake. The play buttons then depend on shown credit: with credit
        /// 80 and stake 100 they are disabled, and with 100 they are enabled.
        /// </summary>
        public Boolean CheckStakeBounds()
        {
            Boolean enoughcredit = true;

            if (Game.GameController.StakeController.CurrentStakeIndex == 0)
            {
                Game.MainScene.StakeDownButton.InputEnabled = false;
                Game.MainScene.StakeDownButton.Visible = false;
            }
            else
            {
                Game.MainScene.StakeDownButton.InputEnabled = true;
                Game.MainScene.StakeDownButton.Visible = true;
            }

            if (Game.GameController.StakeController.CurrentStake == Game.GameController.StakeController.MaxStake)
            {
                Game.MainScene.StakeUpButton.InputEnabled = false;
                Game.MainScene.StakeUpButton.Visible = false;
            }
            else
            {
                Game.MainScene.StakeUpButton.InputEnabled = true;
                Game.MainScene.StakeUpButton.Visible = true;
            }

            if (Game.MainScene.Cashbox.GetShownCredit() < (int)Game.GameController.StakeController.CurrentStake)
            {
                // Coins are disposed, and the result comes from a fresh full check, only when play
                // is being driven by autoplay or a queued single game while coins are active. This
                // early return happens only from this branch.
                if (Game.GameController.AutoplayActive || Game.MainScene.StartOneGame)
                {
                    if (Coin.GetListOfActiveCoins().Count > 0)
                    {
                        foreach (Coin coin in Coin.GetListOfActiveCoins())
                        {
                            coin.Dispose();
                        }

                        enoughcredit = this.CheckStakeBounds();
                        return enoughcredit;
                    }
                }

                // Without enough credit, both play buttons are disabled and autoplay and the
                // queued single game are cancelled, so neither can start a spin.
                Game.MainScene.StartButton.InputEnabled = false;
                Game.MainScene.StartButton.State = Button.ButtonState.Disabled;
                Game.MainScene.AutoplayButton.InputEnabled = false;
                Game.MainScene.AutoplayButton.State = Button.ButtonState.Disabled;
                Game.GameController.AutoplayActive = false;
                Game.MainScene.StartOneGame = false;
                enoughcredit = false;
            }
            else if (Game.MainScene.Cashbox.GetShownCredit() >= (int)Game.GameController.StakeController.CurrentStake)
            {
                // The autoplay button's look comes from UpdateAutoplayButton, so it shows Down if
                // autoplay is still active rather than a plain Up.
                Game.MainScene.StartButton.InputEnabled = true;
                Game.MainScene.StartButton.State = Button.ButtonState.Up;
                Game.MainScene.AutoplayButton.InputEnabled = true;
                Game.MainScene.UpdateAutoplayButton();
            }

            return enoughcredit;
        }

        /// <summary>
        /// The base scene is disposed first, then the handlers on shared objects are detached. The
        /// five fixtures are removed from the shared physics world so that bodies in other scenes
        /// stop colliding with them.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose ();

            AutoplayButton.OnRelease -= ToggleAutoplay;

            ProgressiveData.OnValueChange -= OnPotValueChange;

            Game.PhysicsWorld.RemoveFixture(_BottomBarLeft);
            Game.PhysicsWorld.RemoveFixture(_BottomBarRight);

            Game.PhysicsWorld.RemoveFixture(_LeftWall);
            Game.PhysicsWorld.RemoveFixture(_RightWall);

            Game.PhysicsWorld.RemoveFixture(_Ceiling);
        }
    }
}
