using System;
using System.Collections.Generic;
using System.Linq;
using Game.Core.GameClasses.Stats.Stakes;
using Kraken.Core;
using Kraken.Core.Platform;

namespace Game.Core.GameClasses.Stats.Controllers
{
	/// <summary>
	/// This class will control the stakes. Increasing decreasing checking getting values... 
	/// can be archieved thru the StakeController...
	/// </summary>
	public class StakeController : Kraken.Core.Object
	{
		
		/// <summary>
		/// Increase the value of the current stake (CurrentStake)...
		/// </summary>
		public void IncreaseStake()
		{
			// Moves one step up; at the highest stake the call does nothing, so the index never
			// passes the list end.
			if (_CurrentStakeIndex + 1 < _Stakes.Count)
				_CurrentStakeIndex++;
		}


		/// <summary>
		/// Decrease the value of the current stake (CurrentStake)...
		/// </summary>
		public void DecreaseStake()
		{
			// Moves one step down; at the lowest stake the index stays at zero.
			if (_CurrentStakeIndex - 1 >= 0)
				_CurrentStakeIndex--;
		}


		/// <summary>
		/// With this method we can go straight to the given stake using the stake index.
		/// Make sure you get the total size of the remembered Stakes before calling this method.
		/// </summary>
		/// <param name="stakeIndex">the index of the stake</param>
		public void SetStake(int stakeIndex)
		{
			// An index outside the list throws rather than clamping, unlike the step methods.
			if (stakeIndex < 0 || stakeIndex >= _Stakes.Count)
				throw new ArgumentOutOfRangeException("stakeIndex", "The given stake index is not in the stake range");
			_CurrentStakeIndex = stakeIndex;
		}

		/// <summary>
		/// With this method we can go straight to the given stake without increasing or decrasing..
		/// </summary>
		/// <param name="stake">the stake</param>
		public void SetStake(Currency stake)
		{
			// A stake not in the list leaves the current index unchanged and raises no error.
			for (int i = 0; i < _Stakes.Count; i++)
			{
				if (_Stakes[i].Stake == stake)
				{
					_CurrentStakeIndex = i;
					return;
				}
			}
		}

		/// <summary>
		/// Entries must stay in ascending stake order: MinStake and MaxStake read the first and
		/// last entries, and the step methods treat index order as value order.
		/// </summary>
		readonly List<StakeModel> _Stakes = new List<StakeModel>
        {
            /*
             * The current stake will be determined by the "Stake" field,
             * the rest is currency field as a currency frame...
            */
            
            new StakeModel(25, new double[] {.09, 0.17, 0.35}, "MinStakeLineWins", "BoardFeatureX{0}_25"),
            new StakeModel(50, new double[] {.15, 0.3, .6}, "MainLineWins", "BoardFeatureX{0}_50"),
            new StakeModel(100, new double[] {.5, 1, 2}, "MainLineWins", "BoardFeatureX{0}"),
            new StakeModel(150, new double[] {0.75, 1.5, 4}, "MainLineWins", "BoardFeatureX{0}"),
            new StakeModel(200, new double[] {1.25, 2.5, 5}, "MainLineWins", "BoardFeatureX{0}"),
            new StakeModel(300, new double[] {2, 4, 8}, "MainLineWins", "BoardFeatureX{0}"),
            new StakeModel(400, new double[] {2.75, 5.5, 11}, "MainLineWins", "BoardFeatureX{0}"),
            new StakeModel(500, new double[] {3.5, 7, 14}, "MainLineWins", "BoardFeatureX{0}"),
            new StakeModel(600, new double[] {4, 8, 18}, "MainLineWins", "BoardFeatureX{0}"),
            new StakeModel(700, new double[] {4.5, 9, 21}, "MainLineWins", "BoardFeatureX{0}"),
            new StakeModel(800, new double[] {5, 10, 25}, "MainLineWins", "BoardFeatureX{0}"),
            new StakeModel(900, new double[] {6, 12, 28}, "MainLineWins", "BoardFeatureX{0}"),
            new StakeModel(1000, new double[] {7, 14, 30}, "MainLineWins", "BoardFeatureX{0}"),
            new StakeModel(1500, new double[] {11, 25, 40}, "MainLineWins", "BoardFeatureX{0}"),
            new StakeModel(2000, new double[] {15, 30, 55}, "MainLineWins", "BoardFeatureX{0}"),
            new StakeModel(3000, new double[] {19, 38, 100}, "MainLineWins", "BoardFeatureX{0}"),
            new StakeModel(4000, new double[] {30, 60, 115}, "MainLineWins", "BoardFeatureX{0}"),
			new StakeModel(5000, new double[] {40, 80, 130}, "MainLineWins", "BoardFeatureX{0}"),
			new StakeModel(6000, new double[] {42.5, 85, 180}, "MainLineWins", "BoardFeatureX{0}"),
			new StakeModel(7000, new double[] {50, 100, 210}, "MainLineWins", "BoardFeatureX{0}"),
			new StakeModel(8000, new double[] {60, 120, 230}, "MainLineWins", "BoardFeatureX{0}"),
			new StakeModel(9000, new double[] {65, 130, 270}, "MainLineWins", "BoardFeatureX{0}"),
            new StakeModel(10000, new double[] {75, 150, 300}, "MainLineWins", "BoardFeatureX{0}"),

        };

        
		/// <summary>
		/// The three pot increments of the current stake, e.g. 0.5, 1 and 2 at stake 100.
		/// </summary>
		public double[] CurrentPotIncrements
		{
			get
			{
				return _Stakes[_CurrentStakeIndex].PotValues;
			}
		}

		
		/// <summary>
		/// The Current Stake that is being used...
		/// </summary>
		public Currency CurrentStake
		{
			get
			{
                
				return _Stakes[_CurrentStakeIndex].Stake;
			}
	
		}
		
		public StakeModel CurrentStakeModel
		{
			get
			{
				return _Stakes[_CurrentStakeIndex];
			}
            
		}

		/// <summary>
		/// The index of the current stake...
		/// </summary>
		public int CurrentStakeIndex
		{
			get
			{
				return _CurrentStakeIndex;
			}
		}

		/// <summary>
		/// The minimum allowed stake...
		/// </summary>
		public Currency MinStake
		{
			get
			{
				return _Stakes.First().Stake;
			}
		}

		/// <summary>
		/// The maximum allowed stake
		/// </summary>
		public Currency MaxStake
		{
			get
			{
				return _Stakes.Last().Stake;
			}
		}

		/// <summary>
		/// Returns the list containing all the stakes 
		/// and their related info.
		/// </summary>
		public List<StakeModel> Stakes
		{
			get
			{
				return _Stakes;
			}
		}

		/// <summary>
		/// Starts at zero, so a new controller begins at the lowest stake.
		/// </summary>
		int _CurrentStakeIndex;
		public StakeController()
		{
			_CurrentStakeIndex = 0;
		}

		/// <summary>
		/// Disposes each model and clears the list; afterwards every Current property indexes an
		/// empty list and throws.
		/// </summary>
		public override void Dispose()
		{
				_Disposed = true;
				foreach(StakeModel stakemodel in _Stakes)
				{
						stakemodel.Dispose();
				}
				_Stakes.Clear();
		}
	}
}
