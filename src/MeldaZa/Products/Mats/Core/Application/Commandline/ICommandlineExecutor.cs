namespace MeldaZa.Products.Mats.Core.Application.Commandline {
  /// <summary>
  /// Runs a project file given on the command line to its solver results and reports.
  /// </summary>
  internal interface ICommandlineExecutor {
    void Execute(CommandLineParameters parameters);
  }
}
