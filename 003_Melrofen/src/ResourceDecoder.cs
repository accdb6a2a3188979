using System.IO;

internal class ResourceDecoder
{
    /// <summary>
    /// Reads a header (two flags, a 16-bit length, that many bytes XORed with a trailing 4-byte
    /// key), then copies the remaining stream into a MemoryStream rewound to 0.
    /// </summary>
    public static MemoryStream DecodeStream(Stream str)
    {
        BinaryReader br = new BinaryReader(str);

        br.ReadBoolean();
        bool isEncrypted = br.ReadBoolean();
        int length = br.ReadUInt16();
        byte[] bytesToConvert = new byte[length];
        br.Read(bytesToConvert, 0, length);
        byte[] decryptionBytes = new byte[4];
        br.Read(decryptionBytes, 0, 4);

        for (int i = 0; i < length; i++)
        {
            // The key cycles every four bytes, so byte index 5 uses key byte 1.
            bytesToConvert[i] = (byte)(bytesToConvert[i] ^ decryptionBytes[i % 4]);
        }

        // The decoded header string is read and discarded.
        new BinaryReader(new MemoryStream(bytesToConvert, false)).ReadString();

        MemoryStream ms = new MemoryStream();
        if (isEncrypted)
        {
            // The second header flag chooses this path over a plain copy.
            CodeProvider.CopyDecoded(br.BaseStream, ms);
        }
        else
        {
            CopyStream(br.BaseStream, ms);
        }
        ms.Position = 0L;
        return ms;
    }

    private static void CopyStream(Stream input, Stream output)
    {
        // Copies in 4096-byte chunks until Read returns 0.
        byte[] buffer = new byte[4096];
        int read;
        while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
        {
            output.Write(buffer, 0, read);
        }
    }
}
