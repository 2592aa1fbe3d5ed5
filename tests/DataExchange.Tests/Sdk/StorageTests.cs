/*
 * Checks the file-backed Storage: a value added under a group is written by Save to
 * <folder>/<group>/<key>.gz, and a new Storage on the same folder reads it back. Removals must
 * reach disk on Save as well, including those made by a different Storage instance or before any
 * save, and a group left empty loses its folder.
 */
using System.Collections.Generic;
using System.IO;
using Autodesk.DataExchange.Extensions.Storage.File;
using Xunit;

namespace DataExchange.Tests.Sdk
{
    public class StorageTests
    {
        /// <summary>
        /// A GUID-named folder under temp for each call, so every test starts with empty storage.
        /// </summary>
        private static string NewFolder() => Path.Combine(Path.GetTempPath(), "dx-storage-" + System.Guid.NewGuid().ToString("N"));

        [Fact]
        public void SavedValueIsReadBackFromItsGroupFileByANewStorage()
        {
            var folder = NewFolder();
            var value = new Dictionary<string, List<int>> { ["a"] = new List<int> { 1, 2 }, ["b"] = new List<int>() };

            var storage = new Storage(folder);
            storage.Add("cache", value, "SchemaCache");
            storage.Save();

            // The file is named for the key with a .gz extension, inside a folder named for the
            // group.
            Assert.True(File.Exists(Path.Combine(folder, "SchemaCache", "cache.gz")));
            // A second Storage on the same folder reads the value from disk, and the empty list
            // survives the round trip.
            var readBack = new Storage(folder).Get<Dictionary<string, List<int>>>("cache", "SchemaCache");
            Assert.Equal(new[] { 1, 2 }, readBack["a"]);
            Assert.Empty(readBack["b"]);
        }

        [Fact]
        public void RemovingTheLastEntryOfAGroupDeletesItsFileAndFolderOnSave()
        {
            var folder = NewFolder();
            var storage = new Storage(folder);
            storage.Add("item", "value", "Group");
            storage.Save();

            // The following Save writes the removal, and with the group then empty its folder is
            // deleted.
            storage.Remove("item", "Group");
            storage.Save();

            Assert.False(Directory.Exists(Path.Combine(folder, "Group")));
            // An entry that is not found reads back as null.
            Assert.Null(new Storage(folder).Get<string>("item", "Group"));
        }

        [Fact]
        public void AGroupedEntryRemovedByANewStorageOrBeforeItsFirstSaveIsGoneFromDisk()
        {
            var folder = NewFolder();
            var storage = new Storage(folder);
            storage.Add("kept", "value", "Group");
            storage.Add("item", "value", "Group");
            storage.Save();

            var second = new Storage(folder);
            // The second Storage removes an entry it loaded from disk, not one it added itself.
            second.Remove("item", "Group");
            second.Add("unsaved", "value", "Group");
            // An entry added and then removed before any save must not reach disk either.
            second.Remove("unsaved", "Group");
            second.Save();

            var third = new Storage(folder);
            Assert.Null(third.Get<string>("item", "Group"));
            Assert.Null(third.Get<string>("unsaved", "Group"));
            // The other entry in the same group remains, so only the removed entries are gone and
            // the group stays.
            Assert.Equal("value", third.Get<string>("kept", "Group"));
        }
    }
}
