// Stands in for FDXToCollab.exe, which turns the SVF viewable that DesignTranslator wrote into the .collaboration file
// that the SDK uploads and registers as the exchange's viewable. Usage: FDXToCollab.exe <svf folder> <collaboration file>.
// The SVF folder must hold output/bubble.json (as the SDK prepares it); the .collaboration file written here is a zip of
// the output folder (bubble.json and the model files it names). Exit code 0 on success, 1 otherwise.
using System.IO.Compression;

namespace FDXToCollab
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: FDXToCollab.exe <svf folder> <collaboration file>");
                return 1;
            }
            string output = Path.Combine(args[0], "output");
            if (!File.Exists(Path.Combine(output, "bubble.json")))
            {
                Console.Error.WriteLine($"no SVF viewable (output/bubble.json) in {args[0]}");
                return 1;
            }
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(args[1])));
            File.Delete(args[1]);
            ZipFile.CreateFromDirectory(output, args[1]);
            Console.WriteLine($"{args[1]}: {new FileInfo(args[1]).Length} bytes from {Directory.GetFiles(output, "*", SearchOption.AllDirectories).Length} files");
            return 0;
        }
    }
}
