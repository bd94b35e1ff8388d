// Part of the compile-time stand-in for the AvalonEdit editor control (see README): loading a
// highlighting definition. It reads the XSHD file but colours nothing: there is no view here.
using System.Xml;
using System.Xml.Linq;

namespace ICSharpCode.AvalonEdit.Highlighting
{
    public interface IHighlightingDefinition
    {
    }

    public class HighlightingManager
    {
        private static readonly HighlightingManager instance = new HighlightingManager();

        public static HighlightingManager Instance
        {
            get { return instance; }
        }
    }
}

namespace ICSharpCode.AvalonEdit.Highlighting.Xshd
{
    public static class HighlightingLoader
    {
        public static IHighlightingDefinition Load(XmlReader reader, HighlightingManager resolver)
        {
            return new XshdDefinition(XDocument.Load(reader));
        }

        private class XshdDefinition : IHighlightingDefinition
        {
            public XshdDefinition(XDocument document)
            {
                Document = document;
            }

            public XDocument Document { get; private set; }
        }
    }
}
