/*
 * Builds and drives a board-game feature scene. The constructor places a Board at the
 * "EntireBoardContainer" position, filled with the current round's rewards. It wraps the robber
 * and copper scene sprites in board pieces, then looks up by name every sprite, anchor and
 * container the scene later animates. AwardValue hides a tile's reward and hands a copy to
 * MoveAwardValue. MoveAwardValue chains animation callbacks: fly the copy to the scoop, wait,
 * slide the scoop, bank the amount, slide back, wait, and finally run finishAction.
 * BringBackLastRewardGiven fades rewards back in using the tile index that AwardValue stored. The
 * remaining methods bounce text inside the board and fade out the ID parade.
 */
using System;
using System.Linq;
using Game.Core.GameClasses.Objects;
using Game.Core.GameClasses.Objects.BoardFeature;
using Game.Core.GameClasses.Objects.CurrencyField;
using Kraken.Core.Audio;
using Kraken.Core.Events;
using Kraken.Core.Graphics.Animation;
using Kraken.Core.Graphics.Animation.Actions;
using Kraken.Core.Graphics.Sprites;
using Kraken.Core.Interfaces;
using Kraken.Core.Layout;
using Kraken.Core.Platform;
using OpenTK;
using TAction = Kraken.Core.Graphics.Animation.Actions.TAction;

namespace Game.Core.GameClasses.Scenes
{
    public class SBoardScene : Scene
    {
        public readonly Board Board;
        public readonly BoardRobber Robber;
        public readonly BoardCopper Copper;

        public readonly AnimSprite RobDiceRoll;
        public readonly AnimSprite CopDiceRoll;
        public readonly Sprite BoardStartSprite;
        public readonly Sprite DicerHolder;
        public readonly CurrencyField BoardFeatureCurrencyField;
        public readonly AnimSprite CaughtAnimation;
        public readonly Sprite JailCellBackground;
        public readonly Sprite JailCellBars;
        public readonly Container InsideBoardContainer;
        public readonly Sprite BoardLogo;
        public readonly Sprite YourNicked;
        public readonly Sprite FreeToGo;
        public readonly Sprite Compensation;
        public readonly Sprite FairCop;

        public readonly Sprite LetsGoText;
        public readonly Sprite IDParade;

        /// <summary>
        /// Holds the three dark character sprites; FadeOutIDParade fades them all out together.
        /// </summary>
        public readonly Sprite[] DarkCharacters;
        public readonly Sprite BertLabel;
        public readonly AnimSprite BertChuckleAnimSprite;
        public readonly Sprite BertCaughtSprite;

        public readonly Sprite CongratzMsgBox;
        /// <summary>
        /// Filled in the constructor from sprites named "Bar1" to "Bar4".
        /// </summary>
        public readonly Sprite[] PrisonBars;

        /// <summary>
        /// Seconds passed as a TimeSpan to the board total's CurrencyField.
        /// </summary>
        private const float FADE_TIME = 1;
        /// <summary>
        /// Seconds used by BringBackLastRewardGiven to fade a reward sprite from alpha 0 to 1.
        /// </summary>
        private const float FADE_REWARD_IN = 0.6f;

        /// <summary>
        /// The reward copy is parented to this anchor, and the banking step moves the anchor
        /// itself.
        /// </summary>
        public readonly Anchor ScoopAnchor;
        private const float ANIMATE_REWARD_TO_SCOOP_TIME = 0.5f;
        private const float WAIT_BEFORE_START_BANKING = 0.4f;
        private const float BANK_SPEED = 0.5f;
        /// <summary>
        /// Subtracted from the scoop anchor's X only, so an anchor at (900, 400) slides to (600,
        /// 400) and back.
        /// </summary>
        private const float MOVE_SCOOP_INTO_TOTAL_HAUL = 300;
        private static readonly Vector2 _TotalHaulScaleTo = new Vector2(0.5f, 0.5f);
        private const float RESET_SPEED = 0.4f;
        private const float WAIT_AFTER_SCOOP_RESET = 0.5f;

        /// <summary>
        /// Written by AwardValue and read by BringBackLastRewardGiven to know which tile's reward
        /// to restore.
        /// </summary>
        public int LastTileIndexToGiveReward;

        /// <summary>
        /// Vertical distance a text sprite travels in BounceTextInsideBoard, above its resting spot
        /// when dropping in or below it when leaving.
        /// </summary>
        private const float MOVE_TEXT_UPWARDS_AMOUNT = 320;

        public SBoardScene()
            : base("BoardScene")
        {
            var containingContainer = Container.GetContainerByName("EntireBoardContainer");
            var boardRewards = Game.GameController.CurrentRoundModel.GetBoardRewards();
            Board = new Board(new Vector2(containingContainer.X, containingContainer.Y), 7, 4, boardRewards);
            AddObjectToScene(Board);
            // The casts throw InvalidCastException if the named scene objects are not
            // MultiAnimSprite.
            Robber = new BoardRobber((MultiAnimSprite) GetObjectFromScene("BoardRobber"), Board, 0);
            Copper = new BoardCopper((MultiAnimSprite) GetObjectFromScene("BoardCopper"), Board, 0);

            RobDiceRoll = (AnimSprite) GetObjectFromScene("RobDiceRoll");
            CopDiceRoll = (AnimSprite) GetObjectFromScene("CopDiceRoll");
            BoardStartSprite = GetSpriteFromScene("BoardStart");
            BoardFeatureCurrencyField = new CurrencyField(GetTextPrinterFromScene("BoardTotal"),
                TimeSpan.FromSeconds(FADE_TIME));
            CaughtAnimation = (AnimSprite) GetObjectFromScene("CaughtAnim");

            JailCellBackground = GetSpriteFromScene("PrisonTile");
            JailCellBars = GetSpriteFromScene("JailCellTile");
            InsideBoardContainer = Container.GetContainerByName("CentreBoardContainer");
            DicerHolder = GetSpriteFromScene("DiceHolder");
            BoardLogo = GetSpriteFromScene("InsideBoardLogo");

            YourNicked = GetSpriteFromScene("YourNickedText");
            FreeToGo = GetSpriteFromScene("FreeToGoText");
            Compensation = GetSpriteFromScene("CompensationText");
            FairCop = GetSpriteFromScene("FairCopText");
            LetsGoText = GetSpriteFromScene("LetsGoText");

            IDParade = GetSpriteFromScene("BrightIDParade");

            DarkCharacters = new Sprite[3];
            DarkCharacters[0] = GetSpriteFromScene("DarkVic");
            DarkCharacters[1] = GetSpriteFromScene("DarkBert");
            DarkCharacters[2] = GetSpriteFromScene("DarkSid");
            BertLabel = GetSpriteFromScene("BertLabel");
            BertCaughtSprite = GetSpriteFromScene("CaughtBert");
            BertChuckleAnimSprite = (AnimSprite) GetObjectFromScene("BertChuckle");

            ScoopAnchor = Anchor.GetAnchorByName("TotalHaulScoopAnchor");
            CongratzMsgBox = GetSpriteFromScene("CongratzMessage");
            PrisonBars = new Sprite[4];
            for (var i = 0; i < PrisonBars.Length; i++)
            {
                // i from 0 to 3 gives the names "Bar1" to "Bar4".
                var barName = string.Format("Bar{0}", 1 + i);
                PrisonBars[i] = GetSpriteFromScene(barName);
            }

            // The scene starts hidden; other code must make it visible.
            Visible = false;
        }

        /// <summary>
        /// Empty: all motion in this scene comes from AnimationController actions and
        /// TimedCallbacks.
        /// </summary>
        public override void Update(TimeSpan timeSinceLastUpdate)
        {
        }

        internal void AwardValue(int tileIndex, Action finishAction = null)
        {
            LastTileIndexToGiveReward = tileIndex;
            // A copy is animated while the tile's own sprite is hidden below, so
            // BringBackLastRewardGiven can later fade the original back in place.
            var rewardClone = (Sprite) Board.BoardRewardSprites[tileIndex].Copy();
            rewardClone.HorizontalAlign = Sprite.HorizontalAlignment.Centre;
            rewardClone.VerticalAlign = Sprite.VerticalAlignment.Centre;
            rewardClone.Z = LayoutOrders.GetZValue("MovingReward");

            Board.BoardRewardSprites[tileIndex].Visible = false;
            MoveAwardValue(tileIndex, rewardClone, finishAction);
        }

        private void MoveAwardValue(int tileIndex, Sprite rewardClone, Action finishAction = null)
        {
            // Translation and scaling run in parallel for the same 0.5 seconds; only the scaling
            // action carries the callback that continues the chain.
            AnimationController.AddTranslatableAction(rewardClone, rewardClone.Position,
                new Vector2(ScoopAnchor.X, ScoopAnchor.Y), ANIMATE_REWARD_TO_SCOOP_TIME);
            AnimationController.AddScalingAction(rewardClone, new Vector2(rewardClone.ScaleX, rewardClone.ScaleY),
                _TotalHaulScaleTo, ANIMATE_REWARD_TO_SCOOP_TIME, TAction.AnimType.None, TAction.AnimType.None, () =>
                {
                    // On arrival the copy moves to the scoop's draw layer and is tied to
                    // ScoopAnchor, the anchor the next step slides.
                    rewardClone.Z = LayoutOrders.GetZValue("TotalHaulScoopDetails");
                    rewardClone.ParentAnchor = ScoopAnchor;
                    new TimedCallback(TimeSpan.FromSeconds(WAIT_BEFORE_START_BANKING), () =>
                    {
                        // Both targets are computed after the 0.4 second wait, so the return slide
                        // goes back to where the anchor stood at that moment.
                        var moveScoopTo = ScoopAnchor.Position - new Vector2(MOVE_SCOOP_INTO_TOTAL_HAUL, 0);
                        var resetScoopTo = ScoopAnchor.Position;

                        // Animation for moving the scoop into the pile
                        AudioManager.PlayAudio("SlideScoop");
                        AnimationController.AddTranslatableAction(ScoopAnchor, ScoopAnchor.Position, moveScoopTo,
                            BANK_SPEED, TAction.AnimType.None, TAction.AnimType.None, () =>
                            {
                                // Banking action
                                var amountToBank = (Currency) Board.BoardRewardsPathsRaw[tileIndex];
                                // The copy is disposed as soon as the scoop reaches the pile,
                                // before the total starts changing.
                                rewardClone.Dispose();
                                rewardClone = null;

                                AudioManager.PlayAudio("BoardScoopPayin");
                                // Adds the tile's raw reward, cast to Currency and then long, to
                                // the board total; the callback given here starts the return
                                // slide.
                                Game.BoardScene.BoardFeatureCurrencyField.ChangeValueBy((long) amountToBank, false, () =>
                                {
                                    AudioManager.PlayAudio("SlideScoop");
                                    // Return slide from the pushed-in position back to the saved
                                    // start over 0.4 seconds, with Smoothstep as the first
                                    // animation type.
                                    AnimationController.AddTranslatableAction(ScoopAnchor,
                                        moveScoopTo, resetScoopTo, RESET_SPEED,
                                        TAction.AnimType.Smoothstep, TAction.AnimType.None, () =>
                                        {
                                            new TimedCallback(TimeSpan.FromSeconds(WAIT_AFTER_SCOOP_RESET), () =>
                                            {
                                                // Cleared after invoking, so this closure can call
                                                // finishAction at most once.
                                                finishAction?.Invoke();
                                                finishAction = null;
                                            });
                                        });
                                });
                            });
                    });
                });
        }

        public void BringBackLastRewardGiven()
        {
            // First restores the reward under the robber's current tile, then the last awarded
            // one; these may be different tiles.
            var sprite = Game.BoardScene.Board.BoardRewardSprites[Game.BoardScene.Robber.CurrentBoardTileIndex];
            // Only a hidden sprite is faded in; one that is already visible keeps its current
            // alpha.
            if (!sprite.Visible)
            {
                sprite.Alpha = 0;
                sprite.Visible = true;
                AnimationController.AddAlphaAction(sprite, 0, 1, FADE_REWARD_IN);
            }

            var bonusSprite = Board.BoardRewardSprites[LastTileIndexToGiveReward];
            // Returns early only when the sprite is visible and fully opaque. If both indices name
            // the same tile, the first block has just set alpha to 0, so this check fails and the
            // fade is restarted.
            if (bonusSprite.Visible && Math.Abs(bonusSprite.Alpha - 1) < float.Epsilon) return;
            bonusSprite.Alpha = 0;
            bonusSprite.Visible = true;
            AnimationController.AddAlphaAction(bonusSprite, 0, 1, FADE_REWARD_IN);
        }

        public void ChuckleBert(bool play)
        {
            // Alpha is reset to 1 because FadeOutIDParade fades this sprite to 0.
            BertChuckleAnimSprite.Alpha = 1;
            BertChuckleAnimSprite.Visible = play;
            BertChuckleAnimSprite.Playing = play;

            // The "Chuckle" sound is started when play is true and stopped by name otherwise.
            if (play) AudioManager.PlayAudio("Chuckle", -1, 1, 1, false);
            else AudioManager.StopAudio("Chuckle");
        }

        public void FadeOutIDParade(Action finishAction = null)
        {
            ChuckleBert(false);

            // Cast<IAlphable> throws at enumeration if a sprite does not implement IAlphable.
            var alphaObjects =
                DarkCharacters.Cast<IAlphable>().ToList();
            alphaObjects.Add(Game.BoardScene.BertLabel);
            alphaObjects.Add(BertChuckleAnimSprite);
            // The logo is made visible at alpha 0 so the delayed fade can bring it in from
            // nothing.
            BoardLogo.Alpha = 0;
            BoardLogo.Visible = true;

            // The logo fade starts after 0.5 seconds and lasts 1 second, ending about 1.5 seconds
            // in. finishAction fires when the 1 second character fade ends, before the logo is
            // fully shown.
            new TimedCallback(TimeSpan.FromSeconds(0.5), () =>
            {
                AnimationController.AddAlphaAction(BoardLogo, 0, 1, 1);
            });
            AnimationController.AddAlphaAction(alphaObjects, 1, 0, 1, TAction.AnimType.None, () =>
            {
                finishAction?.Invoke();
            });
            // The parade image fades over 0.5 seconds, half the time of the characters.
            AnimationController.AddAlphaAction(IDParade, 1, 0, 0.5f);
        }

        internal void BounceTextInsideBoard(Sprite textSprite, bool playSound, bool fromAbove = true, Action finishAction = null)
        {
            if (playSound)
            {
                AudioManager.PlayAudio("DropBoardText");
            }

            // Clipping to the inside-board container hides the text wherever it passes outside
            // that area during the move.
            textSprite.SetClipperUseContainer(InsideBoardContainer);

            // With Y at 500, fromAbove runs from 180 to 500; otherwise it runs from 500 to 820.
            var startPos = fromAbove ? new Vector2(textSprite.Position.X, textSprite.Position.Y - MOVE_TEXT_UPWARDS_AMOUNT) : textSprite.Position;
            var endPos = fromAbove ? textSprite.Position : new Vector2(textSprite.Position.X, textSprite.Position.Y + MOVE_TEXT_UPWARDS_AMOUNT);

            // Clipping is enabled only for the move and switched off again in the completion
            // callback.
            textSprite.SetClipperState(true);
            textSprite.Position = startPos;
            textSprite.Visible = true;
            textSprite.Alpha = 1;

            AnimationController.AddBouncingAction(textSprite, playSound ? 8 : 30, fromAbove ? 0.5f : 0f, startPos, endPos, TAction.EndBehaviour.Destroy, () =>
            {
                textSprite.SetClipperState(false);
                // Dropped-in text stays visible at rest. Text that left is hidden and put back at
                // its start position, so a later call starts from the same spot.
                textSprite.Visible = fromAbove;
                textSprite.Position = fromAbove ? endPos : startPos;

                // finishAction runs 0.5 seconds after the bounce ends, and the captured references
                // are then cleared.
                new TimedCallback(TimeSpan.FromSeconds(0.5), () =>
                {
                    finishAction?.Invoke();
                    textSprite = null;
                    finishAction = null;
                });
            });
        }

        /// <summary>
        /// Disposes the four objects this scene created itself before the base scene; the sprites
        /// fetched from the scene are not disposed here.
        /// </summary>
        public override void Dispose()
        {
            Board.Dispose();
            Robber.Dispose();
            Copper.Dispose();
            BoardFeatureCurrencyField.Dispose();

            base.Dispose();
        }
    }
}
