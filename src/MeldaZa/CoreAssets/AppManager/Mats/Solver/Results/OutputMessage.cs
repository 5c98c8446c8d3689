/*
 * Wraps a message text; the implicit conversion builds a new OutputMessage from any string
 * assigned where one is expected.
 */
namespace MeldaZa.CoreAssets.AppManager.Mats.Solver.Results;

public sealed class OutputMessage {
    public OutputMessage(string message) {
        Message = message;
    }

    public string Message { get; set; }

    public static implicit operator OutputMessage(string message) {
        return new OutputMessage(message);
    }
}
