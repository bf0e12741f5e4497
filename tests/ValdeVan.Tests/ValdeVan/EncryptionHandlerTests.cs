using System;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using ValdeVan.FluidTools.Network;
using Xunit;

namespace ValdeVan.Tests.ValdeVan
{
    public class EncryptionHandlerTests
    {
        private class Recorder : HttpMessageHandler
        {
            public HttpRequestMessage Seen;
            protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                Seen = request;
                return Task.FromResult(new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent("") });
            }
        }

        [Fact]
        public void AFailingEncryptSendsNothingInPlainText()
        {
            var sent = new Recorder();
            var client = new HttpMessageInvoker(new EncryptionMessageHandler(t => throw new InvalidOperationException("no key"), t => t, new[] { "tid" }) { InnerHandler = sent });
            var request = new HttpRequestMessage(HttpMethod.Post, "http://localhost/x") { Content = new StringContent("tid=secret", Encoding.UTF8, "application/x-www-form-urlencoded") };

            Assert.Throws<InvalidOperationException>(() => client.SendAsync(request, CancellationToken.None).GetAwaiter().GetResult());
            Assert.Null(sent.Seen);
            // a request without content has nothing to encrypt and still goes out
            client = new HttpMessageInvoker(new EncryptionMessageHandler(t => "E" + t, t => t, new[] { "tid" }) { InnerHandler = sent });
            client.SendAsync(new HttpRequestMessage(HttpMethod.Post, "http://localhost/x"), CancellationToken.None).GetAwaiter().GetResult();
            Assert.NotNull(sent.Seen);
        }
    }
}
