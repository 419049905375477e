/// <summary>
/// Builds a WPF image from bitmap data that the clipboard holds as a memory stream. The data starts
/// with a bitmap info header; a bitmap file header is put in front of it and the result is decoded.
/// Returns null when the clipboard has no such stream.
/// </summary>
internal sealed class ClipboardImageReader {
	public static System.Windows.Media.Imaging.BitmapSource GetClipboardImage () {
		System.IO.MemoryStream stream = System.Windows.Clipboard.GetData(StringTable.ResolveString(-1319286082)) as System.IO.MemoryStream;
		if (stream != null) {
			byte[] data = new byte[stream.Length];
			stream.Read(data, 0, data.Length);
			BitmapInfoHeader info = StructMarshal.ReadStruct<BitmapInfoHeader>(data);
			int fileHeaderSize = System.Runtime.InteropServices.Marshal.SizeOf(typeof(BitmapFileHeader));
			int infoHeaderSize = info.Size;
			int fileSize = fileHeaderSize + info.Size + info.SizeImage;
			BitmapFileHeader fileHeader;
			fileHeader = default(BitmapFileHeader);
			fileHeader.Type = BitmapFileHeader.BitmapSignature;
			fileHeader.Size = fileSize;
			fileHeader.Reserved1 = 0;
			fileHeader.Reserved2 = 0;
			// Pixels follow the file header, the info header and a colour table of ClrUsed
			// four-byte entries; e.g. with a 14-byte file header, info.Size 40 and ClrUsed 0,
			// pixels start at byte 54.
			fileHeader.OffBits = fileHeaderSize + infoHeaderSize + info.ClrUsed * 4;
			byte[] headerBytes = StructMarshal.WriteStruct<BitmapFileHeader>(fileHeader);
			System.IO.MemoryStream output = new System.IO.MemoryStream();
			output.Write(headerBytes, 0, fileHeaderSize);
			output.Write(data, 0, data.Length);
			// Rewinds so the decoder reads the assembled file from its first byte.
			output.Seek(0L, System.IO.SeekOrigin.Begin);
			return System.Windows.Media.Imaging.BitmapFrame.Create(output);
		}
		return null;
	}
}
