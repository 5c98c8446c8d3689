using ValidationCodes;

namespace MeldaZa.CoreAssets.AppManager.Mats.DataExchange.Entities
{
    /// <summary>
    /// A drawing layer offered for mapping.
    /// </summary>
    public sealed class Layer
    {
        public Layer(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    /// <summary>
    /// A layer with the role chosen for it.
    /// </summary>
    public sealed class LayerMapping
    {
        public LayerMapping(Layer layer, LayerRole role)
        {
            Layer = layer;
            Role = role;
        }

        public Layer Layer { get; }

        public LayerRole Role { get; }
    }
}
