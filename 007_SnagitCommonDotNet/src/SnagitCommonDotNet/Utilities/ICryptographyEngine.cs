/*
 * Encrypts text and decrypts it back, taking and returning strings.
 */
namespace SnagitCommonDotNet.Utilities
{
    public interface ICryptographyEngine
    {
        string Encrypt(string plainText);

        string Decrypt(string encryptedText);
    }
}
