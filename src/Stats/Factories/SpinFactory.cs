/*
 * Generates one complete spin outcome. A value chosen from the RtpDistribution for the
 * compensator's current Level selects a reel-set distribution for each reel. Three consecutive
 * symbols from a random stop then fill that reel's column. Line wins are detected and scaled to
 * the stake. The board, progressive and free spins features are then checked in that order, each
 * adding its total to the pre-gamble win. Free spins are built recursively, so a triggering spin's
 * whole feature is settled before the spin reports its stake and winnings to the compensator.
 */
using System;
using System.Linq;
using Game.Core.GameClasses.Stats.Data;
using Game.Core.GameClasses.Stats.Models;
using Game.Core.GameClasses.Stats.Stakes;
using Kraken.Core.Platform;
using Kraken.GameModel;

namespace Game.Core.GameClasses.Stats.Factories
{
    public class SpinFactory
    {
        public static SpinModel BuildSpinModel(GameRoundFactory mainFactory, StakeModel stakeModel, bool isFreeSpins, bool isForcing=false)
        {
            var spinModel = new SpinModel();
            
            //Choose reelset
            Distribution rtpDist = mainFactory.GetDistribution($"RtpDistribution{Compensator.Instance.Level}");
            // The chosen value names a family of per-reel distributions, so each reel can come
            // from a different reel set.
            int chosenRtp = rtpDist.GetValueAtPosition(mainFactory.GetRandom(rtpDist.GetDistributionWidth()));

            // The window has 5 reels of 3 rows each and is indexed [reel][row].
            char[][] symbols = new char[5][];
            
            //Each individual reel has distributions
            for (int i = 0; i < 5; i++)
            {
                Distribution dist = mainFactory.GetDistribution($"ReelsetDistribution{chosenRtp}Reel{i}");
                int chosenReelset = dist.GetValueAtPosition(mainFactory.GetRandom(dist.GetDistributionWidth()));
                ReelBandSet reelSet = mainFactory.GetReelBandSet($"Reelset{chosenReelset}");
                ReelBand band = reelSet.GetRealBand(i);
                // The stop is the top visible row; the rows below follow it down the band.
                int index = mainFactory.GetRandom(band.Length);
                
                symbols[i] = new char[3];
                //Fill rows with values from reelset.
                for (int j = 0; j < symbols[i].Length; j++)
                {
                    symbols[i][j] = band[index];
                    // Wraps at the end of the band: on a band of 30 symbols, a stop at 29 shows
                    // positions 29, 0 and 1.
                    index = (index+1) % band.Length;
                }
            }
            
            //Set window
            spinModel.Window = symbols;

            //Generate wins
            GenerateGameWins(mainFactory, spinModel, isFreeSpins, stakeModel);

            //Check board feature trigger
            CheckBoardFeature(mainFactory, stakeModel, spinModel);
            //Check prgressive feature trigger
            CheckProgressiveFeature(mainFactory, spinModel);
            //Check free spins trigger
            CheckFreespins(mainFactory, stakeModel, spinModel);

            //Check big win
            CheckBigWin(spinModel, stakeModel);
            //Check five of a kind
            CheckFiveOfKind(spinModel);

            //Inform compensator
            Currency won = spinModel.LineWinTotal;
            // Free spin winnings are left out because each free spin reported its own winnings to
            // the compensator when it was built.
            if (spinModel.BoardTriggered)
            {
                won += spinModel.BoardData.TotalWon;
            }

            if (spinModel.ProgressiveTriggered)
            {
                won += spinModel.ProgressiveData.TotalWon;
            }
            
            // Free spins were not paid for, so only base spins add to the staked total.
            if (!isFreeSpins)
            {
                Compensator.Instance.AddStaked(stakeModel.Stake);
            }
            // The flag tells the compensator whether any feature triggered on this spin.
            Compensator.Instance.AddWinnings(won, spinModel.BoardTriggered || spinModel.FreeSpinsTriggered || spinModel.ProgressiveTriggered);
            Compensator.Instance.Update();
            
            return spinModel;
        }

        private static void CheckFiveOfKind(SpinModel spinModel)
        {
            if (spinModel.LineWins.Any(lineWin => lineWin.SymbolCount == 5))
            {
                spinModel.FiveKindWin = true;
            }
            else
            {
                spinModel.FiveKindWin = false;
            }
        }

        private static void GenerateGameWins(GameRoundFactory mainFactory, SpinModel spinModel, bool isFreeSpins, StakeModel stakeModel)
        {
            var winHandler = mainFactory.GetWinHandler(stakeModel.WinHandlerName);
            var rawWins = winHandler.DetectWins(spinModel.Window);

            foreach (var rawWin in rawWins)
            {
                // Values are multiplied by the stake and divided by 100 with integer truncation: a
                // raw value of 250 at stake 3 gives 750 / 100 = 7.
                rawWin.Value = (Currency) ((int) (rawWin.Value * stakeModel.Stake) / 100);
                if (isFreeSpins)
                {
                    // Free spin wins are tripled after scaling, so the example above pays 21.
                    rawWin.Value *= 3;
                }
                spinModel.PreGambleWin += rawWin.Value;
                spinModel.LineWins.Add(rawWin);
            }

            // LineWinTotal holds line wins only, while PreGambleWin goes on to collect the feature
            // totals.
            spinModel.LineWinTotal = (Currency) spinModel.LineWins.Sum(s => (int) s.Value);
        }

        private static void CheckBoardFeature(GameRoundFactory mainFactory, StakeModel stakeModel, SpinModel spinModel)
        {
            // Counts reels, not symbols: a reel with 'R' in several rows counts once. A count of 3
            // to 5 triggers the feature and also picks the board distribution.
            var count = spinModel.Window.Count(reel => reel.Contains('R'));
            if (count < 3)
            {
                return;
            }

            spinModel.BoardTriggered = true;
            spinModel.BoardData = BoardFactory.BuildBoardModel(mainFactory, stakeModel, count);
            spinModel.PreGambleWin += spinModel.BoardData.TotalWon;
        }

        private static void CheckProgressiveFeature(GameRoundFactory mainFactory, SpinModel spinModel)
        {
            int count = 0;
            //Iterates the middle reels
            for (int i = 1; i < spinModel.Window.Length -1; i++)
            {
                if (spinModel.Window[i].Contains('G'))
                {
                    count++;
                }
            }

            if (count != 3)
            {
                return;
            }
            
            spinModel.ProgressiveTriggered = true;
            spinModel.ProgressiveData = ProgressiveFactory.BuildProgressiveModel(mainFactory);
            spinModel.PreGambleWin += spinModel.ProgressiveData.TotalWon;
        }

        private static void CheckFreespins(GameRoundFactory mainFactory, StakeModel stakeModel, SpinModel spinModel)
        {
            // Uses the same reel-count rule as the board, with a count of 3 to 5 picking the free
            // spins distribution.
            var count = spinModel.Window.Count(reel => reel.Contains('S'));
            if (count < 3)
            {
                return;
            }

            spinModel.FreeSpinsTriggered = true;
            spinModel.FreeSpinsData = FreespinsFactory.BuildFreeSpinsModel(mainFactory, stakeModel, count);

            foreach (SpinModel spin in spinModel.FreeSpinsData.Spins)
            {
                // Spins includes nested retrigger spins, so Retriggers counts retriggers at every
                // depth.
                if (spin.FreeSpinsTriggered)
                {
                    spinModel.FreeSpinsData.Retriggers++;
                }
            }
            spinModel.PreGambleWin += spinModel.FreeSpinsData.TotalWon;
        }

        private static void CheckBigWin(SpinModel spinModel, StakeModel stakeModel)
        {
            // Only line wins count toward a big win. With the default threshold of 10, a stake of
            // 20 needs a line total of 200 or more.
            spinModel.BigWin = spinModel.LineWinTotal >= stakeModel.Stake * spinModel.BigWinThreshold;
        }
    }
}
