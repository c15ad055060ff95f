/*
 * Enciphers and deciphers byte buffers as arrays of 32-bit words with a keyed block cipher.
 * Encrypt packs the bytes four per word with the byte count appended as an extra word, runs the
 * word-level Encrypt, and unpacks every word. Decrypt packs without a length word, runs the
 * word-level Decrypt, and takes the byte count from the last deciphered word, so it expects input
 * produced by Encrypt with the same key. Results go into the caller's outVal, which is resized to
 * the output length.
 */
using UnityEngine;


public static class NetEncrypt
{
    /// <summary>
    /// Returns false and leaves outVal untouched for null or empty data. Otherwise it returns true,
    /// including when ToByteArray logs an error and returns early.
    /// </summary>
    public static bool Encrypt(ref BetterList<byte> outVal, BetterList<byte> Data, byte[] Key)
    {
        if (Data == null || Data.size == 0)
            return false;
        NetEncrypt.ToByteArray(ref outVal, NetEncrypt.Encrypt(NetEncrypt.ToUInt32Array(Data, true), NetEncrypt.ToUInt32Array(Key,false)),false);
        return true;
    }

    public static bool Decrypt(ref BetterList<byte> outVal, BetterList<byte> Data, byte[] Key)
    {
        return Decrypt(ref outVal, Data, Data.size, Key);
    }

    /// <summary>
    /// Only the first min(DataLen, Data.size) bytes are used, so a longer buffer can be passed
    /// along with the real message length.
    /// </summary>
    public static bool Decrypt(ref BetterList<byte> outVal, BetterList<byte> Data,int DataLen, byte[] Key)
    {
        if (Data == null || Data.size == 0 || 0 >= DataLen)
            return false;
        NetEncrypt.ToByteArray(ref outVal, NetEncrypt.Decrypt(NetEncrypt.ToUInt32Array(Data, DataLen, false), NetEncrypt.ToUInt32Array(Key,false)), true);
        return true;
    }

    /// <summary>
    /// Encipher the specified data using BTEA.
    /// </summary>
    public static uint[] Encrypt(uint[] v, uint[] k)
    {
        // The words in v are changed in place and v is returned. With fewer than two words nothing
        // is enciphered; the byte-level Encrypt always adds a length word, so even one byte yields
        // two words.
        int n = v.Length - 1;

        if (n < 1)
            return v;

        // A key shorter than four words is zero-padded into a new array. Only indices 0 to 3 are
        // ever read, so any extra words are ignored.
        if (k.Length < 4)
        {
            uint[] key = new uint[4];
            k.CopyTo(key, 0);
            k = key;
        }
        
        uint z = v[n], y = v[0], sum = 0, e, DELTA = 0x9e3779b9;
        int p, q;

        // The round count shrinks as the block grows: 3 words give n = 2 and q = 6 + 52 / 3 = 23,
        // while 53 or more words give the minimum of 6.
        q = 6 + 52 / (n + 1);
        while (q-- > 0)
        {
            sum += DELTA;
            e = (sum >> 2) & 3;
            for (p = 0; p < n; p++)
            {
                y = v[p + 1];

                uint z1 = NetHelp.MoveLeftTick( y, 2);
                uint z2 = NetHelp.MoveLeftTick(z, 4);

                uint z3 = k[(p & 3) ^ (int)e];
                z3 = (sum ^ y) + (z3 ^ z);
                uint z4 = ((z >> 5) ^ z1) + ((y >> 3) ^ z2);
                uint z5 = z4 ^ z3;
                z = v[p] += z5;
            }

            // The last word is mixed using the first word as its neighbour, which closes the words
            // into a ring.
            y = v[0];

            uint z11 = NetHelp.MoveLeftTick(y, 2);
            uint z12 = NetHelp.MoveLeftTick(z, 4);

            uint z13 = k[(p & 3) ^ (int)e];
            z13 = (sum ^ y) + (z13 ^ z);
            uint z14 = ((z >> 5) ^ z11) + ((y >> 3) ^ z12);
            uint z15 = z14 ^ z13;
            z = v[n] += z15;
        }

        return v;
    }

    /// <summary>
    /// Decipher the specified data using BTEA.
    /// </summary>
    public static uint[] Decrypt(uint[] v, uint[] k)
    {
        try
        {
			int n = v.Length - 1;
			
			if (n < 1)
				return v;
	
			if (k.Length < 4)
			{
				uint[] key = new uint[4];
				k.CopyTo(key, 0);
				k = key;
			}
			
			uint z = v[n], y = v[0], sum, e, DELTA = 0x9e3779b9;
			int p, q;
			
			q = 6 + 52 / (n + 1);
			// Starts sum at the value Encrypt reaches after q rounds and subtracts one step per
			// round, in wrapping unsigned arithmetic, so the loop runs the same q rounds in
			// reverse order.
			sum = (uint)(q * DELTA);
			
			while (sum != 0)
			{
				e = (sum >> 2) & 3;
				
				for (p = n; p > 0; p--)
				{
					z = v[p - 1];

                    uint z1 = NetHelp.MoveLeftTick(y, 2);
                    uint z2 = NetHelp.MoveLeftTick(z, 4);

                    uint z3 = k[(p & 3) ^ (int)e];
                    y = v[p] -= ((z >> 5) ^ z1) + ((y >> 3) ^ z2) ^ (sum ^ y) + (z3 ^ z);
				}
				
				z = v[n];

                uint z4 = NetHelp.MoveLeftTick(y, 2);
                uint z5 = NetHelp.MoveLeftTick(z, 4);

                uint z6 = k[(p & 3) ^ (int)e];
                y = v[0] -= ((z >> 5) ^ z4) + ((y >> 3) ^ z5) ^ (sum ^ y) + (z6 ^ z);
				
				sum -= DELTA;
			}
		}
        catch (System.Exception e)
        {
            UnityEngine.Debug.LogError("[Error NetEncrypt.Decrypt]:" + e.Message);
        }
		
		return v;
    }



    static uint[] ToUInt32Array(byte[] Data, bool IncludeLength)
    {
        // The word count rounds up: 5 bytes give 2 words, or 3 with IncludeLength, where the last
        // word holds 5. Byte i goes into word i / 4, at a position chosen from i mod 4.
        uint count=(uint)((Data.Length & 3) == 0 ? Data.Length/4 : Data.Length / 4 + 1);
        uint[] arr;

        if (IncludeLength)
        {
            arr = new uint[count + 1];
            arr[count] = (uint)Data.Length;
        }
        else
        {
            arr = new uint[count];
        }


        count = (uint)Data.Length;

        uint index;
        for (uint i = 0; i < count; i++)
        {
            index = i >> 2;
            ushort shift = (ushort)NetHelp.MoveLeftTick(((uint)i & 0x3 ), 3);
            arr[index] |= NetHelp.MoveLeftTick(Data[i], shift);
        }

        return arr;
    }

    static uint[] ToUInt32Array(BetterList<byte> Data,int Len, bool IncludeLength)
    {
        uint[] arr = null;
        try
        {
            // Uses the same packing as the byte[] overload, limited to min(Len, Data.size) bytes.
            // On an exception it logs and returns arr as it stands, which may be null.
            int dataLen = Mathf.Min(Len, Data.size);
            uint count = (uint)((dataLen & 3) == 0 ? dataLen >> 2: (dataLen >> 2) + 1);

            if (IncludeLength)
            {
                arr = new uint[count + 1];
                arr[count] = (uint)dataLen;
            }
            else
            {
                arr = new uint[count];
            }

            
            count = (uint)dataLen;
            
            uint index;
            uint val;
            ushort shift = 0;
            uint val2;

            for (uint i = 0; i < count; i++)
            {
                index = i >> 2;
                val = arr[index];
                shift = (ushort)NetHelp.MoveLeftTick(((uint)i & 0x3), 3);
                val2= NetHelp.MoveLeftTick(Data[(int)i], shift);
                val |= val2;
                arr[index] = val;
            }

            }
            catch (System.Exception e)
            {
                UnityEngine.Debug.LogError("[Error NetEncrypt.ToUInt32Array]:" + e.Message);
            }

            return arr;
    }

    static uint[] ToUInt32Array(BetterList<byte> Data, bool IncludeLength)
    {      
        return NetEncrypt.ToUInt32Array(Data, Data.size, IncludeLength);
    }


    
    static void ToByteArray(ref BetterList<byte> outVal, uint[] Data, bool IncludeLength)
    {
        try
        {

            // With IncludeLength the byte count is read from the last word; otherwise every word
            // gives four bytes, so 3 words give 12. Lengths below 0 or above 1 << 21 (2,097,152)
            // are logged and leave outVal unchanged.
            int len = (int)(IncludeLength ? (int)Data[Data.Length - 1] : (Data.Length << 2));
            if (0 > len)
            {
                UnityEngine.Debug.LogError("[Error NetEncrypt.ToByteArray Len Error ]:" + len);
                return;
            }
            if ((1 << 21) < len)
            {
                UnityEngine.Debug.LogError("[Error NetEncrypt.ToByteArray Too Big Size]:"+len);
                return;
            }

            outVal.Resize(len);
            int index = 0;
            for (int i = 0; i < len; i++)
            {
                ushort shift = (ushort)NetHelp.MoveLeftTick(((uint)i & (0x3)), 3);
                index = i >> 2;

                outVal[i] = (byte)(Data[index] >> shift);

            }
        }
        catch (System.Exception e)
        {
            UnityEngine.Debug.LogError("[Error NetEncrypt.ToByteArray]:" + e.Message);
        }

    }

}
