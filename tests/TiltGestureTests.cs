using CLI;
using g4gui.Models;
using Xunit;

namespace Tests
{
    public class TiltGestureTests
    {
        /// <summary>
        /// What the Tilt tab changes is written back to the driver, and a gesture read again
        /// (as at the next start) holds it: each mode's actions and a custom key each.
        /// </summary>
        [Fact]
        public void EachWayAndItsCustomKeyAreWrittenBackAndReadAgain()
        {
            Configuration cfg = new Configuration();
            GestureOutputAction vert = GestureOutputAction.FromDriver(cfg, 1);
            vert.OpMode = GestureOpMode.Single;
            vert.Pos.ActionIdx = (int)Configuration.eActions.SCROLL_UP;
            vert.Neg.ActionIdx = (int)Configuration.eActions.CUSTOM_REMAP;
            vert.Neg.CustomKey = 6;
            vert.Neg.CustomMod = 1;

            GestureOutputAction again = GestureOutputAction.FromDriver(cfg, 1);
            Assert.Equal(GestureOpMode.Single, again.OpMode);
            Assert.Equal((int)Configuration.eActions.SCROLL_ACCEL, again.BiDir.ActionIdx);
            Assert.Equal((int)Configuration.eActions.SCROLL_UP, again.Pos.ActionIdx);
            Assert.Equal(new[] { (int)Configuration.eActions.CUSTOM_REMAP, 6, 1 }, new[] { again.Neg.ActionIdx, again.Neg.CustomKey, again.Neg.CustomMod });

            GestureOutputAction horiz = GestureOutputAction.FromDriver(cfg, 0);
            Assert.Equal(GestureOpMode.Bi, horiz.OpMode);
            Assert.Equal(new[] { (int)Configuration.eActions.SCROLL_HORIZONTAL, 0, 0 }, new[] { horiz.BiDir.ActionIdx, horiz.Pos.ActionIdx, horiz.Neg.ActionIdx });
        }
    }
}
