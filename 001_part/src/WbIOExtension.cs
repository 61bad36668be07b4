/*
 * Byte helpers: one reads a stream to its end into an array, and the others join two or three
 * arrays end to end.
 */
using System.IO;

using UnityEngine;

public static class WbIOExtension
{
	public static byte[] ConvertToByteArray(this Stream input)
	{
		byte[] buffer = new byte[16*1024];
		
        using(MemoryStream ms = new MemoryStream())
        {
            int read;
            // Reads from the stream's current position in 16 KB chunks until Read returns 0, and
            // writes only the bytes actually read each time.
            while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
            {
                ms.Write(buffer, 0, read);
            }
            return ms.ToArray();
        }
	}
	
	public static byte[] Combine(this byte[] first, byte[] second){
		byte[] combined = new byte[first.Length+second.Length];
		System.Buffer.BlockCopy(first, 0, combined, 0, first.Length);
		System.Buffer.BlockCopy(second, 0, combined, first.Length, second.Length);
		return combined;
	}

    public static byte[] Combine(this byte[] first, byte[] second, byte[] third)
    {
        // The arrays are laid out in argument order: lengths 3, 2 and 4 give 9 bytes, with second
        // starting at offset 3 and third at offset 5.
        byte[] combined = new byte[first.Length+second.Length + third.Length];
        System.Buffer.BlockCopy(first, 0, combined, 0, first.Length);
        System.Buffer.BlockCopy(second, 0, combined, first.Length, second.Length);
        System.Buffer.BlockCopy(third, 0, combined, first.Length + second.Length, third.Length);
        return combined;
    }
}
