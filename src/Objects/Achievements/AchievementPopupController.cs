/*
 * Queues awarded achievements and shows them one popup at a time, oldest first. The constructor
 * subscribes OnAchievementAwarded to the Social.AchievementAwarded event, and that handler appends
 * to AchievementsToAnimate. On each Update, while ShouldDisplay is true and no live popup exists,
 * the head of the queue becomes a new AchievementPopup. Turning ShouldDisplay off dismisses the
 * popup on screen but keeps the queue, so display resumes where it stopped. Dispose unhooks the
 * event handler.
 */
using System;
using System.Collections.Generic;
using Game.Core.GameClasses.Objects.Achievements.RainbowReels.Core.GameClasses.Objects;
using Kraken.Core.Events.Defined;
using Kraken.Core.GameLogic;
using Kraken.Core.Graphics;
using Kraken.Core.Social;
using OpenTK;
using Kraken.Core.Events;

namespace Game.Core.GameClasses.Objects.Achievements
{
    public class AchievementPopupController : GameObject
    {
        /// <summary>
        /// The popup being shown. Both null and a disposed popup mean the slot is free.
        /// </summary>
        private AchievementPopup _CurrentPopup;

        public bool ShouldDisplay
        {
            get { return _ShouldDisplay; }
            // Only a switch to false has an effect here, and it leaves the queue untouched.
            // Setting true just lets Update start taking from the queue again.
            set
            {
                _ShouldDisplay = value;
                if (!_ShouldDisplay && _CurrentPopup != null && !_CurrentPopup.IsDisposed())
                {
                    _CurrentPopup.DismissPopup();
                }
            }
        }

        public readonly List<Achievement> AchievementsToAnimate = new List<Achievement>();
        private bool _ShouldDisplay;

        public AchievementPopupController() : base(true,false)
        {
            ShouldDisplay = true;

            EventsService.HookEvent(Social.AchievementAwarded, OnAchievementAwarded);
        }

        public override void Update(TimeSpan timeSinceLastUpdate)
        {
            if (AchievementsToAnimate.Count > 0 && ShouldDisplay)
            {
                // A popup that has disposed itself counts as finished, so the next queued
                // achievement can start in the same frame.
                if (_CurrentPopup == null || _CurrentPopup.IsDisposed())
                {
                    _CurrentPopup = new AchievementPopup(AchievementsToAnimate[0]);
                    AchievementsToAnimate.RemoveAt(0);
                }
            }

            // Drops the reference to a finished popup even when the queue is empty or display is
            // off.
            if (_CurrentPopup != null && _CurrentPopup.IsDisposed())
            {
                _CurrentPopup = null;
            }
        }

        public void OnAchievementAwarded(object data)
        {
            // Expects an object[] whose first element is the Achievement. Any other payload throws
            // on these casts.
            object[] dataArray = (object[])data;
            AddAchievementToAnimate((Achievement)dataArray[0]);
        }

        public void AddAchievementToAnimate(Achievement achievement)
        {
            AchievementsToAnimate.Add(achievement);
        }

        public override void Dispose()
        {
            base.Dispose();
            AchievementsToAnimate.Clear();
            if (_CurrentPopup != null && !_CurrentPopup.IsDisposed())
            {
                _CurrentPopup.Dispose();
            }
            _CurrentPopup = null;
            EventsService.UnHookEvent(Social.AchievementAwarded, OnAchievementAwarded);
        }
    }
}
