/*
 * Computes a name-based version 5 UUID by the standard scheme: SHA-1 over the namespace bytes
 * followed by the UTF-8 name, keeping the first 16 hash bytes.
 */
namespace Pro.Common.Utility;

using System;
using System.Security.Cryptography;
using System.Text;

public static class Version5Guid
{
    public static Guid Create(
        Guid namespaceId,
        string name)
    {
        var namespaceBytes = namespaceId.ToByteArray();
        // Guid.ToByteArray stores the first three fields little-endian; swapping yields the
        // big-endian order that is hashed.
        SwapByteOrder(namespaceBytes);

        var nameBytes = Encoding.UTF8.GetBytes(name);
        var data = new byte[namespaceBytes.Length + nameBytes.Length];
        Buffer.BlockCopy(namespaceBytes, 0, data, 0, namespaceBytes.Length);
        Buffer.BlockCopy(nameBytes, 0, data, namespaceBytes.Length, nameBytes.Length);

        var hash = SHA1.HashData(data);
        var guid = new byte[16];
        Array.Copy(hash, 0, guid, 0, 16);

        // Keeps the low nibble and sets the version to 5, so 0xAB becomes 0x5B; the next line
        // forces the top variant bits to 10.
        guid[6] = (byte)((guid[6] & 0x0F) | 0x50);
        guid[8] = (byte)((guid[8] & 0x3F) | 0x80);
        SwapByteOrder(guid);

        return new Guid(guid);
    }

    private static void SwapByteOrder(byte[] guid)
    {
        Swap(guid, 0, 3);
        Swap(guid, 1, 2);
        Swap(guid, 4, 5);
        Swap(guid, 6, 7);
    }

    private static void Swap(byte[] bytes, int left, int right)
    {
        (bytes[left], bytes[right]) = (bytes[right], bytes[left]);
    }
}
