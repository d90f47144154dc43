using System;
using System.IO;
using System.ServiceModel;
using System.Threading;
using CalraVik.DravoLioBookReviewServiceReference;
using CyreRa.DravoLioUserInfoServiceReference;
using Xunit;

namespace DravoLio.Tests
{
    /// <summary>
    /// Starts the stand-ins of stubs/DravoLioServers once, at the ports the tests' App.config names.
    /// </summary>
    public class StandInServers
    {
        public StandInServers()
        {
            DravoLioServers.Program.Start(18731, new string[] { "reader:secret" });
        }
    }

    /// <summary>
    /// The jobs that talk to servers. Mono cannot read a client endpoint from config while WPF
    /// assemblies are loaded, so the clients get the stand-ins' addresses here; the ad page comes
    /// from the tests' App.config as the program reads it.
    /// </summary>
    public class ServerJobsTests : IClassFixture<StandInServers>
    {
        [Fact]
        public void ReviewPostedIsReadBackForItsSection()
        {
            DravoLioBookReviewServiceClient client = new DravoLioBookReviewServiceClient(new BasicHttpBinding(),
                new EndpointAddress("http://localhost:18731/DravoLioBookReviewService"));
            Assert.True(client.WriteBookReview("书", "第一章", "好书", "reader", "2026-12-14"));
            client.WriteBookReview("书", "第二章", "别章", "reader", "2026-12-14");

            // BookReviewControl reads through the ...Async call and its Completed event.
            GetBookReviewCompletedEventArgs answer = null;
            ManualResetEvent done = new ManualResetEvent(false);
            client.GetBookReviewCompleted += delegate(object sender, GetBookReviewCompletedEventArgs e)
            {
                answer = e;
                done.Set();
            };
            client.GetBookReviewAsync("书", "第一章", "1");
            Assert.True(done.WaitOne(20000));
            BookReviewDataContract review = Assert.Single(answer.Result);
            Assert.Equal(new[] { "好书", "reader", "2026-12-14" }, new[] { review.SectionReview, review.WriteReviewAuthor, review.WriteReviewDate });
            client.Close();
        }

        [Fact]
        public void LoginAcceptsOnlyAListedUser()
        {
            ChannelFactory<IDravoLioUserInfoService> factory = new ChannelFactory<IDravoLioUserInfoService>(new BasicHttpBinding(),
                new EndpointAddress("http://localhost:18732/DravoLioUserInfoService"));
            IDravoLioUserInfoService users = factory.CreateChannel();
            Assert.True(users.VerifyUserInfo("reader", "secret"));
            Assert.False(users.VerifyUserInfo("reader", "wrong"));
            Assert.False(users.VerifyUserInfo("stranger", "secret"));
            factory.Close();
        }

        [Fact]
        public void AdPicturesAreSavedIntoAdvImage()
        {
            // Joined as the code joins it: Mono's test domain gives BaseDirectory no closing separator.
            string dir = AppDomain.CurrentDomain.BaseDirectory + "AdvImage";
            if (Directory.Exists(dir))
            {
                Directory.Delete(dir, true);
            }
            FetchUrlContent.DownloadAdvImage();
            Assert.True(File.Exists(Path.Combine(dir, "adv1.png")));
            Assert.True(File.Exists(Path.Combine(dir, "adv2.png")));
        }
    }
}
