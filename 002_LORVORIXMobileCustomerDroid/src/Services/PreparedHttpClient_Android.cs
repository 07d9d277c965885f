using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using LORVORIX.MobileCustomer.Droid.Services;
using LORVORIX.MobileCustomer.ServiceProviders;
using Xamarin.Forms;

[assembly: Dependency(typeof(PreparedHttpClient_Android))]
namespace LORVORIX.MobileCustomer.Droid.Services
{
    /// <summary>
    /// Android implementation of IPreparedHttpClient: certificate pinning. A server certificate is
    /// accepted only if its public key (hex, as the store holds it) is one of the given keys.
    /// </summary>
    public class PreparedHttpClient_Android : IPreparedHttpClient
    {
        public IList<string> PublicKeyStore { get; private set; }

        public HttpClient Init(IList<string> publicKeyStore)
        {
            PublicKeyStore = publicKeyStore;
            var handler = new HttpClientHandler
            {
                ServerCertificateCustomValidationCallback = (request, certificate, chain, errors) =>
                    certificate != null && publicKeyStore.Contains(certificate.GetPublicKeyString(), StringComparer.OrdinalIgnoreCase)
            };
            return new HttpClient(handler);
        }
    }
}
