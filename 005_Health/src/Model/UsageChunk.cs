/*
 * One ten-second sample, rest by default and stamped with the time it is constructed.
 */
using Health.SystemHelper;

namespace Health.Model
{
    public class UsageChunk
    {
        public int Id { get; set; }
        public bool IsRest { get; set; }

        public System.DateTime TStamp { get; set; }

        public UsageChunk()
        {
            IsRest = true;
            TStamp = TimeUtils.Now();
        }
    }
}
