/*
 * Mirrors a bitmap file header field by field, packed on 2-byte boundaries, and sets its expected
 * signature value once in the static constructor.
 */
using System;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 2)]
internal struct BitmapFileHeader
{
    public short Type;
    public int Size;
    public short Reserved1;
    public short Reserved2;
    public int OffBits;

    public static readonly short BitmapSignature;

    static BitmapFileHeader()
    {
        BitmapSignature = 0x4d42;
    }
}
