/*
 * Serializes request and response packets with a fake client's key and seed and reads them back,
 * as the game client and server would. Client supplies the key, seed, random id and the senior and
 * junior header bytes. The tests check that the body is encrypted JSON, that headers are refilled
 * from the client, that empty values stay empty, and that a wrong key gives null with an error on
 * Console.Error.
 */
using System;
using System.IO;
using System.Text;
using NPCommonLib;
using NPCommonLib.Json;
using NPWebPacketLib;
using WebSharedLib;
using WebSharedLib.PacketContent;
using Xunit;

public class WebPacketTests
{
    class Client : INPWebClient
    {
        /// <summary>
        /// senior starts at 3 and junior at 0. Header serialization reads both through GetSeniorNo
        /// and GetSubByte.
        /// </summary>
        Byte senior = 3, junior;
        public Byte[] CreeperID { get; set; } = Encoding.UTF8.GetBytes("test-key");
        public Byte[] SlotFiller { get; set; } = Encoding.UTF8.GetBytes("test-seed");
        public void InitByte() { junior = 0; }
        public Byte GetSeniorNo() { return senior; }
        public void SetSeniorByte(Byte subSide) { senior = subSide; }
        public Byte GetSubByte() { return junior; }
        public String GetSaveRandK() { return "rand"; }
        /// <summary>
        /// Each call raises junior by one, which the next serialized header carries.
        /// </summary>
        public void EvenByte() { junior++; }
    }

    /// <summary>
    /// xUnit makes a new test class instance per test, so every test starts with junior at 0.
    /// </summary>
    readonly Client client = new Client();

    WebReqLogin Login()
    {
        WebReqLogin login = new WebReqLogin();
        login.Content.PubID = "p1";
        login.Content.Version = 7;
        return login;
    }

    [Fact]
    public void ClientEncryptsBodyWithItsKeyAndSeed()
    {
        WebReqLogin login = Login();
        String data = login.SerializeContent(client);
        Assert.DoesNotContain("p1", data);
        // Decrypting with the same key and seed gives back exactly the JSON of the content.
        Assert.Equal(NPJson.ToString(login.Content), NPCrypt.Decrypt(data, client.CreeperID, client.SlotFiller));
    }

    [Fact]
    public void ServerReadsHeaderAndBody()
    {
        WebReqLogin login = Login();
        NPWebRequest request = new NPWebRequest { Header = login.SerializeHeader(client), Data = login.SerializeContent(client) };
        // The server side reads with the same key and seed. LogExID comes from the client's
        // GetSaveRandK.
        NPWebRequestHeader header = NPWebPacketUtil.GetRequestHeader(client.CreeperID, client.SlotFiller, request);
        RequestLogin body = NPWebPacketUtil.GetRequestContent<RequestLogin>(client.CreeperID, client.SlotFiller, request);
        Assert.Equal("rand", header.LogExID);
        Assert.Equal("p1", body.PubID);
        Assert.Equal(7, body.Version);
    }

    [Fact]
    public void ResponseRoundTripsGenericAndByType()
    {
        WebResLogin res = new WebResLogin { Result = NPWebResPacket.FailLogin, Token = "t" };
        String text = res.Serialize(client.CreeperID, client.SlotFiller);
        WebResLogin back = NPWebPacketSerialization.Deserialize<WebResLogin>(client.CreeperID, client.SlotFiller, text);
        WebResLogin byType = (WebResLogin)NPWebPacketSerialization.Deserialize(client.CreeperID, client.SlotFiller, text, typeof(WebResLogin));
        // FailLogin arrives as -2 through the generic overload, and the Type overload returns the
        // same packet type.
        Assert.Equal(-2, back.Result);
        Assert.Equal("t", byType.Token);
    }

    [Fact]
    public void ProfileUrlRoundTripsAndEmptyStaysEmpty()
    {
        String url = "http://host/p.png";
        String enc = Util.EncrypProfileUrl(url, client.CreeperID, client.SlotFiller);
        Assert.NotEqual(url, enc);
        Assert.Equal(url, Util.DecryptProfileUrl(enc, client.CreeperID, client.SlotFiller));
        // An empty URL passes through unchanged both ways.
        Assert.Equal("", Util.EncrypProfileUrl("", client.CreeperID, client.SlotFiller));
        Assert.Equal("", Util.DecryptProfileUrl("", client.CreeperID, client.SlotFiller));
    }

    [Fact]
    public void ErrorPrintsCodeAndMessage()
    {
        // ERROR_VERSION prints as code 101.
        Assert.Equal("Code:101, Message:old", new NPError(ResponseKey.ERROR_VERSION, "old").ToString());
    }

    [Fact]
    public void NullBodyGivesEmptyContent()
    {
        // A request with no content serializes to an empty string.
        Assert.Equal("", new WebReqMainInfoSample().SerializeContent(client));
    }

    [Fact]
    public void HeaderIsRefilledFromClientOnEverySerialization()
    {
        WebReqLogin login = Login();
        // These hand-set values are overwritten: after one EvenByte the header holds senior 3 and
        // junior 1, not 9 and 9.
        login.WebReqHeader.Set(9, 9, "by hand");
        login.SerializeHeader(client);
        client.EvenByte();
        String text = login.SerializeHeader(client);
        NPWebRequestHeader header = NPWebPacketSerialization.Deserialize<NPWebRequestHeader>(client.CreeperID, client.SlotFiller, text);
        Assert.Equal(3, header.SeniorID);
        Assert.Equal(1, header.JuniorID);
        Assert.Equal("rand", header.LogExID);
    }

    [Fact]
    public void WrongKeyGivesNullAndLogsError()
    {
        NPWebRequest request = new NPWebRequest { Header = Login().SerializeHeader(client) };
        StringWriter err = new StringWriter();
        TextWriter old = Console.Error;
        // Console.Error is put back in finally, so a failed assert does not leave later tests
        // writing to this StringWriter.
        Console.SetError(err);
        try
        {
            Assert.Null(NPWebPacketUtil.GetRequestHeader(Encoding.UTF8.GetBytes("wrong"), client.SlotFiller, request));
        }
        finally
        {
            Console.SetError(old);
        }
        Assert.Contains("[NPWebPacketUtil] GetRequestHeader", err.ToString());
    }

    [Fact]
    public void NoCryptGivesPlainJson()
    {
        WebResLogin res = new WebResLogin { Token = "t" };
        // With encryption off, a null key and seed are accepted and the text is the packet's plain
        // JSON.
        String text = NPWebPacketSerialization.Serialize(null, null, res, false);
        Assert.Equal(res.JsonString(), text);
        Assert.Equal("t", NPWebPacketSerialization.Deserialize<WebResLogin>(null, null, text, false).Token);
    }
}
