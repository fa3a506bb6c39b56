/*
 * Runs one login round trip in a single process. ExampleClient supplies the packet key bytes, the
 * seed bytes and a counter byte. The client half builds and encrypts a WebReqLogin. The server
 * half reads that request's header and body with the same key and seed, then answers with an
 * encrypted WebResLogin, which the client half reads back. Both halves share the key and seed
 * arrays taken from the client, so they agree by construction, and the last step repeats the
 * header read with a different key.
 */
using System;
using System.Text;
using NPCommonLib;
using NPWebPacketLib;
using WebSharedLib;
using WebSharedLib.PacketContent;

namespace WebPacketExample
{
    // The client side of a session: the packet key and seed, and the header bytes.
    public class ExampleClient : INPWebClient
    {
        /// <summary>
        /// Returned by GetSeniorNo and replaced by SetSeniorByte; it starts as the value given to
        /// the constructor, which is 7 in Main.
        /// </summary>
        private Byte seniorNo;
        /// <summary>
        /// Counter that InitByte sets to 0 and EvenByte raises by one; as a Byte in C#'s default
        /// unchecked context it wraps from 255 back to 0.
        /// </summary>
        private Byte subByte;
        private String randK;

        /// <summary>
        /// InitByte fills both arrays from the UTF-8 bytes of the Security test key and seed, so
        /// every ExampleClient holds the same values.
        /// </summary>
        public Byte[] CreeperID { get; set; }
        public Byte[] SlotFiller { get; set; }

        public ExampleClient(Byte seniorNo, String randK)
        {
            this.seniorNo = seniorNo;
            this.randK = randK;
            // InitByte must run here so that CreeperID and SlotFiller are set before Main reads
            // them.
            InitByte();
        }

        public void InitByte()
        {
            Security security = new Security();
            CreeperID = Encoding.UTF8.GetBytes(security.PACKET_TEST_KEY);
            SlotFiller = Encoding.UTF8.GetBytes(security.PACKET_TEST_SEED);
            subByte = 0;
        }

        public Byte GetSeniorNo() { return seniorNo; }
        public void SetSeniorByte(Byte subSide) { seniorNo = subSide; }
        public Byte GetSubByte() { return subByte; }
        public String GetSaveRandK() { return randK; }
        public void EvenByte() { subByte++; }
    }

    public static class Program
    {
        public static void Main()
        {
            ExampleClient client = new ExampleClient(7, "session-42");
            // The server and client halves below reuse these same two arrays, which is why the
            // server can read what the client wrote.
            Byte[] key = client.CreeperID, seed = client.SlotFiller;

            // Client: a login request, header and body encrypted with the client's key and seed.
            WebReqLogin login = new WebReqLogin();
            login.Content.PubID = "player-001";
            login.Content.PubType = WebSharedLib.Define.PubType.FenretoS;
            login.Content.StoreType = 1;
            login.Content.Version = 10203;
            login.Content.OSType = WebSharedLib.Define.OSType.ANDROID;
            login.Content.ProfileUrl = "http://localhost/profile/player-001.png";
            NPWebRequest request = new NPWebRequest();
            request.Header = login.SerializeHeader(client);
            request.Data = login.SerializeContent(client);
            // This runs only after both SerializeHeader and SerializeContent, so any GetSubByte
            // read during either call sees 0; a second request from this client would see 1.
            client.EvenByte();
            Console.WriteLine("client: POST " + login.MainUrl + login.GetApiURL());
            Console.WriteLine("client: header " + request.Header);
            Console.WriteLine("client: data   " + request.Data);

            // Server: read the header and body back.
            NPWebRequestHeader header = NPWebPacketUtil.GetRequestHeader(key, seed, request);
            RequestLogin body = NPWebPacketUtil.GetRequestContent<RequestLogin>(key, seed, request);
            Console.WriteLine(String.Format("server: header SeniorID={0} JuniorID={1} LogExID={2}", header.SeniorID, header.JuniorID, header.LogExID));
            Console.WriteLine(String.Format("server: login PubID={0} Version={1} ProfileUrl={2}", body.PubID, body.Version, body.ProfileUrl));

            // Server: answer with a response encrypted the same way.
            WebResLogin answer = new WebResLogin();
            answer.Result = NPWebResPacket.Success;
            answer.PubID = body.PubID;
            // The token is built from the LogExID the server read out of the request header.
            answer.Token = "token-" + header.LogExID;
            // The profile URL goes back encrypted with the same key and seed, and the client turns
            // it back with Util.DecryptProfileUrl further down.
            answer.EncryptProfileUrl = Util.EncrypProfileUrl(body.ProfileUrl, key, seed);
            NPWebResponse response = new NPWebResponse();
            response.Data = answer.Serialize(key, seed);
            Console.WriteLine("server: response " + response.Data);

            // Client: read the response.
            WebResLogin result = NPWebPacketSerialization.Deserialize<WebResLogin>(key, seed, response.Data);
            Console.WriteLine(String.Format("client: Result={0} (Success={1}) Token={2}", result.Result, result.Result == NPWebResPacket.Success, result.Token));
            Console.WriteLine("client: as JSON " + result.JsonString());
            Console.WriteLine("client: profile URL " + Util.DecryptProfileUrl(result.EncryptProfileUrl, key, seed));
            Console.WriteLine("client: error " + new NPError(ResponseKey.ERROR_VERSION, "client version too old"));

            // A server with the wrong key: the error is logged to standard error and the header is null.
            Byte[] wrongKey = Encoding.UTF8.GetBytes("not-the-packet-key");
            NPWebRequestHeader bad = NPWebPacketUtil.GetRequestHeader(wrongKey, seed, request);
            Console.WriteLine("server with a wrong key: header is " + (bad == null ? "null" : "not null"));
        }
    }
}
