/*
 * Holds the text of one report page. It can be created empty and filled later through Content,
 * which is how the in-memory splitter builds it.
 */
namespace MeldaZa.CoreAssets.GUI.Reporter.Core.Rendering.Paged.Text {
    public sealed class TextReportPage {
        private string _content;

        public TextReportPage(string content) {
            Content = content;
        }

        public TextReportPage() {
        }

        public string Content {
            get => _content;
            set => _content = value;
        }
    }
}
