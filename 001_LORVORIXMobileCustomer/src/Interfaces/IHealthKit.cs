/*
 * Health-data hook reporting through callbacks: step, distance, active-minute and energy totals as
 * doubles, and permission as bool.
 */
using System;

namespace LORVORIX.MobileCustomer.Interfaces
{
    public interface IHealthKit
    {
        void FetchSteps(Action<Double> completionHandler);
        void FetchMetersWalked(Action<Double> completionHandler);
        void FetchActiveMinutes(Action<Double> completionHandler);
        void GetHealthPermissionAsync(Action<bool> completion);
        void FetchActiveEnergyBurned(Action<Double> completionHandler);
    }
}
