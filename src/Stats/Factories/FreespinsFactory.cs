/*
 * Builds the free spins awarded by a trigger. The count comes from a distribution chosen by how
 * many reels showed the trigger symbol, and each spin is built as a free spin. Spins that
 * themselves retriggered have their own free spins appended after the initial ones, giving one
 * flat playback list.
 */
using System.Linq;
using Game.Core.GameClasses.Stats.Models;
using Game.Core.GameClasses.Stats.Stakes;
using Kraken.Core.Platform;

namespace Game.Core.GameClasses.Stats.Factories
{
    public class FreespinsFactory
    {
        private const string DistributionNameFormat = "FreeSpinsX{0}";
        public static FreeSpinsModel BuildFreeSpinsModel(GameRoundFactory factory, StakeModel stake, int numSyms)
        {
            var distribution = factory.GetDistribution(string.Format(DistributionNameFormat, numSyms));
            int numFreespins = distribution.GetValueAtPosition(factory.GetRandom(distribution.GetDistributionWidth()));

            var spins = new System.Collections.Generic.List<SpinModel>();
            Currency totalWon = 0;
            //Create the initial spins
            for (int i = 0; i < numFreespins; i++)
            {
                // Built with isFreeSpins true, so line wins are tripled and no stake is reported
                // to the compensator.
                var spin = SpinFactory.BuildSpinModel(factory, stake, true);
                // A retriggering spin's PreGambleWin already includes its nested free spins'
                // total, so totalWon covers retriggers without adding them again below.
                totalWon += spin.PreGambleWin;
                spins.Add(spin);
            }

            //Check for retriggers
            var composedSpins = spins.ToList();
            foreach (var spinModel in composedSpins)
            {
                if (!spinModel.FreeSpinsTriggered)
                {
                    continue;
                }

                // Nested lists were already flattened by the recursive build, so appending one
                // level covers deeper retriggers too.
                spins.AddRange(spinModel.FreeSpinsData.Spins);
            }

            // numFreespins is only the initial count; the list may be longer once retrigger spins
            // are appended.
            return new FreeSpinsModel(spins, totalWon, numFreespins);
        }
    }
}
