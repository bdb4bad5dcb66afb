/*
 * Cycles through a fixed set of game objects, showing one at a time (or hiding one at a time when
 * inverted). Each time the interval elapses, it switches to a randomly chosen other object.
 */
using System;
using Kraken.Core;
using Kraken.Core.GameLogic;

namespace Game.Core.GameClasses.Objects
{
	internal class ObjectHighlighter : GameObject
	{
		private readonly GameObject[] _AllObjects;
		private readonly int[] _SpriteIndexesToHide;
		private int _IndexToShow;
		private bool _InvertChoice;
		public int IndexShowing
		{
			get { return _IndexToShow; }
		}
		private readonly TimeSpan _Interval;
		private TimeSpan _CurrentTime = TimeSpan.Zero;

		public ObjectHighlighter(GameObject[] allObjectsToModify, TimeSpan intervalTime, bool invertedChoice = false)
			: base(true)
		{
			_AllObjects = allObjectsToModify;
			_Interval = intervalTime;
			_InvertChoice = invertedChoice;
			// The last object starts as the chosen one, and indexes 0..n-2 form the pool of hidden
			// ones. At least two objects are needed for SwapObjects to pick from. Visibility is
			// first applied on the first swap.
			_IndexToShow = _AllObjects.Length - 1;
			_SpriteIndexesToHide = new int[_AllObjects.Length - 1];
			for (var i = 0; i < _SpriteIndexesToHide.Length; i++)
			{
				_SpriteIndexesToHide[i] = i;
			}
		}

		public override void Update(TimeSpan timeSinceLastUpdate)
		{
			_CurrentTime += timeSinceLastUpdate;
			if (_CurrentTime > _Interval)
			{
				// Resetting to zero drops any time beyond the interval, so the period slightly
				// exceeds _Interval.
				_CurrentTime = TimeSpan.Zero;
				SwapObjects();
			}
		}

		public virtual void SwapObjects()
		{
			var randomHidden = Game.Random.Next(_SpriteIndexesToHide.Length);

			// The shown index trades places with a random pooled one, so the newly shown object
			// always differs from the previous one.
			var oldGoodIndex = _SpriteIndexesToHide[randomHidden];
			_SpriteIndexesToHide[randomHidden] = _IndexToShow;
			_IndexToShow = oldGoodIndex;

			foreach (var index in _SpriteIndexesToHide)
			{
				_AllObjects[index].Visible = _InvertChoice;
			}
			_AllObjects [_IndexToShow].Visible = !_InvertChoice;
		}
	}
}
