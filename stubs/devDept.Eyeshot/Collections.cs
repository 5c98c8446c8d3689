// Stand-in for Eyeshot's scene collections: entity list and the name-keyed block, layer, material and text style tables.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using devDept.Eyeshot.Entities;
using devDept.Geometry;

namespace devDept.Eyeshot
{
    /// <summary>The entities of a scene. Entities added without a layer go on the first layer.</summary>
    public class EntityList : List<Entity>
    {
        private readonly Environment owner;

        public EntityList(Environment owner) => this.owner = owner;

        public Point3D BoxMin { get; private set; }
        public Point3D BoxMax { get; private set; }

        public void Add(Entity entity, string layerName)
        {
            entity.LayerName = layerName;
            Add(entity);
        }

        public void AddRange(IEnumerable<Entity> entities, string layerName)
        {
            foreach (var entity in entities)
                Add(entity, layerName);
        }

        /// <summary>Removes the given entities; true when any was in the list.</summary>
        public bool RemoveFast(IEnumerable<Entity> entities)
        {
            var set = new HashSet<Entity>(entities);
            return RemoveAll(set.Contains) > 0;
        }

        /// <summary>Removes the matching entities; true when any matched.</summary>
        public bool RemoveFast(Predicate<Entity> match) => RemoveAll(match) > 0;

        /// <summary>Regenerates every entity that asks for it, then the scene bounds.</summary>
        public void Regen(RegenParams options = null)
        {
            foreach (var entity in this)
                entity.Regen(options);
            UpdateBoundingBox();
        }

        public void UpdateBoundingBox()
        {
            var boxes = this.Where(e => e.Visible && e.BoxMin != null && e.BoxMax != null).ToList();
            if (boxes.Count == 0)
            {
                BoxMin = BoxMax = null;
                return;
            }
            BoxMin = new Point3D(boxes.Min(e => e.BoxMin.X), boxes.Min(e => e.BoxMin.Y), boxes.Min(e => e.BoxMin.Z));
            BoxMax = new Point3D(boxes.Max(e => e.BoxMax.X), boxes.Max(e => e.BoxMax.Y), boxes.Max(e => e.BoxMax.Z));
        }
    }

    /// <summary>Items kept by name, names compared without case as Eyeshot does.</summary>
    public abstract class NameKeyedCollection<T> : KeyedCollection<string, T>
    {
        protected NameKeyedCollection() : base(StringComparer.OrdinalIgnoreCase) { }

        public void AddOrReplace(T item)
        {
            var key = GetKeyForItem(item);
            if (Contains(key))
                Remove(key);
            Add(item);
        }

        public bool TryGetValue(string name, out T item)
        {
            item = default;
            if (name == null || !Contains(name))
                return false;
            item = this[name];
            return true;
        }

        public void RemoveFast(IEnumerable<T> items)
        {
            foreach (var item in items.ToList())
                Remove(item);
        }

        public void RemoveFast(IEnumerable<string> names)
        {
            foreach (var name in names.ToList())
                Remove(name);
        }
    }

    public class BlockKeyedCollection : NameKeyedCollection<Block>
    {
        protected override string GetKeyForItem(Block item) => item.Name;
    }

    public class LayerKeyedCollection : NameKeyedCollection<Layer>
    {
        public LayerKeyedCollection() => Add(new Layer("Default"));

        public void Add(string name) => Add(new Layer(name));

        protected override string GetKeyForItem(Layer item) => item.Name;
    }

    public class MaterialKeyedCollection : NameKeyedCollection<Material>
    {
        protected override string GetKeyForItem(Material item) => item.Name;
    }

    public class TextStyleKeyedCollection : NameKeyedCollection<TextStyle>
    {
        public TextStyleKeyedCollection() => Add(new TextStyle("Default", "Arial", System.Drawing.FontStyle.Regular));

        protected override string GetKeyForItem(TextStyle item) => item.Name;
    }
}
