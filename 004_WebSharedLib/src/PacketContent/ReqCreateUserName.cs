/*
 * Payload for the user-name creation request, carrying only the chosen name.
 */
namespace WebSharedLib.PacketContent
{
	public class ReqCreateUserName
	{
		public string userName;
	}
}
