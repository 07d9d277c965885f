using System;

namespace LORVORIX.MobileCustomer.Helpers
{
    /// <summary>
    /// Times as milliseconds since 1970-01-01 UTC, as the fitness readers take them.
    /// </summary>
    public static class TimeUtility
    {
        public static long CurrentMillis() => DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();

        public static long TwoDaysAgoMillis() => DateTimeOffset.UtcNow.AddDays(-2).ToUnixTimeMilliseconds();
    }
}
