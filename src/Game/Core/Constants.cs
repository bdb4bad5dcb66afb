/*
 * Holds fixed settings for a slot game with a five-by-three grid: build flags, credit amounts and
 * timings, key names, symbol letters, frame rates and sound clip names. Everything is static, so
 * no instance or call order is needed. The compiler copies each const value into the code that
 * reads it, while the readonly arrays are read at run time.
 */
namespace Game.Core
{
	public static class Constants
	{
		/// <summary>
		/// These flags are const, so the compiler decides any if on one of them and reports the
		/// branch it cannot take as unreachable.
		/// </summary>
		public const bool DEBUG = false;
		public const bool PUBLIC = true;
		public const bool DEBUG_QUICK_PLAY = false;

		public const string ANALYTICS_GOOGLE = "UA-00000000-0";

		public const int FREESPIN_MULTIPLIER = 3;
		/// <summary>
		/// REEL_WIDTH times REEL_LENGTH gives a grid of 5 × 3 = 15 symbols.
		/// </summary>
		public const int REEL_WIDTH = 5;
		public const int REEL_LENGTH = 3;

		/// <summary>
		/// FREE_CREDIT_AMOUNT and RATE_CREDIT are both 500, but RATE_CREDIT is a long, so
		/// arithmetic that uses it is done in 64 bits.
		/// </summary>
		public const int FREE_CREDIT_AMOUNT = 500;
		public const int FREE_CREDIT_HOURS = 4;

		/// <summary>
		/// Only the text of these name strings matters; changing one changes the key used by every
		/// reader of the constant.
		/// </summary>
		public const string FREE_CREDIT_NAME = "FreeCreditTime";

		public const int FACEBOOK_CREDIT_DURATION = 4;
		public const int TWITTER_CREDIT_DURATION = 4;

		public const string FACEBOOK_DATA_NAME = "FacebookTicks";
		public const string TWITTER_DATA_NAME = "TwitterTicks";

		public const long RATE_CREDIT = 500;

		public const string LOST_CREDIT_NAME = "LostCredit";

		/// <summary>
		/// Each symbol is one distinct uppercase letter, eleven in all, so a grid cell can be held
		/// as a single char and compared against these values.
		/// </summary>
		public class Symbols
		{
			public const char ROBBER	= 'R';
			public const char SWAG	= 'G';
			public const char FREESPINS	= 'S';
			public const char COP	= 'C';
			public const char LOGO	= 'I';
			public const char TEN	= 'T';
			public const char JACK	= 'J';
			public const char QUEEN	= 'Q';
			public const char KING	= 'K';
			public const char ACE	= 'A';
			public const char WILD	= 'W';
		}

		/// <summary>
		/// FRAMERATE_LOSSFOCUS is a quarter of FRAMERATE_MAIN: 60 / 4 = 15.
		/// </summary>
		public const int FRAMERATE_MAIN			= 60;
		public const int FRAMERATE_LOSSFOCUS	= 15;

		/// <summary>
		/// Most entries are const strings; the groups of variants are static readonly arrays
		/// because C# does not allow const arrays.
		/// </summary>
		public class Sound
		{
			public const string REEL_SPIN	= "ReelSpin";
			public const string REEL_STOP	= "ReelStop";
			/// <summary>
			/// readonly only fixes the array reference, so any code can still overwrite its
			/// elements. FSTOP has five entries and PSTOP has three, the same counts as REEL_WIDTH
			/// and REEL_LENGTH.
			/// </summary>
			public static readonly string[] FSTOP = {"fstop1","fstop2","fstop3","fstop4","fstop5"};
			public static readonly string[] PSTOP = {"pstop1","pstop2","pstop3"};

			public const string TITLE_SIREN	= "TitleSiren";
			public const string SAFE_STOP	= "SafeStop";
			public const string WILD_WIN	= "WildWin";
			public const string SYMBOL_WIN	= "SymbolWin";
			public const string TEASE		= "Tease";
			public const string ROBBER_ALARM= "RobberAlarm";
			public const string BOARD_MUSIC = "BoardMusic";
			public const string DICE_ROLL	= "DiceRoll";
			public const string SPAWN_COPPER= "SpawnCopper";
			public const string BOARD_RUN	= "BoardRun";
			public static readonly string[] STEP = { "step1", "step2" };
			public const string LETS_HAVE_YOU = "LetsHaveYou";
			public const string SLIDER_SCOOP = "SlideScoop";
			public const string BOARD_REWARD = "BoardReward";
			public const string BOARD_SCOOP_PAYIN = "BoardScoopPayin";
			public const string BOARD_FIGHT = "BoardFight";
			public const string YOUR_NICKED = "YourNicked";

			public const string CELL_DOOR = "CellDoor";
			public const string ID_PARADE_MUSIC = "IDParadeMusic";
			public const string PICK_PARADE = "PickIDParade";
			public const string CHUCKLE = "Chuckle";
			public const string DROP_BOARD_TEXT = "DropBoardText";
			public const string COR_BLIMEY = "CorBlimey";
			public const string BOARD_COUNT_UP = "BoardCountUp";
			public const string END_BOARD_BARS = "EndBoardBars";
			public const string PICK_FREESPNS = "PickFreespins";
			public const string FREESPINS_MSG_DROP = "FreespinsMessageDrop";
			public const string FREESPINS_COUNT_UP = "FreespinCountUp";
			public const string FREESPINS_MUSIC = "FreespinsMusic";
			public const string BAGS_OPEN = "BagsOpen";
			public const string BAGS_SWAPPING = "BagSwapping";
			public const string PICK_VAULT_MUSIC = "PickVaultMusic";
			public const string PRESS_WIN_VAULT = "PressWinVault";
			public const string OPEN_WIN_VAULT = "OpenWinVault";
			public const string VAULT_BAG_PAY = "VaultBagPay";
			/// <summary>
			/// DROP_VAULT has three variants, so a valid index runs from 0 to 2.
			/// </summary>
			public static readonly string[] DROP_VAULT = { "vault1", "vault2", "vault3" };
			public const string BIG_WIN_TUNE = "BigWinTune";
			public const string STAKE_UP = "StakeUp";
			public const string STAKE_DOWN = "StakeDown";
			public const string COIN_IN = "CoinIn";
			public const string GAMBLE_BG = "GambleBg";
			public const string GAMBLE_COLLECT = "GambleCollect";
			public const string GAMBLE_MINUS = "GambleMinus";
			public const string GAMBLE_PLUS = "GamblePlus";
			public const string GAMBLE_SPIN = "GambleSpin";
			public const string GAMBLE_SWAP = "GambleSwap";
			public const string GAMBLE_LOSE = "GambleLose";
			public const string GAMBLE_WIN = "GambleWin";
			public const string MENU_BUTTON = "MenuButton";
			public const string BROKEN_GLASS = "BrokenGlass";
			public const string TUMBLR = "TransIn";
			public const string BAG_DROP = "BagDrop";
			public const string CASH_IN = "cash2";
		}
	}
}
