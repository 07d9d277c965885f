/*
 * Location settings hook: opens settings and checks GPS, each returning a Boolean.
 */
using System;

namespace LORVORIX.MobileCustomer.Interfaces
{
    public interface ILocSettings
    {
        Boolean OpenSettings();
        Boolean CheckGPsEnabled();
    }
}
