// Stand-in for XNA 3.1: Microsoft.Xna.Framework.Content.ContentManager.
// Load<T>(name) reads <exe folder>/<RootDirectory>/<name with '\' as '/'> plus an extension:
// Texture/Texture2D <- .png (size from the PNG header), Effect <- .fx, SpriteFont <- .spritefont,
// Song <- .wma, anything else (models included) <- .xml in XNA's intermediate format (see ReadObject).
// Assets are cached per manager until Unload.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using System.Xml;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;

namespace Microsoft.Xna.Framework.Content
{
    public class ContentManager
    {
        #region Fields
        /// <summary>
        /// Stored but never queried here; XNA's ContentManager asks this provider for the graphics
        /// device service it needs to build graphics assets.
        /// </summary>
        IServiceProvider serviceProvider;
        string rootDirectory = "";
        Dictionary<string, object> loadedAssets = new Dictionary<string, object>();
        #endregion

        public ContentManager(IServiceProvider serviceProvider)
            : this(serviceProvider, "")
        {
        }

        public ContentManager(IServiceProvider serviceProvider, string rootDirectory)
        {
            this.serviceProvider = serviceProvider;
            this.rootDirectory = rootDirectory;
        }

        public string RootDirectory { get { return rootDirectory; } set { rootDirectory = value; } }

        #region Load and Unload
        public T Load<T>(string assetName)
        {
            return (T)Load(assetName, typeof(T));
        }

        /// <summary>
        /// Only empties the cache, so a later Load reads the file again; XNA's Unload also disposes
        /// every loaded asset that is disposable.
        /// </summary>
        public void Unload()
        {
            lock (loadedAssets)
            {
                loadedAssets.Clear();
            }
        }

        object Load(string assetName, Type type)
        {
            string key = assetName.Replace('\\', '/');
            lock (loadedAssets)
            {
                object asset;
                if (!loadedAssets.TryGetValue(key, out asset))
                {
                    asset = Read(assetName, key, type);
                    loadedAssets[key] = asset;
                }
                return asset;
            }
        }

        object Read(string assetName, string key, Type type)
        {
            string path = Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, rootDirectory), key);
            if (type == typeof(Texture) || type == typeof(Texture2D))
            {
                // Only the image size is taken: the big-endian width and height that the PNG
                // header's IHDR chunk holds at bytes 16 and 20. No pixels are loaded, unlike XNA,
                // which builds the texture data.
                byte[] header = new byte[24];
                using (FileStream stream = Open(assetName, path + ".png"))
                {
                    stream.Read(header, 0, 24);
                }
                return new Texture2D(assetName, BigEndian(header, 16), BigEndian(header, 20));
            }
            if (type == typeof(Effect))
            {
                // The shader file is only checked to exist and is never read; XNA loads a compiled
                // effect, while this returns a new Effect regardless of the file's contents.
                Open(assetName, path + ".fx").Close();
                return new Effect();
            }
            if (type == typeof(SpriteFont))
            {
                string text;
                using (StreamReader reader = new StreamReader(Open(assetName, path + ".spritefont")))
                {
                    text = reader.ReadToEnd();
                }
                // Only the Size element is read, with 24 used when it is absent; XNA builds the
                // font's glyphs.
                Match size = Regex.Match(text, "<Size>([0-9.]+)</Size>");
                return new SpriteFont(size.Success ? float.Parse(size.Groups[1].Value, CultureInfo.InvariantCulture) : 24f);
            }
            if (type == typeof(Song))
            {
                // Only the file's existence is checked; the audio itself is never read.
                Open(assetName, path + ".wma").Close();
                return new Song(assetName);
            }

            XmlDocument document = new XmlDocument();
            using (FileStream stream = Open(assetName, path + ".xml"))
            {
                document.Load(stream);
            }
            XmlElement asset = document.DocumentElement["Asset"];
            if (asset == null)
                throw new ContentLoadException("Error loading \"" + assetName + "\". No Asset element.");
            if (type == typeof(Model) || asset.GetAttribute("Type") == typeof(Model).FullName)
                return Model.Read(asset, assetName, this);
            return ReadObject(asset, type);
        }

        static FileStream Open(string assetName, string path)
        {
            if (!File.Exists(path))
                throw new ContentLoadException("Error loading \"" + assetName + "\". File not found: " + path);
            return File.OpenRead(path);
        }

        static int BigEndian(byte[] bytes, int offset)
        {
            return (bytes[offset] << 24) | (bytes[offset + 1] << 16) | (bytes[offset + 2] << 8) | bytes[offset + 3];
        }
        #endregion

        #region Intermediate XML
        /// <summary>
        /// Reads one element of XNA's intermediate XML as the given type: Null="true" is null; a Type
        /// attribute (full type name, "[]" for arrays) picks a subclass; strings, numbers (invariant
        /// culture), booleans and enum names are text; TimeSpan is an XML duration; Vector2/3/4
        /// and Matrix are space-separated floats; Texture, Texture2D, Effect, SpriteFont,
        /// Model and Song are asset names loaded through this manager; arrays and lists are Item
        /// children (or, of numbers, space-separated text); dictionaries are Item elements holding
        /// Key and Value; any other object has an element per public field or property, or member
        /// marked [ContentSerializer]. Objects without a parameterless constructor are made without one.
        /// </summary>
        internal object ReadObject(XmlElement element, Type type)
        {
            if (element.GetAttribute("Null") == "true")
                return null;
            if (element.HasAttribute("Type"))
                type = FindType(element.GetAttribute("Type"));
            string text = element.InnerText.Trim();

            if (type == typeof(string)) return element.InnerText;
            if (type.IsEnum) return Enum.Parse(type, text);
            if (type.IsPrimitive) return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
            if (type == typeof(TimeSpan)) return XmlConvert.ToTimeSpan(text);
            if (type == typeof(Texture) || type == typeof(Texture2D) || type == typeof(Effect) || type == typeof(SpriteFont)
                || type == typeof(Model) || type == typeof(Song))
                return Load(text, type == typeof(Texture) ? typeof(Texture2D) : type);

            if (type == typeof(Vector2) || type == typeof(Vector3) || type == typeof(Vector4) || type == typeof(Matrix))
            {
                float[] f = ReadFloats(element);
                if (type == typeof(Vector2)) return new Vector2(f[0], f[1]);
                if (type == typeof(Vector3)) return new Vector3(f[0], f[1], f[2]);
                if (type == typeof(Vector4)) return new Vector4(f[0], f[1], f[2], f[3]);
                return new Matrix(f[0], f[1], f[2], f[3], f[4], f[5], f[6], f[7], f[8], f[9], f[10], f[11], f[12], f[13], f[14], f[15]);
            }

            if (type.IsArray)
            {
                IList items = ReadItems(element, type.GetElementType());
                Array array = Array.CreateInstance(type.GetElementType(), items.Count);
                items.CopyTo(array, 0);
                return array;
            }

            object result = type.IsValueType ? Activator.CreateInstance(type) : Create(type);
            if (result is IDictionary && type.IsGenericType)
            {
                Type[] arguments = type.GetGenericArguments();
                foreach (XmlElement item in Children(element))
                    ((IDictionary)result).Add(ReadObject(item["Key"], arguments[0]), ReadObject(item["Value"], arguments[1]));
            }
            else if (result is IList && type.IsGenericType)
            {
                foreach (object item in ReadItems(element, type.GetGenericArguments()[0]))
                    ((IList)result).Add(item);
            }
            else
            {
                foreach (XmlElement child in Children(element))
                    ReadMember(result, type, child);
            }
            return result;
        }

        IList ReadItems(XmlElement element, Type itemType)
        {
            List<object> items = new List<object>();
            List<XmlElement> children = Children(element);
            if (children.Count == 0 && itemType.IsPrimitive)
            {
                foreach (string word in element.InnerText.Split(new char[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
                    items.Add(Convert.ChangeType(word, itemType, CultureInfo.InvariantCulture));
            }
            foreach (XmlElement child in children)
                items.Add(ReadObject(child, itemType));
            return items;
        }

        void ReadMember(object target, Type type, XmlElement element)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            FieldInfo field = type.GetField(element.Name, flags);
            if (field != null && (field.IsPublic || field.IsDefined(typeof(ContentSerializerAttribute), true)))
            {
                field.SetValue(target, ReadObject(element, field.FieldType));
                return;
            }
            PropertyInfo property = type.GetProperty(element.Name, flags);
            if (property != null && property.GetSetMethod(true) != null
                && (property.GetGetMethod() != null || property.IsDefined(typeof(ContentSerializerAttribute), true)))
            {
                property.SetValue(target, ReadObject(element, property.PropertyType), null);
                return;
            }
            throw new ContentLoadException("Type " + type.FullName + " has no member " + element.Name + ".");
        }

        static object Create(Type type)
        {
            if (type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                return Activator.CreateInstance(type, true);
            return FormatterServices.GetUninitializedObject(type);
        }

        /// <summary>Finds a type by full name in every loaded assembly; "[]" makes an array type.</summary>
        static Type FindType(string name)
        {
            if (name.EndsWith("[]"))
                return FindType(name.Substring(0, name.Length - 2)).MakeArrayType();
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type type = assembly.GetType(name);
                if (type != null) return type;
            }
            throw new ContentLoadException("Unknown type " + name + ".");
        }

        internal static List<XmlElement> Children(XmlElement element)
        {
            List<XmlElement> children = new List<XmlElement>();
            if (element != null)
            {
                foreach (XmlNode node in element.ChildNodes)
                {
                    if (node is XmlElement) children.Add((XmlElement)node);
                }
            }
            return children;
        }

        internal static float[] ReadFloats(XmlElement element)
        {
            string[] words = element.InnerText.Split(new char[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            float[] values = new float[words.Length];
            for (int i = 0; i < words.Length; i++)
                values[i] = float.Parse(words[i], CultureInfo.InvariantCulture);
            return values;
        }
        #endregion
    }

    public class ContentLoadException : Exception
    {
        public ContentLoadException(string message)
            : base(message)
        {
        }
    }

    /// <summary>Marks a non-public field or property that the content XML may set.</summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public sealed class ContentSerializerAttribute : Attribute
    {
    }
}
