/*
 * Turns formatted report text into plain text with a new SymbolDeformatter for each call, because
 * that class's builder only ever grows.
 */
using StringTransforms;

namespace Reports.Csv
{
    internal sealed class EntityDeformatter : IStringTransformer
    {
        public string Transform(string s)
        {
            SymbolDeformatter deformatter = new SymbolDeformatter();
            return deformatter.DeformatText(s);
        }
    }
}
