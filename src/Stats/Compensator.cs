using Kraken.Core;
using Kraken.Core.GameLogic;
using Kraken.Core.Platform;
using System.Linq;

namespace Game.Core.GameClasses.Stats
{
/// <summary>
/// This class checks RTP and then tries to bring it in line with where it should be.
/// It is supposed to be a 95% RTP game.
/// </summary>
public class Compensator
{
	// Target RTP
	const double TARGET_RTP = 0.95;

	// Compensator config settings

	// Max number of consecutive game without a win
	const int CONSECUTIVE_LOSING_GAMES_BUMP_THRESHOLD = 9;

	// Strength of losers bump
	const int CONSECUTIVE_LOSING_GAMES_BUMP_STRENGTH = 4;

	// Max number of consecutive game without a feature
	const int CONSECUTIVE_FEATURELESS_BUMP_THRESHOLD = 50;

	// Strength of featureless games bump
	const int CONSECUTIVE_FEATURELESS_BUMP_STRENGTH = 15;

	// Bump amounts for RTP monitoring ( 95% )
	const int RTP_UPPER_BUMP = -1;
	const int RTP_LOWER_BUMP = 1;
	const int LAST_GAME_BUMP = 2;

	// Starting level
	const int STARTING_LEVEL = 5;

	// RTP checking interval
	const int UPDATE_INTERVAL = 2;

	// cached stats
	private double _Rtp;
	private int _Level;
	private double _TotalWon;
	private double _TotalStaked;
	private int _GameCount;
	private int _ConsecutiveLosing;
	private bool _LastGameActive;
	private int _ConsecutiveFeatureless;

	// Track level variable
	public int Level { get { return _Level; } }

	// For Singleton-esque access wherever it wants
	private static Compensator _Instance;
	public static Compensator Instance { get { return _Instance ?? (_Instance = new Compensator()); } }

	/// <summary>
	/// Must be set before the first Instance access, since the constructor loads and saves.
	/// </summary>
	public static bool SkipIO { get; set; }

	private Compensator()
	{
		// Any missing key makes Load fail, and every value, including any already read, is reset
		// and saved.
		if (!Load())
		{
			_TotalWon = 0;
			_TotalStaked = 0;
			_GameCount = 0;
			_ConsecutiveLosing = 0;
			_Rtp = 0;
			_Level = STARTING_LEVEL;
			_ConsecutiveFeatureless = 0;

			Save();
		}
	}

	/// <summary>
	/// Load stats from persistent storage
	/// </summary>
	/// <returns>true if stats were loaded, false otherwise</returns>
	private bool Load()
	{
		if (SkipIO)
			return false;

		if (DataManager.GetGameValue("CompensatorLevel") == null)
			return false;
		_Level = (int)DataManager.GetGameValue("CompensatorLevel");

		if (DataManager.GetGameValue("CompensatorWinnings") == null)
			return false;
		_TotalWon = (double)DataManager.GetGameValue("CompensatorWinnings");

		if (DataManager.GetGameValue("CompensatorStaked") == null)
			return false;
		_TotalStaked = (double)DataManager.GetGameValue("CompensatorStaked");

		if (DataManager.GetGameValue("CompensatorGameCount") == null)
			return false;
		_GameCount = (int)DataManager.GetGameValue("CompensatorGameCount");

		if (DataManager.GetGameValue("CompensatorConsecutiveLosing") == null)
			return false;
		_ConsecutiveLosing = (int)DataManager.GetGameValue("CompensatorConsecutiveLosing");

		if (DataManager.GetGameValue("CompensatorConsecutiveFeatureless") == null)
			return false;
		_ConsecutiveFeatureless = (int)DataManager.GetGameValue("CompensatorConsecutiveFeatureless");

		_Rtp = _TotalWon / _TotalStaked;

		return true;
	}

	/// <summary>
	/// Save the cached stats to persistent storage
	/// </summary>
	public void Save()
	{
		if (SkipIO)
			return;

		DataManager.SetGameValue("CompensatorLevel", _Level);
		DataManager.SetGameValue("CompensatorWinnings", _TotalWon);
		DataManager.SetGameValue("CompensatorStaked", _TotalStaked);
		DataManager.SetGameValue("CompensatorGameCount", _GameCount);
		DataManager.SetGameValue("CompensatorConsecutiveLosing", _ConsecutiveLosing);
		DataManager.SetGameValue("CompensatorConsecutiveFeatureless", _ConsecutiveFeatureless);
	}

	/// <summary>
	/// Take a new play in to account
	/// </summary>
	/// <param name="stake">new play amount</param>
	public void AddStaked(Currency stake)
	{
		_TotalStaked += (int)(long)stake;
	}

	/// <summary>
	/// Take new winnings in to account
	/// </summary>
	/// <param name="winnings">new winnings amount</param>
	public void AddWinnings(Currency winnings, bool featurePresent)
	{
		if (winnings == (Currency)0L)
			_ConsecutiveLosing++;
		else
			_ConsecutiveLosing = 0;


		if (featurePresent == false)
			_ConsecutiveFeatureless++;
		else
			_ConsecutiveFeatureless = 0;

		_TotalWon += (int)(long)winnings;
	}

	/// <summary>
	/// Flag whether the last game is active or not. If it is bump up the level by LAST_GAME_BUMP.
	/// </summary>
	/// <param name="isLastGame">flag for last game</param>
	public void FlagLastGame(bool isLastGame)
	{
		// Only a change of the flag moves the level, so repeated calls with the same value never
		// stack the bump.
		if (isLastGame && !_LastGameActive)
			LevelBump(LAST_GAME_BUMP);
		else if (!isLastGame && _LastGameActive)
			LevelBump(-LAST_GAME_BUMP);

		_LastGameActive = isLastGame;
	}

	/// <summary>
	/// Use this to move the level up or down to affect outcomes
	/// </summary>
	/// <param name="bump">Amount to change level on. Use negative for the level to go down.</param>
	public void LevelBump(int bump)
	{
		_Level += bump;

		// Level always stays within 0 to 18, so a bump is cut short at the edges: level 17 bumped
		// by 4 ends at 18.
		_Level = UsefulThings.Clamp<int>(_Level, 0, 18);
	}

	/// <summary>
	/// Check RTP and update level bump variable.
	/// </summary>
	public void Update()
	{
		// With nothing staked yet, _Rtp keeps its previous value.
		if (_TotalStaked != 0)
			_Rtp = _TotalWon / _TotalStaked;

		// Counted before the interval check, so the first RTP bump comes on the second game.
		_GameCount++;

		// Strictly greater, so the bump fires on the 10th loss in a row; resetting the count means
		// the next bump needs another 10.
		if (_ConsecutiveLosing > CONSECUTIVE_LOSING_GAMES_BUMP_THRESHOLD)
		{
			_ConsecutiveLosing = 0;
			LevelBump(CONSECUTIVE_LOSING_GAMES_BUMP_STRENGTH);
		}

		// Fires on the 51st game in a row without a feature.
		if (_ConsecutiveFeatureless > CONSECUTIVE_FEATURELESS_BUMP_THRESHOLD)
		{
			_ConsecutiveFeatureless = 0;
			LevelBump(CONSECUTIVE_FEATURELESS_BUMP_STRENGTH);
		}

		// checking if its on a specific interval within the rules
		if (_GameCount % UPDATE_INTERVAL == 0)
		{
			// Runs every second game: below 95% the level goes up one, at or above it goes down
			// one. E.g. won 90 on 100 staked gives 0.90, so +1.
			LevelBump((_Rtp < TARGET_RTP) ? RTP_LOWER_BUMP : RTP_UPPER_BUMP);
		}
	}
}
}
