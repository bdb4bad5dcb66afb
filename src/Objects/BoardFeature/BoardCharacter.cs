/*
 * Moves a character sprite around the Board ring one tile at a time. MoveAlongBoard records a
 * wrapped target and a finish callback, then starts a single-tile translation animation. When each
 * step completes, LandedOnTile advances the index and turns the sprite toward the next step. It
 * then either starts another step or switches to the idle animation and runs the callback. The
 * character registers with its board on construction and unregisters on Dispose, and BoardCopper
 * and BoardRobber add no behavior of their own.
 */
using System;
using Kraken.Core;
using Kraken.Core.Graphics.Sprites;
using OpenTK;
using Kraken.Core.GameLogic;
using Kraken.Core.Graphics.Animation;
using Kraken.Core.Graphics.Animation.Actions;
using Game.Core.GameClasses.Objects;

namespace Game.Core.GameClasses.Objects.BoardFeature
{
    public abstract class BoardCharacter : GameObject
    {
        public MultiAnimSprite BoardAnimations;
        /// <summary>
        /// Captured once from the sprite's Offset and added to every tile center the character
        /// moves to.
        /// </summary>
        private readonly Vector2 _BoardOffSet;
        private readonly Board _ActiveBoard;
        public const float RUNNING_SPEED = 0.25f;
        protected Board ActiveBoard { get { return _ActiveBoard; } }

        private Action _FinishRunAction;

        private int _CurrentBoardTileIndex;

        /// <summary>
        /// Wraps on read: with 10 tiles, a stored 10 reads as 0. The uncapped property exposes the
        /// raw stored value.
        /// </summary>
        public int CurrentBoardTileIndex { get { return _CurrentBoardTileIndex%ActiveBoard.TotalBoardTiles; } set { _CurrentBoardTileIndex = value; } }
        public int CurrentBoardTileIndexUnCapped { get { return _CurrentBoardTileIndex; } }
        public int TargetBoardTileIndex { get; set; }

        public override Vector2 Position
        {
            get { return base.Position; }
            // Keeps BoardAnimations at the same position as the object.
            set
            {
                BoardAnimations.Position = value;
                base.Position = value;
            }
        }
        public override bool Visible
        {
            get { return base.Visible; }
            set
            {
                base.Visible = value;
                // Skips the sprite while BoardAnimations is still null.
                if (BoardAnimations != null)
                {
                    BoardAnimations.Visible = value;
                }
            }
        }
        protected BoardCharacter(MultiAnimSprite multiAnimSprite, Board activeBoard, int startingBoardIndex) : base(true, false)
        {
            BoardAnimations = multiAnimSprite;
            BoardAnimations.HorizontalAlign = Sprite.HorizontalAlignment.Middle;
            BoardAnimations.VerticalAlign = Sprite.VerticalAlignment.Middle;
            _BoardOffSet = BoardAnimations.Offset;
            _ActiveBoard = activeBoard;
            // Places the sprite directly on the start tile, without animation.
            CurrentBoardTileIndex = startingBoardIndex;
            BoardAnimations.Position = GetBoardTilePositionOnBoard(CurrentBoardTileIndex);
            _ActiveBoard.AddBoardCharacter(this);
        }
        protected Vector2 GetBoardTilePositionOnBoard(int tileIndex)
        {
            return ActiveBoard.ConvertGridIndexToPosition(tileIndex) + _BoardOffSet;
        }

        public void MoveAlongBoard(int moveTileAmount, Action finishAction)
        {
            TargetBoardTileIndex = CurrentBoardTileIndex + moveTileAmount;
            // Example with 10 tiles: current 8 plus a move of 4 gives 12 % 10 = 2. The steps then
            // go 8, 9, 0, 1, 2, because LandedOnTile stores each wrapped index plus one.
            TargetBoardTileIndex = TargetBoardTileIndex % ActiveBoard.TotalBoardTiles;
            _FinishRunAction = finishAction;
            SwapToRunningAnimation();
            MoveOneBoardTile();
        }

        protected void MoveOneBoardTile()
        {
            Vector2 start = GetBoardTilePositionOnBoard(CurrentBoardTileIndex);
            Vector2 end = GetBoardTilePositionOnBoard(CurrentBoardTileIndex + 1);
            // RUNNING_SPEED, 0.25, is the time each single-tile step takes. LandedOnTile is the
            // completion callback that keeps the chain going.
            AnimationController.AddTranslatableAction(BoardAnimations, start, end, RUNNING_SPEED, TAction.AnimType.Linear, TAction.AnimType.Linear,
                LandedOnTile
                );
        }

        protected void LandedOnTile()
        {
            CurrentBoardTileIndex += 1;
            CheckLookingDirection();
            // Both sides of the comparison are wrapped values, so a target computed modulo the
            // tile count is still reached after passing the end of the ring.
            if (CurrentBoardTileIndex != TargetBoardTileIndex)
            {
                MoveOneBoardTile();
            }
            else
            {
                FinishMovingBoardCharacter();
            }
        }

        private void CheckLookingDirection()
        {
            Vector2 nextTile = ActiveBoard.ConvertGridIndexToPosition(CurrentBoardTileIndex + 1);
            Vector2 currentTile = ActiveBoard.ConvertGridIndexToPosition(CurrentBoardTileIndex);
            Vector2 direction = nextTile - currentTile;
            // Mirrors the sprite when the next tile has a larger Y or a smaller X. On a 4 by 3
            // board, landing on corner tile 3 makes tile 4 next, one step in +Y, so ScaleX becomes
            // -1.
            if (direction.Y > 0 || direction.X < 0)
            {
                BoardAnimations.ScaleX = -1;
            }
            else
            {
                BoardAnimations.ScaleX = 1;
            }
        }

        protected void FinishMovingBoardCharacter()
        {
            SwapToIdleAnimation();
            // The callback runs after the idle animation is requested. _FinishRunAction is not
            // cleared, so it stays set until the next MoveAlongBoard.
            if (_FinishRunAction != null) _FinishRunAction();
        }

        protected void SwapToRunningAnimation()
        {
            BoardAnimations.SetNextAnim("Run", true);
        }
        protected void SwapToIdleAnimation()
        {
            BoardAnimations.SetNextAnim("Idle", true);
        }

        protected Vector2 GetBoardCharacterPosition()
        {
            return BoardAnimations.GetCenterPosition();
        }

        public override void Dispose()
        {
            base.Dispose();

            _ActiveBoard?.RemoveBoardCharacter(this);
        }
    }

    public class BoardCopper : BoardCharacter
    {
        public BoardCopper(MultiAnimSprite multiAnimSprite, Board activeBoard, int startingBoardIndex)
            : base(multiAnimSprite, activeBoard, startingBoardIndex)
        {

        }

        public override void Update(TimeSpan timeSinceLastUpdate)
        {
        }
    }
    public class BoardRobber : BoardCharacter
    {
        internal BoardRobber(MultiAnimSprite multiAnimSprite, Board activeBoard, int startingBoardIndex)
            : base(multiAnimSprite, activeBoard, startingBoardIndex)
        {
        }

        public override void Update(TimeSpan timeSinceLastUpdate)
        {
        }
    }
}
