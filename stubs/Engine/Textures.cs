// Stand-in for Unity's textures and camera (Texture2D, WebCamTexture) and for ZXing's Unity reader.
// PNGs are really written and read with BigGustave; the camera shows the PNG named by
// WEBCAM_IMAGE (none: nothing seen); decoding goes through ZXing.Net. Pixels run row by row
// from the top.
using System;
using System.IO;
using BigGustave;
using UnityEngine;

namespace UnityEngine
{
    public struct Color32
    {
        public byte r, g, b, a;
        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public enum TextureFormat { RGBA32 }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Material : Object
    {
        public Texture mainTexture { get; set; }
    }

    public class Texture2D : Texture
    {
        Color32[] pixels;

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
            pixels = new Color32[width * height];
        }

        public void SetPixels32(Color32[] colors) => pixels = colors;
        /// <summary>
        /// Does nothing here. In Unity, Apply uploads the pixels set before it; this stub keeps
        /// them in the array that EncodeToPNG reads.
        /// </summary>
        public void Apply() { }

        public byte[] EncodeToPNG()
        {
            var png = PngBuilder.Create(width, height, true);
            for (int i = 0; i < pixels.Length; i++)
                png.SetPixel(new Pixel(pixels[i].r, pixels[i].g, pixels[i].b, pixels[i].a, false), i % width, i / width);
            using var stream = new MemoryStream();
            png.Save(stream);
            return stream.ToArray();
        }
    }

    public class WebCamTexture : Texture
    {
        Color32[] seen;

        public WebCamTexture(int requestedWidth, int requestedHeight, int requestedFPS)
        {
            width = requestedWidth;
            height = requestedHeight;
        }

        public void Play()
        {
            string path = Environment.GetEnvironmentVariable("WEBCAM_IMAGE");
            Debug.Log("WebCamTexture.Play: " + (string.IsNullOrEmpty(path) ? "nothing seen" : path));
            if (string.IsNullOrEmpty(path)) return;
            var png = Png.Open(path);
            width = png.Width;
            height = png.Height;
            seen = new Color32[width * height];
            for (int i = 0; i < seen.Length; i++)
            {
                var p = png.GetPixel(i % width, i / width);
                seen[i] = new Color32(p.R, p.G, p.B, p.A);
            }
        }

        public void Stop()
        {
            seen = null;
            Debug.Log("WebCamTexture.Stop");
        }

        public Color32[] GetPixels32() => seen;
    }
}

namespace ZXing
{
    public class BarcodeReader : BarcodeReaderGeneric, IBarcodeReader { }

    public static class Color32Reader
    {
        public static Result Decode(this IBarcodeReader reader, Color32[] rawColor32, int width, int height)
        {
            if (rawColor32 == null) return null;
            var bytes = new byte[rawColor32.Length * 4];
            for (int i = 0; i < rawColor32.Length; i++)
            {
                bytes[4 * i] = rawColor32[i].r;
                bytes[4 * i + 1] = rawColor32[i].g;
                bytes[4 * i + 2] = rawColor32[i].b;
                bytes[4 * i + 3] = rawColor32[i].a;
            }
            return reader.Decode(bytes, width, height, RGBLuminanceSource.BitmapFormat.RGBA32);
        }
    }
}
