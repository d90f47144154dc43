// Stand-ins for the servers the program talks to, on localhost only: the review service (a working
// replacement), the user service and the ad site (plain stand-ins). See README.md.
using System;
using System.IO;
using System.Net;
using System.ServiceModel;
using System.Text;
using System.Threading;

namespace DravoLioServers
{
    public static class Program
    {
        /// <summary>
        /// Arguments: the users, each as name:password.
        /// </summary>
        public static void Main(string[] args)
        {
            Start(8731, args);
            Console.WriteLine("Review service: http://localhost:8731/DravoLioBookReviewService");
            Console.WriteLine("User service:   http://localhost:8732/DravoLioUserInfoService");
            Console.WriteLine("Ad site:        http://localhost:8733/advimage.html");
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>
        /// Starts the review service on port, the user service on port + 1 and the ad site on
        /// port + 2.
        /// </summary>
        public static void Start(int port, string[] users)
        {
            BasicHttpBinding binding = new BasicHttpBinding();
            binding.HostNameComparisonMode = HostNameComparisonMode.Exact;
            ServiceHost reviewhost = new ServiceHost(new ReviewService(), new Uri("http://localhost:" + port + "/DravoLioBookReviewService"));
            reviewhost.AddServiceEndpoint(typeof(IDravoLioBookReviewService), binding, "");
            reviewhost.Open();
            ServiceHost userhost = new ServiceHost(new UserService(users), new Uri("http://localhost:" + (port + 1) + "/DravoLioUserInfoService"));
            userhost.AddServiceEndpoint(typeof(IDravoLioUserInfoService), binding, "");
            userhost.Open();

            string site = "http://localhost:" + (port + 2) + "/";
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(site);
            listener.Start();
            Thread adsite = new Thread(delegate()
            {
                while (true)
                {
                    ServeAdSite(listener.GetContext(), site);
                }
            });
            adsite.IsBackground = true;
            adsite.Start();
        }

        /// <summary>
        /// advimage.html with this site's address in it, or one of the pictures beside it.
        /// </summary>
        private static void ServeAdSite(HttpListenerContext context, string site)
        {
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AdSite", Path.GetFileName(context.Request.Url.AbsolutePath));
            byte[] body = new byte[0];
            if (!File.Exists(file))
            {
                context.Response.StatusCode = 404;
            }
            else if (file.EndsWith(".html"))
            {
                context.Response.ContentType = "text/html; charset=utf-8";
                body = Encoding.UTF8.GetBytes(File.ReadAllText(file).Replace("{site}", site));
            }
            else
            {
                context.Response.ContentType = "image/png";
                body = File.ReadAllBytes(file);
            }
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }
}
