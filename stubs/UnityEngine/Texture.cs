// Stand-in for Unity's textures, sprites, Screen and ScreenCapture. Texture2D is a pixel array
// (made on first use) and EncodeToPNG writes a real PNG; the screen is one colour, the last
// camera background rendered, since there is no renderer.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public enum TextureFormat
    {
        ARGB32 = 5,
        RGBA32 = 4
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        private Color[] pixels;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
        }

        private Color[] Pixels
        {
            get { return pixels ?? (pixels = new Color[width * height]); }
        }

        public Color GetPixel(int x, int y)
        {
            // Out-of-range coordinates throw here. Unity clamps or repeats them by the wrap mode.
            return Pixels[y * width + x];
        }

        public void SetPixel(int x, int y, Color color)
        {
            Pixels[y * width + x] = color;
        }

        public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
        {
            for (int j = 0; j < blockHeight; j++)
            {
                for (int i = 0; i < blockWidth; i++)
                {
                    SetPixel(x + i, y + j, colors[j * blockWidth + i]);
                }
            }
        }

        /// <summary>
        /// Empty, because pixels are read straight from the array. Unity copies them to the GPU.
        /// </summary>
        public void Apply() { }

        public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }

        /// <summary>Copies the screen (one colour here) into the texture at (destX, destY).</summary>
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
        {
            // This fills with the one screen colour and ignores source.x and source.y. Unity
            // copies those pixels of the active render target.
            for (int y = destY; y < Math.Min(height, destY + (int)source.height); y++)
            {
                for (int x = destX; x < Math.Min(width, destX + (int)source.width); x++)
                {
                    SetPixel(x, y, Screen.buffer);
                }
            }
        }

        /// <summary>An 8-bit RGBA PNG of the pixels, bottom row last as in Unity.</summary>
        public byte[] EncodeToPNG()
        {
            var raw = new byte[(width * 4 + 1) * height];
            if (pixels != null)
            {
                for (int y = 0; y < height; y++)
                {
                    int row = (height - 1 - y) * (width * 4 + 1) + 1;
                    for (int x = 0; x < width; x++)
                    {
                        var c = pixels[y * width + x];
                        raw[row + x * 4] = ToByte(c.r);
                        raw[row + x * 4 + 1] = ToByte(c.g);
                        raw[row + x * 4 + 2] = ToByte(c.b);
                        raw[row + x * 4 + 3] = ToByte(c.a);
                    }
                }
            }
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            var header = new byte[13];
            WriteInt(header, 0, width);
            WriteInt(header, 4, height);
            header[8] = 8;
            header[9] = 6;
            WriteChunk(png, "IHDR", header);
            var data = new MemoryStream();
            using (var zlib = new ZLibStream(data, CompressionLevel.Fastest, true))
            {
                zlib.Write(raw);
            }
            WriteChunk(png, "IDAT", data.ToArray());
            WriteChunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        /// <summary>A texture of the size a PNG's header gives (the pixels are not decoded).</summary>
        internal static Texture2D FromPNG(byte[] bytes)
        {
            if (bytes == null || bytes.Length < 24 || bytes[1] != 'P' || bytes[2] != 'N' || bytes[3] != 'G')
            {
                return new Texture2D(8, 8);
            }
            return new Texture2D(ReadInt(bytes, 16), ReadInt(bytes, 20));
        }

        private static byte ToByte(float value)
        {
            return float.IsNaN(value) ? (byte)0 : (byte)Math.Round(Mathf.Clamp01(value) * 255);
        }

        private static int ReadInt(byte[] bytes, int at)
        {
            return bytes[at] << 24 | bytes[at + 1] << 16 | bytes[at + 2] << 8 | bytes[at + 3];
        }

        private static void WriteInt(byte[] bytes, int at, int value)
        {
            bytes[at] = (byte)(value >> 24);
            bytes[at + 1] = (byte)(value >> 16);
            bytes[at + 2] = (byte)(value >> 8);
            bytes[at + 3] = (byte)value;
        }

        private static void WriteChunk(Stream stream, string type, byte[] data)
        {
            var chunk = new byte[data.Length + 12];
            WriteInt(chunk, 0, data.Length);
            for (int i = 0; i < 4; i++)
            {
                chunk[4 + i] = (byte)type[i];
            }
            Array.Copy(data, 0, chunk, 8, data.Length);
            uint crc = 0xFFFFFFFF;
            for (int i = 4; i < data.Length + 8; i++)
            {
                crc ^= chunk[i];
                for (int k = 0; k < 8; k++)
                {
                    crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
                }
            }
            WriteInt(chunk, data.Length + 8, (int)~crc);
            stream.Write(chunk);
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }

        /// <summary>A rect that reaches past the texture is rejected, as Unity does.</summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            if (rect.x + rect.width > texture.width || rect.y + rect.height > texture.height)
            {
                throw new ArgumentException("Could not create sprite (" + rect.x + ", " + rect.y + ", " + rect.width + ", " + rect.height + ") from a " + texture.width + "x" + texture.height + " texture.");
            }
            return new Sprite { texture = texture, rect = rect };
        }
    }

    public static class Screen
    {
        internal static Color buffer = Color.black;

        public static int width
        {
            // A fixed size here. Unity reports the actual screen or window.
            get { return 1080; }
        }

        public static int height
        {
            get { return 1920; }
        }
    }

    public static class ScreenCapture
    {
        /// <summary>
        /// Writes a blank PNG of the screen's size to persistentDataPath (there is no renderer), at
        /// the start of the next frame, as Unity writes it after the call returns.
        /// </summary>
        public static void CaptureScreenshot(string filename)
        {
            var png = new Texture2D(Screen.width, Screen.height).EncodeToPNG();
            Engine.Later(() => File.WriteAllBytes(Path.Combine(Application.persistentDataPath, filename), png));
        }
    }
}
