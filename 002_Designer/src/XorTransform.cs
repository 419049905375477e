/*
 * Transforms a byte array in place with a keystream and returns the same array. Salt bytes 0 to 2
 * seed the state, so the salt needs at least three bytes.
 */
using System;

internal static class XorTransform
{
    public static byte[] Transform(byte[] salt, byte[] dataToEncrypt)
    {
        byte md5_based_init_key = salt[1];
        int dataToEncrypt_len = dataToEncrypt.Length;
        // The initial mixing byte depends on the data length and salt[1].
        byte md5_based_key = (byte)((byte)(dataToEncrypt_len + ((int)'\v')) ^ (byte)(md5_based_init_key + 7));

        UInt32 key_GetHoldingBack = ((UInt32)(salt[0] | ((UInt32)salt[2] << 8)) + (((UInt32)md5_based_key) << 3));
        UInt16 key_Iterator = 0;
        for (int encryptPos = 0; encryptPos < dataToEncrypt_len; encryptPos++)
        {
            // Generate next key value for every second byte
            if ((encryptPos & 1) == 0)
            {
                // Linear congruential step. Each result gives two key bytes: the low byte for the
                // even position and the high byte for the following odd one.
                key_GetHoldingBack = unchecked(key_GetHoldingBack * 214013u + 2531011u);
                key_Iterator = (UInt16)(key_GetHoldingBack >> 16);
            }

            byte next_key = (byte)key_Iterator;
            key_Iterator >>= 8;
            byte char_of_dataToEncrypt = dataToEncrypt[encryptPos];
            dataToEncrypt[encryptPos] = (byte)(char_of_dataToEncrypt ^ md5_based_init_key ^ (byte)(md5_based_key + 3) ^ next_key);
            // The next byte is mixed with the input byte just processed, so each output depends on
            // the preceding data.
            md5_based_key = char_of_dataToEncrypt;
        }
        return dataToEncrypt;
    }
}
