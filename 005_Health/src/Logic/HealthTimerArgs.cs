/*
 * Event data for a break request: the timer that fired and its rest seconds at firing time.
 */
using System;
using Health.Model;

namespace Health.Logic
{
    public class HealthTimerArgs : EventArgs
    {
       
        public BreakTimerModel Model;

        public double ElapsedRest;
        public HealthTimerArgs(BreakTimerModel timer, double restOffset)
        {
            Model = timer;
            ElapsedRest = restOffset;
        }
    }
}
