// Stand-in for the outside imaging engine ImageProcessingLibrary (a renderer, not rebuilt here).
// It reads the profile as XML (a missing or unreadable profile throws) and writes the input's bytes
// to the output path unchanged; the page sizes it reports are empty.
using System.IO;
using System.Xml;

namespace ImageProcessingLibrary
{
    public abstract class ImageProcessingCommands
    {
        public void FromXmlFile(string path)
        {
            new XmlDocument().Load(path);
        }
    }

    public class VSImageProcessing : ImageProcessingCommands
    {
        public string PdfCreator { get; set; }

        public string PdfProducer { get; set; }

        public static void Init(string name, int id)
        {
        }

        public void ProcessFile(string inPath, string outPath, out int[] pageSizeS, out float[] pageSizeF, bool overwrite)
        {
            File.Copy(inPath, outPath, overwrite);
            pageSizeS = new int[0];
            pageSizeF = new float[0];
        }
    }
}
