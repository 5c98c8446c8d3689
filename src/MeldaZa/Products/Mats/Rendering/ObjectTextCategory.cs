/*
 * Lists eight kinds of object text, numbered 0 to 7 in order.
 */
namespace MeldaZa.Products.Mats.Rendering
{
    public enum ObjectTextCategory
    {
        Label,
        ID,
        Material,
        Soil,
        Thickness,
        Concrete,
        Reinforcement,
        DesignParam
    }
}
