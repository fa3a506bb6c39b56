/*
 * Holds login and test key and seed strings as instance fields, so each Security object carries
 * its own set.
 */
namespace WebSharedLib
{
    public class Security
    {
        public string PACKET_LOGIN_KEY = "";

        public string PACKET_LOGIN_SEED = "";

        public string PACKET_TEST_KEY = "PACKET_TEST_KEY_PLACEHOLDER";

        public string PACKET_TEST_SEED = "PACKET_TEST_SEED_PLACEHOLDER";
    }
}
