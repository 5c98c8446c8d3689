// Stand-in for devDept.Eyeshot's scene tables: blocks, layers, materials and text styles, kept by name.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using devDept.Eyeshot.Entities;

namespace devDept.Eyeshot
{
    /// <summary>A named group of entities that block references insert.</summary>
    public class Block : ICloneable
    {
        public Block(string name) => Name = name;

        public string Name { get; set; }
        public List<Entity> Entities { get; private set; } = new List<Entity>();

        public object Clone()
        {
            var copy = (Block)MemberwiseClone();
            copy.Entities = Entities.Select(e => (Entity)e.Clone()).ToList();
            return copy;
        }
    }

    public class Layer
    {
        public Layer(string name) : this(name, Color.Black) { }

        public Layer(string name, Color color)
        {
            Name = name;
            Color = color;
        }

        public string Name { get; set; }
        public Color Color { get; set; }
        public float LineWeight { get; set; } = 1;
        public bool Visible { get; set; } = true;
        public string LineTypeName { get; set; }
    }

    public class Material
    {
        public Material(string name, Color diffuse) : this(name, diffuse, diffuse, diffuse, 0) { }

        public Material(string name, Color ambient, Color diffuse, Color specular, float shininess)
        {
            Name = name;
            Ambient = ambient;
            Diffuse = diffuse;
            Specular = specular;
            Shininess = shininess;
        }

        public string Name { get; set; }
        public Color Ambient { get; set; }
        public Color Diffuse { get; set; }
        public Color Specular { get; set; }
        public float Shininess { get; set; }
        public float Transparency { get; set; }
    }

    public class TextStyle
    {
        public TextStyle(string name, string fontFamilyName, FontStyle fontStyle, double widthFactor = 1)
        {
            Name = name;
            FontFamilyName = fontFamilyName;
            Style = fontStyle;
            WidthFactor = widthFactor;
        }

        public string Name { get; set; }
        public string FontFamilyName { get; set; }
        public FontStyle Style { get; set; }
        public double WidthFactor { get; set; }
    }
}
