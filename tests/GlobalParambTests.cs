/*
 * Tests the shared GlobalParamb state: AddConcern keeps each instrument ID once, and
 * ResetConcern(n) clears all three flag arrays at front n for every instrument.
 */
using Xunit;

namespace RalveBex
{
    public class GlobalParambTests
    {
        [Fact]
        public void ConcernListHoldsEachIdOnceAndResetsOneFront()
        {
            GlobalParamb.AddConcern("rb2601");
            GlobalParamb.AddConcern("rb2601");
            GlobalParamb.AddConcern("au2512");
            // GlobalParamb is static, so this count of 2 holds only if no other test has added IDs
            // earlier in the same process.
            Assert.Equal(2, GlobalParamb.ConcernList.Count);
            foreach (ConcernState cs in GlobalParamb.ConcernList)
            {
                foreach (bool[] flags in new[] { cs.是否订阅, cs.订阅失败, cs.订阅成功 })
                {
                    flags[0] = flags[1] = true;
                }
            }
            GlobalParamb.ResetConcern(1);
            foreach (ConcernState cs in GlobalParamb.ConcernList)
            {
                foreach (bool[] flags in new[] { cs.是否订阅, cs.订阅失败, cs.订阅成功 })
                {
                    Assert.True(flags[0]);
                    // Fronts 0 and 1 were both set before resetting front 1, so flag 0 staying
                    // true shows the reset touches only the given index.
                    Assert.False(flags[1]);
                }
            }
        }
    }
}
