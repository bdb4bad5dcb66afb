/*
 * Holds one board cell: its ring index, its top-left Position and its size. CenterPosition adds
 * half the size on each axis, so a 182 by 182 tile at (0, 0) is centered at (91, 91). Update does
 * nothing.
 */
using System;
using Kraken.Core;
using Kraken.Core.Graphics.Sprites;
using OpenTK;
using Kraken.Core.GameLogic;

namespace Game.Core.GameClasses.Objects.BoardFeature
{
    class BoardTile : GameObject
    {
        public Vector2 TileSize { get; }
        public int BoardIndex { get; private set; }

        public Vector2 CenterPosition
        {
            get
            {
                return new Vector2(
                    Position.X + TileSize.X/2,
                    Position.Y + TileSize.Y/2
                    );
            }
        }

        public BoardTile(Vector2 worldPos, Vector2 size, int index, int pixelGap = 2) : base(true, false)
        {
            BoardIndex = index;
            Position = worldPos;
            TileSize = size;
        }

        public override void Update(TimeSpan timeSinceLastUpdate)
        {
        }
    }
}
