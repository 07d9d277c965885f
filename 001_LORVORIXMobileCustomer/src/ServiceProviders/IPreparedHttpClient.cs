/*
 * Builds an HttpClient from a list of public keys, and exposes a public key list.
 */
using System.Collections.Generic;
using System.Net.Http;

namespace LORVORIX.MobileCustomer.ServiceProviders
{
    public interface IPreparedHttpClient
    {
        IList<string> PublicKeyStore { get; }
        HttpClient Init(IList<string> publicKeyStore);
    }
}
