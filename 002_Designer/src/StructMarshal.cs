/*
 * Converts between a struct and its raw bytes by copying through unmanaged memory sized by
 * Marshal.SizeOf. The buffer is freed in finally, even when marshalling fails.
 */
using System;
using System.Runtime.InteropServices;

public static class StructMarshal
{
    public static T ReadStruct<T>(byte[] bytes) where T : struct
    {
        IntPtr buffer = IntPtr.Zero;
        try
        {
            int size = Marshal.SizeOf(typeof(T));
            buffer = Marshal.AllocHGlobal(size);
            // The array must hold at least size bytes or Marshal.Copy throws; any bytes beyond
            // size are ignored.
            Marshal.Copy(bytes, 0, buffer, size);
            return (T)Marshal.PtrToStructure(buffer, typeof(T));
        }
        finally
        {
            if (buffer != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(buffer);
            }
        }
    }

    public static byte[] WriteStruct<T>(T value) where T : struct
    {
        IntPtr buffer = IntPtr.Zero;
        try
        {
            int size = Marshal.SizeOf(typeof(T));
            buffer = Marshal.AllocHGlobal(size);
            // Passing false means nothing is freed first, since the new buffer holds no earlier
            // structure.
            Marshal.StructureToPtr(value, buffer, false);
            byte[] bytes = new byte[size];
            Marshal.Copy(buffer, bytes, 0, size);
            return bytes;
        }
        finally
        {
            if (buffer != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(buffer);
            }
        }
    }
}
