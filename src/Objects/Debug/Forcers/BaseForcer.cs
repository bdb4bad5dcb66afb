/*
 * Forcer for a single ForceType. IsGameValid tests the current round's spin against that type. The
 * hooks Initialise, OnForcerEnter, CancelForcer and ChangeSubForcer do nothing here, so subclasses
 * with sub-modes override them. The constructor calls Initialise, which is virtual, so an override
 * sets its fields before the subclass constructor body runs.
 */
using System;
using Game.Core.GameClasses.Stats.Models;
using Kraken.Core.Input;
using Kraken.Core.Platform;

namespace Game.Core.GameClasses.Objects.Debug.Forcers
{
    public class BaseForcer
    {
        public readonly ForcerController.ForceType ForcerType;

        public BaseForcer(ForcerController.ForceType forcerType)
        {
            ForcerType = forcerType;
            Initialise();
        }

        /// <summary>
        /// ForceTypes without a case here, such as FORCE_ROBBER_FEATURE, FORCE_FREESPINS and
        /// ROBBER_IN_FREESPINS, fall through to true; their list entries use subclasses that
        /// override this method.
        /// </summary>
        public virtual bool IsGameValid()
        {
            switch (ForcerType)
            {
                case ForcerController.ForceType.FORCE_OFF:
                    return true;
                case ForcerController.ForceType.FORCE_LOSE:
                    // A loss means a pre-gamble win of exactly zero, and ANY_WIN needs it strictly
                    // above zero.
                    return Game.GameController.CurrentRoundModel.CurrentSpin.PreGambleWin == (Currency)0L;
                case ForcerController.ForceType.FORCE_ANY_WIN:
                    return Game.GameController.CurrentRoundModel.CurrentSpin.PreGambleWin > (Currency)0L;
                case ForcerController.ForceType.FORCE_PREVIOUS_GAME:
                    return Game.GameController.CurrentRoundModel.CurrentSpin != null;
                case ForcerController.ForceType.FORCE_BIG_WIN:
                    return Game.GameController.CurrentRoundModel.CurrentSpin.BigWin;
                case ForcerController.ForceType.FORCE_PROGRESSIVE_FEATURE:
                    return Game.GameController.CurrentRoundModel.CurrentSpin.ProgressiveTriggered;
                case ForcerController.ForceType.FORCE_GAMBLE_WIN:
                    return true;
                case ForcerController.ForceType.ROBBER_AND_FREESPINS:
                    // Combined types need both flags set on the same spin.
                    return Game.GameController.CurrentRoundModel.CurrentSpin.BoardTriggered && Game.GameController.CurrentRoundModel.CurrentSpin.FreeSpinsTriggered;
                case ForcerController.ForceType.ROBBER_AND_PROGRESSIVE:
                    return Game.GameController.CurrentRoundModel.CurrentSpin.BoardTriggered && Game.GameController.CurrentRoundModel.CurrentSpin.ProgressiveTriggered;
                
            }
            return true;
        }

        public virtual void Initialise()
        {

        }

        public virtual void OnForcerEnter()
        {

        }

        public virtual void CancelForcer()
        {

        }

        public virtual void ChangeSubForcer()
        {

        }

        public virtual string GetForcerName()
        {
            // For example, FORCE_BIG_WIN becomes "FORCE BIG WIN".
            return ForcerType.ToString().Replace('_', ' ');
        }
    }
}
