using Kraken.Core;
using Kraken.Core.Platform;

namespace Game.Core.GameClasses.Stats.Stakes
{
    /// <summary>
    /// Stake that stores the stake value and the pot wins for that particular stake
    /// </summary>
    public class StakeModel : Object
    {
        /// <summary>
        /// The default win handler name to use for stakes
        /// </summary>
        private const string DEFAULT_WINHANDLER = "MainLineWins"; 

        /// <summary>
        /// The default board name to use for stakes
        /// </summary>
        private const string DEFAULT_BOARD_NAME = "BoardFeatureX{0}";

        /// <summary>
        /// Gets the stake value
        /// </summary>
        public Currency Stake
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the pot Values
        /// </summary>
        public double[] PotValues
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the name of the win handler to use on this stake
        /// </summary>
        public string WinHandlerName
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the name of the board to use when bank is reached
        /// </summary>
        public string BoardDistributionName
        {
            get;
            private set;
        } 

        /// <summary>
        /// Initialises the stake model
        /// </summary>
        public StakeModel(Currency stake, double[] potValues, string winHandler = DEFAULT_WINHANDLER, string boardName = DEFAULT_BOARD_NAME)
        {
            Stake = stake;
            PotValues = potValues;
            WinHandlerName = winHandler;
            BoardDistributionName = boardName;
        }

        /// <summary>
        /// Clears PotValues, so reading them after Dispose gives null.
        /// </summary>
        public override void Dispose()
        {
            _Disposed = true;
            PotValues = null;
        }
    }
}
