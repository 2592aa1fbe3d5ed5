/*
 * Holds the folder setting, shared by every sender, that Load reads.
 */
namespace Autodesk {
    static class LibraryPath {
        public static string sLibraryPath = "";
    }
}
