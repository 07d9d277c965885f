/*
 * Empty class with only a parameterless constructor; it holds no data.
 */
using LORVORIX.MobileCustomer.Models;

namespace LORVORIX.MobileCustomer.Models
{
    public class TelemedModel
    {
        public TelemedModel()
        {

        }
    }
}
