/*
 * Hands out one static undo manager that assembly code assigns; Provide returns null until it is
 * set.
 */
namespace MeldaZa.Products.Mats.Core.Application {
  public static class UndoManagerProvider {
    internal static MeldaZa.CoreAssets.GUI.Framework.UndoRedo.API.IUndoManager UndoManager;

    public static MeldaZa.CoreAssets.GUI.Framework.UndoRedo.API.IUndoManager Provide() {
      return UndoManager;
    }
  }
}
