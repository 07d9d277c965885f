namespace LORVORIX.MobileCustomer.Views.Landing
{
    /// <summary>
    /// One dot under the banner slides; Id is the banner's.
    /// </summary>
    public class IndicatorModel
    {
        public bool IsCurrent { get; set; }
        public bool IsNotCurrent { get; set; }
        public string Id { get; set; }
    }
}
