// Stands in for Autodesk Inventor's in-process objects (part of the Inventor stand-in): the shared pieces of
// the in-memory model - 1-based COM-style collections, COM errors, name/value maps, object collections,
// colours, data media and translation contexts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace Inventor.StandIn
{
    /// <summary>The COM errors Inventor raises for a bad argument or a failed call.</summary>
    internal static class ComError
    {
        internal static COMException InvalidArgument(string message)
        {
            return new COMException("The parameter is incorrect. " + message, unchecked((int)0x80070057));
        }

        internal static COMException Failed(string message)
        {
            return new COMException(message, unchecked((int)0x80004005));
        }
    }

    /// <summary>
    /// A COM-style collection: enumerated over a snapshot (so callers may delete while iterating) and
    /// indexed from 1, or by name where the items have one.
    /// </summary>
    public class ItemList<T> : IEnumerable where T : class
    {
        internal readonly List<T> Items = new List<T>();
        private readonly Func<T, string> nameOf;

        internal ItemList(Func<T, string> nameOf = null)
        {
            this.nameOf = nameOf;
        }

        public int Count => Items.Count;

        public IEnumerator GetEnumerator()
        {
            return Items.ToArray().GetEnumerator();
        }

        internal T Find(object index)
        {
            if (index is string name)
            {
                T found = TryFind(name);
                if (found == null)
                {
                    throw ComError.InvalidArgument($"No item named '{name}'.");
                }
                return found;
            }
            int position = Convert.ToInt32(index);
            if (position < 1 || position > Items.Count)
            {
                throw ComError.InvalidArgument($"Index {position} is outside 1..{Items.Count}.");
            }
            return Items[position - 1];
        }

        internal T TryFind(string name)
        {
            return nameOf == null ? null : Items.FirstOrDefault(item => string.Equals(nameOf(item), name, StringComparison.OrdinalIgnoreCase));
        }

        internal bool Contains(string name)
        {
            return TryFind(name) != null;
        }
    }

    public class NameValueMapObject : NameValueMap
    {
        internal readonly List<KeyValuePair<string, object>> Entries = new List<KeyValuePair<string, object>>();

        public void Add(string Name, object Value)
        {
            Entries.Add(new KeyValuePair<string, object>(Name, Value));
        }

        /// <summary>The value added last under <paramref name="name"/>, or null.</summary>
        public object Get(string name)
        {
            return Entries.LastOrDefault(entry => entry.Key == name).Value;
        }
    }

    public class ObjectCollectionObject : ItemList<object>, ObjectCollection, ObjectsEnumerator
    {
        public void Add(object Object)
        {
            Items.Add(Object);
        }
    }

    public class ColorObject : Color
    {
        public ColorObject(byte red, byte green, byte blue)
        {
            Red = red;
            Green = green;
            Blue = blue;
        }

        public byte Red { get; }
        public byte Green { get; }
        public byte Blue { get; }
    }

    public class DataMediumObject : DataMedium
    {
        public string FileName { get; set; }
    }

    public class TranslationContextObject : TranslationContext
    {
        public IOMechanismEnum Type { get; set; }
    }

    public class TransientObjectsObject : TransientObjects
    {
        private readonly InventorApplication app;

        internal TransientObjectsObject(InventorApplication app)
        {
            this.app = app;
        }

        public Camera CreateCamera()
        {
            return new CameraObject(app, null);
        }

        public Color CreateColor(byte Red, byte Green, byte Blue, float Opacity = 1)
        {
            // Opacity is ignored in this stub, so the returned colour carries only red, green and
            // blue; Inventor's Color also keeps an opacity.
            return new ColorObject(Red, Green, Blue);
        }

        public DataMedium CreateDataMedium()
        {
            return new DataMediumObject();
        }

        public NameValueMap CreateNameValueMap()
        {
            return new NameValueMapObject();
        }

        public ObjectCollection CreateObjectCollection(object Collection = null)
        {
            var collection = new ObjectCollectionObject();
            if (Collection is IEnumerable items)
            {
                foreach (object item in items)
                {
                    collection.Add(item);
                }
            }
            return collection;
        }

        public TranslationContext CreateTranslationContext()
        {
            return new TranslationContextObject();
        }
    }
}
