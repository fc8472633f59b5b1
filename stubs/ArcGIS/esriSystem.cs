// Stand-in for ArcGIS Engine (ESRI.ArcGIS.esriSystem), written from the framework's callers:
// IClone (geometry copies), IArray/ArrayClass (FrmSearchAnyOnOneLayer), IPersistVariant, IVariantStream,
// IName, UID/UIDClass (DefaultFeatureSnapAgent), IPropertySet/PropertySetClass (workspace connection).
using System;
using System.Collections.Generic;

namespace ESRI.ArcGIS.esriSystem
{
    public interface IClone
    {
        IClone Clone();
    }

    public interface IArray
    {
        int Count { get; }
        void Add(object unk);
        object get_Element(int index);
    }

    public class ArrayClass : IArray
    {
        private readonly List<object> m_items = new List<object>();
        public int Count { get { return m_items.Count; } }
        public void Add(object unk) { m_items.Add(unk); }
        public object get_Element(int index) { return m_items[index]; }
    }

    /// <summary>A name object that opens what it names (e.g. a dataset's FullName).</summary>
    public interface IName
    {
        object Open();
    }

    public interface UID
    {
        object Value { get; set; }
    }

    public class UIDClass : UID
    {
        public object Value { get; set; }
    }

    public interface IVariantStream
    {
        object Read();
        void Write(object value);
    }

    /// <summary>An in-memory variant stream: values are read back in the order they were written.</summary>
    public class VariantStreamClass : IVariantStream
    {
        private readonly List<object> m_values = new List<object>();
        private int m_readPos;

        public object Read()
        {
            if (m_readPos >= m_values.Count) throw new InvalidOperationException("End of variant stream.");
            return m_values[m_readPos++];
        }

        public void Write(object value) { m_values.Add(value); }
    }

    public interface IPersistVariant
    {
        UID ID { get; }
        void Load(IVariantStream stream);
        void Save(IVariantStream stream);
    }

    public interface IPropertySet
    {
        void SetProperty(string name, object value);
        object GetProperty(string name);
    }

    /// <summary>Named values; names are case-insensitive as in ArcGIS connection properties.</summary>
    public class PropertySetClass : IPropertySet
    {
        private readonly Dictionary<string, object> m_props = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        public void SetProperty(string name, object value) { m_props[name] = value; }
        public object GetProperty(string name)
        {
            object v;
            return m_props.TryGetValue(name, out v) ? v : null;
        }
    }
}
