/*
 * Supplies one shared source of cryptographically strong random bytes, held by MathEx; GetByte
 * fills a fresh one-byte buffer from the platform generator.
 */
namespace GalsavanFramework.Mathematics
{
    public static class MathEx
    {
        public static SecureRandom RandomNumberGenerator { get; } = new SecureRandom();
    }

    /// <summary>
    /// Kryptographisch sichere Zufallszahlen.
    /// </summary>
    public sealed class SecureRandom
    {
        private readonly System.Security.Cryptography.RandomNumberGenerator _Generator = System.Security.Cryptography.RandomNumberGenerator.Create();

        public byte GetByte()
        {
            var buffer = new byte[1];
            // Serializes GetBytes calls from threads that share the one instance.
            lock (_Generator)
                _Generator.GetBytes(buffer);
            return buffer[0];
        }
    }
}
