/*
 * Lays out a rectangular ring of tiles, then places one reward sprite per entry of the raw reward
 * array and one hidden dark overlay per tile. The constructor order matters: tiles must exist
 * before rewards take their centers, and reward paths must exist before reward sprites. DarkTiles
 * must also be sized before GenerateDarkTiles fills it. Tile positions are stored as top-left
 * corners. ConvertGridIndexToPosition turns a ring index into a tile center, BoardCharacter uses
 * that to walk the ring, and DarkenBoard uses the overlays to spotlight one tile.
 */
using System.Collections.Generic;
using Kraken.Core;
using Kraken.Core.Graphics.Sprites;
using OpenTK;
using Kraken.Core.GameLogic;
using Game.Core.GameClasses.Scenes;
using Game.Core.GameClasses.Objects;
using Kraken.Core.Assets;
using System;
using Kraken.Core.Layout;

namespace Game.Core.GameClasses.Objects.BoardFeature
{
    public class Board : GameObject
    {
        /// <summary>
        /// Tiles in the order the four loops of CreateBoardTiles create them, which is the order
        /// characters walk.
        /// </summary>
        private BoardTile[] _BoardSquare;
        private bool _ShowDebugSquares;
        public const string BOARD_REWARD_PATH = "Graphics/Board/BoardValues/";

        /// <summary>
        /// Reward ids. Each id becomes the file name of one reward image, placed on the tile with
        /// the same index, so the array must not be longer than the tile count.
        /// </summary>
        public readonly int[] BoardRewardsPathsRaw;
        public string[] BoardRewardsPaths;
        public Sprite[] BoardRewardSprites;
        public Sprite[] DarkTiles;
        public int TileWidth { get; }
        public int TileHeight { get; }


        public int TotalBoardTiles { get { return _BoardSquare.Length; } }

        protected List<BoardCharacter> _BoardCharacteList = new List<BoardCharacter>();

        public Board(Vector2 startingPosition, int width, int height, int[] boardRewardsPathsRaw, int boardTileWidth = 182, int boardTileHeight = 182, int gapBetween = 0)
            : base(true, false)
        {
            BoardRewardsPathsRaw = boardRewardsPathsRaw;
            TileWidth = boardTileWidth;
            TileHeight = boardTileHeight;

            CreateBoardTiles(startingPosition, width, height, boardTileWidth, boardTileHeight, gapBetween);
            GenerateRewardPool();
            PositionRewardsOnBoard();
            DarkTiles = new Sprite[TotalBoardTiles];
            GenerateDarkTiles();


        }

        private void GenerateDarkTiles()
        {
            for (int i = 0; i < DarkTiles.Length; i++)
            {
                Vector2 tileCenterPosition = ConvertGridIndexToPosition(i);
                // A black pixel stretched to a full tile and centered on it, at 40% alpha and
                // hidden until DarkenBoard shows it.
                var darkTile = new Sprite(TextureManager.GetBlackPixel(), tileCenterPosition.X, tileCenterPosition.Y, true)
                {
                    Size = new Vector2(TileWidth, TileHeight),
                    Z = LayoutOrders.GetZValue("BoardHighlights"),
                    VerticalAlign = Sprite.VerticalAlignment.Middle,
                    HorizontalAlign = Sprite.HorizontalAlignment.Middle,
                    Alpha = 0.4f,
                    Visible = false
                };
                AddSprite(darkTile);
                DarkTiles[i] = darkTile;
            }
        }

        protected virtual void GenerateRewardPool()
        {
            BoardRewardsPaths = new string[BoardRewardsPathsRaw.Length];
            for (int i = 0; i < BoardRewardsPaths.Length; i++)
            {
                // Example: raw id 25 becomes "Graphics/Board/BoardValues/25.png".
                BoardRewardsPaths[i] = BOARD_REWARD_PATH + BoardRewardsPathsRaw[i] + ".png";
            }
        }

        protected virtual void PositionRewardsOnBoard()
        {
            BoardRewardSprites = new Sprite[BoardRewardsPaths.Length];
            int index = 0;
            foreach (var path in BoardRewardsPaths)
            {
                // Reward i sits at the center of tile i, middle-aligned so the image is centered
                // on that point.
                BoardRewardSprites[index] = new Sprite(path, 0, 0, true)
                {
                    HorizontalAlign = Sprite.HorizontalAlignment.Middle,
                    VerticalAlign = Sprite.VerticalAlignment.Middle,
                    Position = _BoardSquare[index].CenterPosition,
                    Z = LayoutOrders.GetZValue("BoardDetails"),
                    Visible = true
                };
                AddSprite(BoardRewardSprites[index]);
                index++;
            }
        }

        internal void AddBoardCharacter(BoardCharacter addBoardCharacter)
        {
            _BoardCharacteList.Add(addBoardCharacter);
        }

        protected void CreateBoardTiles(Vector2 startingPosition, int width, int height, int boardTileWidth, int boardTileHeight, int gapBetween)
        {
            // A ring of width by height tiles has 2w + 2h - 4 cells, because the four corners are
            // shared. For w = 4 and h = 3 that is 10 cells: top 0-3, right 4-5, bottom 6-8, left
            // 9.
            _BoardSquare = new BoardTile[width * 2 + height * 2 - 4];
            int index = 0;
            // Starts one tile and one gap to the left so the first step of the top loop lands
            // exactly on startingPosition.
            Vector2 currentTilePosition = new Vector2(startingPosition.X - boardTileWidth - gapBetween, startingPosition.Y);
            Vector2 tileSize = new Vector2(boardTileWidth, boardTileHeight);
            //Top
            for (; index < width; index++)
            {
                currentTilePosition.X += boardTileWidth + gapBetween;
                _BoardSquare[index] = new BoardTile(new Vector2(currentTilePosition.X, currentTilePosition.Y), tileSize, index);
            }
            //Right
            for (; index < width + height - 1; index++)
            {
                // Right column: h - 1 tiles stepping in +Y, starting below the top-right corner so
                // that corner is not repeated.
                currentTilePosition.Y += boardTileHeight + gapBetween;
                _BoardSquare[index] = new BoardTile(new Vector2(currentTilePosition.X, currentTilePosition.Y), tileSize, index);
            }
            //Bottom
            for (; index < width * 2 - 1 + height - 1; index++)
            {
                // Bottom row: w - 1 tiles stepping in -X, again skipping the shared corner.
                currentTilePosition.X -= boardTileWidth + gapBetween;
                _BoardSquare[index] = new BoardTile(new Vector2(currentTilePosition.X, currentTilePosition.Y), tileSize, index);
            }
            //Left
            for (; index < width * 2 - 1 + (height - 1) * 2 - 1; index++)
            {
                // Left column: h - 2 tiles stepping in -Y, stopping one row short of tile 0 so the
                // ring closes without a duplicate.
                currentTilePosition.Y -= boardTileHeight + gapBetween;
                _BoardSquare[index] = new BoardTile(new Vector2(currentTilePosition.X, currentTilePosition.Y), tileSize, index);
            }
        }

        public void ToggleShowGridSquares()
        {
            // Debug aid that shows or hides all tile objects together.
            _ShowDebugSquares = !_ShowDebugSquares;
            foreach (var aBoardSquare in _BoardSquare)
            {
                aBoardSquare.Visible = _ShowDebugSquares;
            }
        }

        public Vector2 ConvertGridIndexToPosition(int boardIndex)
        {
            // Wraps the index, so with 10 tiles index 12 maps to tile 2. C# % keeps the sign, so a
            // negative index would not wrap. Half a tile is added to the stored top-left corner to
            // give the center.
            return _BoardSquare[boardIndex % _BoardSquare.Length].Position + new Vector2(TileWidth/2.0f, TileHeight/2.0f);
        }

        public void DarkenBoard(int keepLightIndex = -1)
        {
            for (int i = 0; i < DarkTiles.Length; i++)
            {
                // With the default -1 every overlay is hidden, lighting the whole board. Otherwise
                // every tile except keepLightIndex is covered; for example, 3 leaves only tile 3
                // bright.
                DarkTiles[i].Visible = !(keepLightIndex == -1 || i == keepLightIndex);
            }
        }

        public override void Dispose()
        {
            base.Dispose();

            // The arrays are nulled below, so a second Dispose skips the tile loop.
            if (_BoardSquare == null) return;
            foreach (var aTile in _BoardSquare)
            {
                aTile.Dispose();
            }
            _BoardSquare = null;
            DarkTiles = null;
            BoardRewardSprites = null;
            BoardRewardsPaths = null;
        }

        public override void Update(TimeSpan timeSinceLastUpdate)
        {
        }

        public void RemoveBoardCharacter(BoardCharacter boardCharacter)
        {
            _BoardCharacteList.Remove(boardCharacter);
        }

        private bool _Visible;
        public override bool Visible
        {
            get { return _Visible; } 
            // Only the reward sprites follow this flag; tiles and dark overlays keep their own
            // visibility.
            set
            {
                _Visible = value;
                foreach (Sprite aBoardRewardSprite in BoardRewardSprites)
                {
                    aBoardRewardSprite.Visible = value;
                }
            }
        }
    }

}
