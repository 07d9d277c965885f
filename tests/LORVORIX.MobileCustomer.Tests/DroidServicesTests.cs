/*
 * Reaches the Android head's platform services through DependencyService and checks how each one
 * behaves on the phone. The location test changes the shared Handset settings and restores them in
 * finally. The pinning test makes a throwaway self-signed certificate and serves TLS from a
 * minimal loop on a free loopback port. It then checks that only a client whose pin list includes
 * that certificate's public key reaches the server.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Security;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;
using LORVORIX.MobileCustomer.Interfaces;
using LORVORIX.MobileCustomer.ServiceClasses;
using LORVORIX.MobileCustomer.ServiceProviders;
using Phone;
using Xamarin.Forms;
using Xunit;

namespace LORVORIX.MobileCustomer.Tests
{
    /// <summary>The Android head's platform services, as the app reaches them on the phone.</summary>
    public class DroidServicesTests
    {
        /// <summary>
        /// Each call loads the head and runs Forms.Init before Get, so each test can run on its
        /// own.
        /// </summary>
        static T Service<T>() where T : class
        {
            Assembly.Load("LORVORIX.MobileCustomer.Droid");
            Forms.Init(new Android.App.Activity(), null);
            return DependencyService.Get<T>();
        }

        [Fact]
        public void LocationStatusComesFromTheLocationSettingThenThePermission()
        {
            var location = Service<ILocationTrack>();
            try
            {
                // With the location setting off and the permission refused, the status is
                // ServiceDisabled, which shows that the setting is checked before the permission.
                Handset.LocationServiceOn = false;
                Handset.Refused.Add("Location");
                Assert.Equal("ServiceDisabled", location.LocationServicesEnabled());
                Handset.LocationServiceOn = true;
                Assert.Equal("AppDenied", location.LocationServicesEnabled());
                Handset.Refused.Remove("Location");
                Assert.Equal("AppAuthorized", location.LocationServicesEnabled());
            }
            finally
            {
                // Handset is static and shared across tests, so both settings are always put back.
                Handset.LocationServiceOn = true;
                Handset.Refused.Remove("Location");
            }
        }

        [Fact]
        public async Task OnlyAServerWhosePublicKeyIsPinnedIsReached()
        {
            using (var rsa = RSA.Create(2048))
            {
                var request = new CertificateRequest("CN=localhost", rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
                // The certificate is valid from a day before now to a day after, so small clock
                // differences do not make it not yet valid.
                using (var made = request.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddDays(1)))
                using (var certificate = X509CertificateLoader.LoadPkcs12(made.Export(X509ContentType.Pfx), null))
                {
                    var listener = new TcpListener(IPAddress.Loopback, 0);
                    listener.Start();
                    // Serve starts accepting connections in the background before any client is
                    // made.
                    var server = Serve(listener, certificate);
                    var url = $"https://127.0.0.1:{((IPEndPoint)listener.LocalEndpoint).Port}/";
                    try
                    {
                        // The pin list is the app's own pins plus this certificate's public key.
                        // GetPublicKeyString gives upper-case hex, and it is lower-cased before
                        // being added.
                        var pinned = Service<IPreparedHttpClient>().Init(new List<string>(WebServiceDetails.PubKey) { certificate.GetPublicKeyString().ToLowerInvariant() });
                        Assert.Equal("ok", await pinned.GetStringAsync(url));
                        var other = Service<IPreparedHttpClient>().Init(WebServiceDetails.PubKey);
                        // With no pin for this certificate, the rejected connection shows up as an
                        // HttpRequestException.
                        await Assert.ThrowsAsync<HttpRequestException>(() => other.GetStringAsync(url));
                    }
                    finally
                    {
                        // Stopping the listener makes the pending accept throw, which ends Serve.
                        // Serve is awaited so it has finished before the certificate is disposed.
                        listener.Stop();
                        await server;
                    }
                }
            }
        }

        /// <summary>A TLS server that answers "ok" to each request, until the listener stops.</summary>
        static async Task Serve(TcpListener listener, X509Certificate2 certificate)
        {
            while (true)
            {
                TcpClient client;
                // Once the listener has stopped, the accept fails, and that ends the loop.
                try
                {
                    client = await listener.AcceptTcpClientAsync();
                }
                catch (Exception)
                {
                    return;
                }
                using (client)
                using (var tls = new SslStream(client.GetStream()))
                {
                    // Any failure on one connection is swallowed, such as the handshake the
                    // unpinned client rejects, so that the loop goes on serving the next client.
                    try
                    {
                        await tls.AuthenticateAsServerAsync(certificate);
                        var reader = new StreamReader(tls, Encoding.ASCII);
                        // Header lines are read up to the blank line that ends them, and the
                        // content of the request is not used.
                        while (!string.IsNullOrEmpty(await reader.ReadLineAsync()))
                        {
                        }
                        // Content-Length 2 matches "ok", and Connection: close tells the client
                        // that this connection carries only one answer.
                        var answer = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 2\r\nConnection: close\r\n\r\nok");
                        await tls.WriteAsync(answer, 0, answer.Length);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }
    }
}
