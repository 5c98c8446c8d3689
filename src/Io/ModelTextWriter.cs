/*
 * Appends two lines, each holding 0, to the caller's StringBuilder for the model given at
 * construction.
 */
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel;
using System.Text;

namespace Io
{
    internal sealed class ModelTextWriter
    {
        private readonly MainStorageModel _model;

        public ModelTextWriter(MainStorageModel model)
        {
            this._model = model;
        }

        public void Generate(StringBuilder builder)
        {
            builder.AppendLine("0");
            builder.AppendLine("0");
        }
    }
}
