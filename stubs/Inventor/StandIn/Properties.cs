// Stands in for Autodesk Inventor's iProperties and attribute sets (part of the Inventor stand-in): named
// values kept in memory on a document or an occurrence; every change marks the owning document dirty.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Inventor.StandIn
{
    public class PropertySetsObject : ItemList<PropertySetObject>, PropertySets
    {
        /// <summary>The property sets every Inventor document carries.</summary>
        internal static readonly string[] StandardSets =
        {
            "Inventor Summary Information",
            "Inventor Document Summary Information",
            "Design Tracking Properties",
            "Inventor User Defined Properties"
        };

        internal PropertySetsObject(InventorDocument owner, params string[] names) : base(set => set.Name)
        {
            foreach (string name in names)
            {
                Items.Add(new PropertySetObject(owner, name));
            }
        }

        public PropertySet this[object Index] => Find(Index);
    }

    public class PropertySetObject : ItemList<PropertyObject>, PropertySet
    {
        private readonly InventorDocument owner;

        internal PropertySetObject(InventorDocument owner, string name) : base(property => property.Name)
        {
            this.owner = owner;
            Name = name;
        }

        public string Name { get; }

        public Property this[object Index] => Find(Index);

        /// <summary>Sets each named property, adding those the set does not have yet.</summary>
        public void SetPropertyValues(ref string[] Names, ref object[] Values)
        {
            if (Names == null || Values == null || Names.Length != Values.Length)
            {
                throw ComError.InvalidArgument("Names and values must pair up.");
            }
            for (int i = 0; i < Names.Length; i++)
            {
                Set(Names[i], Values[i]);
            }
        }

        internal void Set(string name, object value)
        {
            PropertyObject property = TryFind(name);
            if (property == null)
            {
                Items.Add(new PropertyObject(owner, name, value));
            }
            else
            {
                property.Value = value;
            }
            owner?.Touch();
        }
    }

    public class PropertyObject : Property
    {
        private readonly InventorDocument owner;
        private object value;

        internal PropertyObject(InventorDocument owner, string name, object value)
        {
            this.owner = owner;
            Name = name;
            this.value = value;
        }

        public string Name { get; }

        public string DisplayName => Name;

        public object Value
        {
            get => value;
            set
            {
                this.value = value;
                owner?.Touch();
            }
        }
    }

    public class AttributeSetsObject : ItemList<AttributeSetObject>, AttributeSets
    {
        internal readonly InventorDocument Owner;

        internal AttributeSetsObject(InventorDocument owner) : base(set => set.Name)
        {
            Owner = owner;
        }

        public AttributeSet this[object Index] => Find(Index);

        public NameIsUsedProperty NameIsUsed => new NameIsUsedObject(Contains);

        public AttributeSet Add(string AttributeSetName, bool CopyWithOwner = false)
        {
            if (Contains(AttributeSetName))
            {
                throw ComError.Failed($"An attribute set named '{AttributeSetName}' already exists.");
            }
            // CopyWithOwner is ignored in this stub, so it has no effect; in Inventor it decides
            // whether the attribute set is copied along with the object that owns it.
            var set = new AttributeSetObject(this, AttributeSetName);
            Items.Add(set);
            Owner?.Touch();
            return set;
        }

        public AttributeSet get_Item(string Name)
        {
            return Find(Name);
        }

        public bool get_NameIsUsed(string AttributeSetName)
        {
            return Contains(AttributeSetName);
        }
    }

    public class AttributeSetObject : ItemList<AttributeObject>, AttributeSet
    {
        internal readonly AttributeSetsObject Parent;

        internal AttributeSetObject(AttributeSetsObject parent, string name) : base(attribute => attribute.Name)
        {
            Parent = parent;
            Name = name;
        }

        public string Name { get; }

        public Attribute this[object Index] => Find(Index);

        public Attribute Add(string AttributeName, ValueTypeEnum ValueType, object Value)
        {
            if (Contains(AttributeName))
            {
                throw ComError.Failed($"Attribute set '{Name}' already has an attribute named '{AttributeName}'.");
            }
            // ValueType is ignored here and the value is stored exactly as given, with no check or
            // conversion; in Inventor an attribute keeps the value type it was created with.
            var attribute = new AttributeObject(this, AttributeName, Value);
            Items.Add(attribute);
            Parent.Owner?.Touch();
            return attribute;
        }

        public void Delete()
        {
            Parent.Items.Remove(this);
            Parent.Owner?.Touch();
        }

        public Attribute get_Item(string Name)
        {
            return Find(Name);
        }

        public bool get_NameIsUsed(string AttributeName)
        {
            return Contains(AttributeName);
        }
    }

    public class AttributeObject : Attribute
    {
        private readonly AttributeSetObject parent;
        private object value;

        internal AttributeObject(AttributeSetObject parent, string name, object value)
        {
            this.parent = parent;
            Name = name;
            this.value = value;
        }

        public string Name { get; }

        public object Value
        {
            get => value;
            set
            {
                this.value = value;
                parent.Parent.Owner?.Touch();
            }
        }

        public void Delete()
        {
            parent.Items.Remove(this);
            parent.Parent.Owner?.Touch();
        }
    }

    public class NameIsUsedObject : NameIsUsedProperty
    {
        private readonly Func<string, bool> isUsed;

        internal NameIsUsedObject(Func<string, bool> isUsed)
        {
            this.isUsed = isUsed;
        }

        public bool this[string Name] => isUsed(Name);
    }
}
