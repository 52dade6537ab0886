// Stand-in for the Identity server, which can't be had here. It answers
// GET /api/sessions?userId=... with the sessions that sessions.json holds for that user, in the
// project's own MSReturn envelope, on the loopback address given as its argument.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using Pelrino.CP.QR.Helper;

namespace IdentityServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            Uri address = new Uri(args.Length > 0 ? args[0] : "http://127.0.0.1:5080/");
            if (!address.IsLoopback)
            {
                Console.WriteLine("The stand-in listens on loopback addresses only.");
                return;
            }

            List<MSSession> sessions = JsonConvert.DeserializeObject<List<MSSession>>(
                File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sessions.json")));

            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(address.ToString());
            listener.Start();
            Console.WriteLine("Identity server stand-in listening on " + address);

            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                MSReturn<List<MSSession>> reply = Answer(context.Request, sessions);
                byte[] body = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(reply));
                context.Response.StatusCode = reply.Code;
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }

        private static MSReturn<List<MSSession>> Answer(HttpListenerRequest request, List<MSSession> sessions)
        {
            MSReturn<List<MSSession>> reply;
            if (request.Url.AbsolutePath != "/api/sessions")
            {
                reply = new MSReturn<List<MSSession>>(404) { Message = "Not found." };
            }
            else if (!Guid.TryParse(request.QueryString["userId"], out Guid userId))
            {
                reply = new MSReturn<List<MSSession>>(400) { Message = "The sessions could not be read." };
                reply.AddError("userId", "userId is not a valid GUID.", code: 400);
            }
            else
            {
                reply = new MSReturn<List<MSSession>>(200) { Success = true, Data = sessions.Where(x => x.UserId == userId).ToList() };
            }
            return reply;
        }
    }
}
