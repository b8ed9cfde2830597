/*
 * Callback type mapping one byte array to another; the encrypt flag selects direction.
 */
namespace GooglePlayGames.BasicApi
{
public delegate byte[] BufferEncrypter(bool encrypt, byte[] data);
}
