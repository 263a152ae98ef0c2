/*
 * Facebook login request keys: email and certificate; Max counts them.
 */
namespace GMProtocol
{
	public enum FacebookLoginRequestParam : byte
	{
		LoginEmail = 0,
		LoginFBCertificate = 1,
		Max = 2
	}
}
