/*
 * Holds the pot a progressive trigger won and the amount, which is the pot value read when the
 * spin was built.
 */
using Game.Core.GameClasses.Stats.Data;
using Kraken.Core;
using Kraken.Core.Platform;

namespace Game.Core.GameClasses.Stats.Models
{
    public class ProgressiveModel : Object
    {
        public Currency TotalWon;
        public ProgressiveData.ProgressiveType Type;

        public ProgressiveModel(Currency totalWon, ProgressiveData.ProgressiveType type)
        {
            TotalWon = totalWon;
            Type = type;
        }

        public override void Dispose()
        {
        }
    }
}
