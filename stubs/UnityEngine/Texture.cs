// Stand-in for Unity's Texture and Texture2D (UnityEngine): a size and its pixels kept in memory; LoadImage reads the
// size from PNG/JPEG bytes, EncodeToPNG writes the pixels as a PNG file (nothing is drawn).
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
  /// <summary>
  /// Size and sampling settings are only stored here; Texture2D's pixel array is allocated to the
  /// size but never filled from loaded image data.
  /// </summary>
  public enum TextureFormat
  {
    Alpha8 = 1,
    ARGB4444 = 2,
    RGB24 = 3,
    RGBA32 = 4,
    ARGB32 = 5,
    RGB565 = 7,
    BGRA32 = 14
  }

  public enum FilterMode
  {
    Point = 0,
    Bilinear = 1,
    Trilinear = 2
  }

  public enum TextureWrapMode
  {
    Repeat = 0,
    Clamp = 1,
    Mirror = 2,
    MirrorOnce = 3
  }

  public class Texture : Object
  {
    protected int m_Width;
    protected int m_Height;
    private FilterMode m_FilterMode = FilterMode.Bilinear;
    private TextureWrapMode m_WrapMode = TextureWrapMode.Repeat;

    public virtual int width
    {
      get { return m_Width; }
    }

    public virtual int height
    {
      get { return m_Height; }
    }

    public FilterMode filterMode
    {
      get { return m_FilterMode; }
      set { m_FilterMode = value; }
    }

    public TextureWrapMode wrapMode
    {
      get { return m_WrapMode; }
      set { m_WrapMode = value; }
    }
  }

  public class Texture2D : Texture
  {
    private TextureFormat m_Format;
    private Color32[] m_Pixels;
    private byte[] m_LoadedPng;

    public Texture2D(int width, int height)
      : this(width, height, TextureFormat.RGBA32, true)
    {
    }

    /// <summary>
    /// mipChain is ignored here, where Unity would give the texture mip levels.
    /// </summary>
    public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
    {
      m_Width = width;
      m_Height = height;
      m_Format = textureFormat;
      m_Pixels = new Color32[width * height];
    }

    public TextureFormat format
    {
      get { return m_Format; }
    }

    /// <summary>
    /// Empty here, while Unity uploads the changed pixels to the GPU.
    /// </summary>
    public void Apply()
    {
    }

    // Takes the size from the image header; a PNG is kept as it came so EncodeToPNG gives it back.
    public bool LoadImage(byte[] data, bool markNonReadable)
    {
      int w, h;
      if (data == null || !ReadImageSize(data, out w, out h))
      {
        return false;
      }
      m_Width = w;
      m_Height = h;
      // The pixels are left blank rather than decoded as in Unity, and markNonReadable is ignored.
      m_Pixels = new Color32[w * h];
      m_LoadedPng = IsPng(data) ? (byte[])data.Clone() : null;
      return true;
    }

    public bool LoadImage(byte[] data)
    {
      return LoadImage(data, false);
    }

    public byte[] EncodeToPNG()
    {
      if (m_LoadedPng != null)
      {
        return (byte[])m_LoadedPng.Clone();
      }
      // A JPEG or a texture made in code therefore encodes its unfilled transparent-black pixels,
      // where Unity would encode the real image.
      return WritePng(m_Width, m_Height, m_Pixels);
    }

    private static bool IsPng(byte[] d)
    {
      return d.Length >= 24 && d[0] == 0x89 && d[1] == 0x50 && d[2] == 0x4E && d[3] == 0x47;
    }

    internal static bool ReadImageSize(byte[] d, out int width, out int height)
    {
      width = 0;
      height = 0;
      if (IsPng(d))
      {
        width = (d[16] << 24) | (d[17] << 16) | (d[18] << 8) | d[19];
        height = (d[20] << 24) | (d[21] << 16) | (d[22] << 8) | d[23];
        return width > 0 && height > 0;
      }
      if (d.Length > 4 && d[0] == 0xFF && d[1] == 0xD8)
      {
        int i = 2;
        while (i + 9 < d.Length)
        {
          if (d[i] != 0xFF)
          {
            i++;
            continue;
          }
          int marker = d[i + 1];
          int length = (d[i + 2] << 8) | d[i + 3];
          bool startOfFrame = marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC;
          if (startOfFrame)
          {
            height = (d[i + 5] << 8) | d[i + 6];
            width = (d[i + 7] << 8) | d[i + 8];
            return width > 0 && height > 0;
          }
          i += 2 + length;
        }
      }
      return false;
    }

    private static byte[] WritePng(int width, int height, Color32[] pixels)
    {
      MemoryStream raw = new MemoryStream();
      for (int y = height - 1; y >= 0; y--)
      {
        raw.WriteByte(0);
        for (int x = 0; x < width; x++)
        {
          Color32 c = pixels[y * width + x];
          raw.WriteByte(c.r);
          raw.WriteByte(c.g);
          raw.WriteByte(c.b);
          raw.WriteByte(c.a);
        }
      }
      MemoryStream packed = new MemoryStream();
      using (ZLibStream z = new ZLibStream(packed, CompressionLevel.Optimal, true))
      {
        raw.Position = 0;
        raw.CopyTo(z);
      }
      MemoryStream png = new MemoryStream();
      png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
      byte[] header = new byte[13];
      PutInt(header, 0, width);
      PutInt(header, 4, height);
      header[8] = 8;
      header[9] = 6;
      WriteChunk(png, "IHDR", header);
      WriteChunk(png, "IDAT", packed.ToArray());
      WriteChunk(png, "IEND", new byte[0]);
      return png.ToArray();
    }

    private static void PutInt(byte[] b, int at, int v)
    {
      b[at] = (byte)(v >> 24);
      b[at + 1] = (byte)(v >> 16);
      b[at + 2] = (byte)(v >> 8);
      b[at + 3] = (byte)v;
    }

    private static void WriteChunk(Stream s, string type, byte[] data)
    {
      byte[] head = new byte[8];
      PutInt(head, 0, data.Length);
      Encoding.ASCII.GetBytes(type, 0, 4, head, 4);
      s.Write(head, 0, 8);
      s.Write(data, 0, data.Length);
      uint crc = 0xFFFFFFFFu;
      crc = Crc(crc, head, 4, 4);
      crc = Crc(crc, data, 0, data.Length);
      byte[] tail = new byte[4];
      PutInt(tail, 0, (int)(crc ^ 0xFFFFFFFFu));
      s.Write(tail, 0, 4);
    }

    private static uint Crc(uint crc, byte[] data, int start, int count)
    {
      for (int i = start; i < start + count; i++)
      {
        crc ^= data[i];
        for (int k = 0; k < 8; k++)
        {
          crc = (crc & 1) != 0 ? 0xEDB88320u ^ (crc >> 1) : crc >> 1;
        }
      }
      return crc;
    }
  }
}
