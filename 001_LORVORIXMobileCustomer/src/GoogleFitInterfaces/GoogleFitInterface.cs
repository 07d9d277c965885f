/*
 * Declares health-data contracts: IEventCounter connects, reads and disconnects a health source
 * and raises an authorization-request event, while IFitnessDataEvents sends and retrieves fitness
 * data.
 */
namespace LORVORIX.MobileCustomer.GoogleFitInterfaces
{
    public delegate void HealthRequestAuthorizationEventHandler(object source, HealthRequestAuthorizationEventArgs e);

    public interface IEventCounter
    {
        void ConnectHealthKit();
        void GetHealthData();
        void DisconnectHealth();
        event HealthRequestAuthorizationEventHandler OnDailyRequestAuthorization;
    }

    public interface IFitnessDataEvents
    {
        void SendDataToFitORHelthKit();
        void RetriveDataToFitORHelthKit();
    }
}
