// Plain stand-in for the Unity engine, written for this project's callers:
// renderers, meshes, materials, textures (with a real PNG writer) and TextMesh; nothing is drawn,
// the screen reads as blank black.
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
    /// <summary>Draws its GameObject with its materials.</summary>
    public class Renderer : Component
    {
        private Material[] _materials = new Material[0];
        private bool _instanced;

        public bool enabled { get; set; } = true;

        public Material sharedMaterial
        {
            get { return _materials.Length > 0 ? _materials[0] : null; }
            set
            {
                if (_materials.Length == 0)
                {
                    _materials = new Material[1];
                }
                _materials[0] = value;
            }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])_materials.Clone(); }
            set { _materials = (Material[])value.Clone(); }
        }

        /// <summary>This renderer's own copy of its first material (made on first use).</summary>
        public Material material
        {
            get
            {
                if (_materials.Length == 0)
                {
                    _materials = new[] { new Material("Default-Material") };
                    _instanced = true;
                }
                Instance();
                return _materials[0];
            }
            set
            {
                sharedMaterial = value;
                _instanced = true;
            }
        }

        public Material[] materials
        {
            get
            {
                Instance();
                return (Material[])_materials.Clone();
            }
        }

        private void Instance()
        {
            if (_instanced)
            {
                return;
            }
            _instanced = true;
            for (int i = 0; i < _materials.Length; i++)
            {
                if (_materials[i] != null)
                {
                    _materials[i] = new Material(_materials[i]) { name = _materials[i].name + " (Instance)" };
                }
            }
        }

        internal override void ResetEngineState()
        {
            base.ResetEngineState();
            _instanced = false;
        }

        /// <summary>World axis-aligned bounds of the MeshFilter's mesh, or of a unit box without one.</summary>
        public Bounds bounds
        {
            get
            {
                MeshFilter filter = GetComponent<MeshFilter>();
                Mesh mesh = filter != null ? filter.sharedMesh : null;
                Bounds local = mesh != null ? mesh.bounds : new Bounds(Vector3.zero, Vector3.one);
                Matrix4x4 m = transform.localToWorldMatrix;
                Vector3 lo = local.min, hi = local.max;
                var world = new Bounds(m.MultiplyPoint3x4(lo), Vector3.zero);
                for (int i = 1; i < 8; i++)
                {
                    world.Encapsulate(m.MultiplyPoint3x4(new Vector3((i & 1) != 0 ? hi.x : lo.x, (i & 2) != 0 ? hi.y : lo.y, (i & 4) != 0 ? hi.z : lo.z)));
                }
                return world;
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    /// <summary>Line through its positions (two at first).</summary>
    public class LineRenderer : Renderer
    {
        private Vector3[] _positions = new Vector3[2];

        public void SetPosition(int index, Vector3 position)
        {
            _positions[index] = position;
        }
    }

    public class MeshFilter : Component
    {
        /// <summary>
        /// Here mesh and sharedMesh are one and the same object. In Unity, reading mesh gives the
        /// filter its own copy of a shared mesh.
        /// </summary>
        public Mesh mesh { get; set; }
        public Mesh sharedMesh { get { return mesh; } set { mesh = value; } }
    }

    /// <summary>Vertices and triangles; normals and bounds are computed from them.</summary>
    public sealed class Mesh : Object
    {
        private Vector3[] _vertices = new Vector3[0];
        private Vector3[] _normals = new Vector3[0];
        private int[] _triangles = new int[0];

        public Mesh()
        {
            name = string.Empty;
        }

        /// <summary>
        /// As in Unity, an array with fewer vertices than the triangles use is refused with an error.
        /// </summary>
        public Vector3[] vertices
        {
            get { return (Vector3[])_vertices.Clone(); }
            set
            {
                if (Array.Exists(_triangles, t => t >= value.Length))
                {
                    Debug.LogError("Mesh.vertices is too small: the triangles use more vertices.");
                    return;
                }
                _vertices = (Vector3[])value.Clone();
            }
        }
        public Vector3[] normals { get { return (Vector3[])_normals.Clone(); } }
        /// <summary>
        /// Triangle indices are stored without any check, and bounds are left as they were. Unity
        /// logs an error for indices that point past the vertices, and it recalculates the bounds
        /// when triangles are assigned.
        /// </summary>
        public int[] triangles { get { return (int[])_triangles.Clone(); } set { _triangles = (int[])value.Clone(); } }
        public Bounds bounds { get; set; }

        public void Clear()
        {
            _vertices = new Vector3[0];
            _normals = new Vector3[0];
            _triangles = new int[0];
        }

        /// <summary>
        /// Per-vertex normals: the normalized sum of the faces' cross(b - a, c - a), so a triangle
        /// wound clockwise as seen by a camera faces it (Unity's left-handed winding).
        /// </summary>
        public void RecalculateNormals()
        {
            var sums = new Vector3[_vertices.Length];
            for (int i = 0; i + 2 < _triangles.Length; i += 3)
            {
                int a = _triangles[i], b = _triangles[i + 1], c = _triangles[i + 2];
                Vector3 face = Vector3.Cross(_vertices[b] - _vertices[a], _vertices[c] - _vertices[a]).normalized;
                sums[a] += face;
                sums[b] += face;
                sums[c] += face;
            }
            _normals = Array.ConvertAll(sums, n => n.normalized);
        }

        public void RecalculateBounds()
        {
            if (_vertices.Length == 0)
            {
                bounds = new Bounds();
                return;
            }
            var b = new Bounds(_vertices[0], Vector3.zero);
            foreach (Vector3 v in _vertices)
            {
                b.Encapsulate(v);
            }
            bounds = b;
        }
    }

    /// <summary>Surface settings: main texture with its tiling (scale) and offset.</summary>
    public class Material : Object
    {
        internal Material(string name)
        {
            this.name = name;
            mainTextureScale = new Vector2(1, 1);
        }

        public Material(Material source)
        {
            name = source.name;
            mainTexture = source.mainTexture;
            mainTextureScale = source.mainTextureScale;
            mainTextureOffset = source.mainTextureOffset;
        }

        public Texture mainTexture { get; set; }
        public Vector2 mainTextureScale { get; set; }
        public Vector2 mainTextureOffset { get; set; }
    }

    public abstract class Texture : Object
    {
        public abstract int width { get; }
        public abstract int height { get; }
    }

    public enum TextureFormat
    {
        RGB24 = 3,
        RGBA32 = 4,
        ARGB32 = 5
    }

    /// <summary>Texture with pixels in memory: filled from the (black) screen, written as PNG, sized from an image.</summary>
    public class Texture2D : Texture
    {
        private int _width;
        private int _height;
        private byte[] _pixels;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true)
        {
        }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            name = string.Empty;
            _width = Math.Max(0, width);
            _height = Math.Max(0, height);
            this.format = format;
            isReadable = true;
        }

        public override int width { get { return _width; } }
        public override int height { get { return _height; } }
        public TextureFormat format { get; private set; }
        public bool isReadable { get; private set; }

        /// <summary>RGBA bytes, bottom row first.</summary>
        private byte[] Pixels
        {
            get { return _pixels ?? (_pixels = new byte[_width * _height * 4]); }
        }

        /// <summary>Copies the screen rect (pixels, origin bottom-left) to destX/destY; the screen is blank black.</summary>
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps = true)
        {
            int x0 = (int)source.x, y0 = (int)source.y;
            for (int sy = Math.Max(0, y0); sy < Math.Min(Screen.height, (int)source.yMax); sy++)
            {
                for (int sx = Math.Max(0, x0); sx < Math.Min(Screen.width, (int)source.xMax); sx++)
                {
                    int tx = destX + sx - x0, ty = destY + sy - y0;
                    if (tx >= 0 && ty >= 0 && tx < _width && ty < _height)
                    {
                        int i = (ty * _width + tx) * 4;
                        Pixels[i] = Pixels[i + 1] = Pixels[i + 2] = 0;
                        Pixels[i + 3] = 255;
                    }
                }
            }
        }

        public void Apply(bool updateMipmaps = true, bool makeNoLongerReadable = false)
        {
            isReadable = !makeNoLongerReadable;
        }

        /// <summary>PNG of the pixels (RGB for RGB24, else RGBA), zlib-compressed with CRC-checked chunks.</summary>
        public byte[] EncodeToPNG()
        {
            if (!isReadable)
            {
                throw new InvalidOperationException("Texture '" + name + "' is not readable.");
            }
            int channels = format == TextureFormat.RGB24 ? 3 : 4;
            var raw = new MemoryStream();
            for (int y = _height - 1; y >= 0; y--)
            {
                raw.WriteByte(0);
                for (int x = 0; x < _width; x++)
                {
                    raw.Write(Pixels, (y * _width + x) * 4, channels);
                }
            }
            var idat = new MemoryStream();
            using (var z = new ZLibStream(idat, CompressionLevel.Optimal, true))
            {
                raw.WriteTo(z);
            }
            var header = new byte[13];
            WriteInt(header, 0, _width);
            WriteInt(header, 4, _height);
            header[8] = 8;
            header[9] = (byte)(channels == 3 ? 2 : 6);
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            WriteChunk(png, "IHDR", header);
            WriteChunk(png, "IDAT", idat.ToArray());
            WriteChunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        /// <summary>Takes the size of a PNG or JPEG image; the pixels start blank.</summary>
        public bool LoadImage(byte[] data)
        {
            int w, h;
            if (!ImageSize(data, out w, out h))
            {
                return false;
            }
            // The size comes from the image header, but the format stays as it was constructed. In
            // Unity, LoadImage decodes the pixels and may also change the texture's format.
            _width = w;
            _height = h;
            _pixels = null;
            return true;
        }

        private static bool ImageSize(byte[] d, out int w, out int h)
        {
            w = h = 0;
            if (d.Length >= 24 && d[0] == 137 && d[1] == 80 && d[2] == 78 && d[3] == 71)
            {
                w = ReadInt(d, 16);
                h = ReadInt(d, 20);
                return true;
            }
            for (int i = 2; d.Length > 1 && d[0] == 0xFF && d[1] == 0xD8 && i + 8 < d.Length && d[i] == 0xFF; i += 2 + ((d[i + 2] << 8) | d[i + 3]))
            {
                if (d[i + 1] >= 0xC0 && d[i + 1] <= 0xC3)
                {
                    h = (d[i + 5] << 8) | d[i + 6];
                    w = (d[i + 7] << 8) | d[i + 8];
                    return true;
                }
            }
            return false;
        }

        private static void WriteChunk(Stream s, string type, byte[] data)
        {
            var body = new byte[data.Length + 4];
            Encoding.ASCII.GetBytes(type, 0, 4, body, 0);
            data.CopyTo(body, 4);
            var number = new byte[4];
            WriteInt(number, 0, data.Length);
            s.Write(number, 0, 4);
            s.Write(body, 0, body.Length);
            uint crc = 0xFFFFFFFF;
            foreach (byte b in body)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++)
                {
                    crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
                }
            }
            WriteInt(number, 0, (int)~crc);
            s.Write(number, 0, 4);
        }

        private static void WriteInt(byte[] b, int at, int v)
        {
            b[at] = (byte)(v >> 24);
            b[at + 1] = (byte)(v >> 16);
            b[at + 2] = (byte)(v >> 8);
            b[at + 3] = (byte)v;
        }

        private static int ReadInt(byte[] b, int at)
        {
            return (b[at] << 24) | (b[at + 1] << 16) | (b[at + 2] << 8) | b[at + 3];
        }
    }

    /// <summary>3D text.</summary>
    public class TextMesh : Component
    {
        public string text { get; set; }
    }
}
