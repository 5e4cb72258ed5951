// Demeanor.StringEncryptor: plain stand-in for the string-hiding runtime; hands every text back as it is.
namespace Demeanor
{
	public static class StringEncryptor
	{
		public static string ᐁ(string sText)
		{
			return sText;
		}

		public static string Decrypt(string sText)
		{
			return sText;
		}

		public static string Decode(string sText)
		{
			return sText;
		}
	}
}
