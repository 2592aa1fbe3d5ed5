/*
 * Drives the older WPF UI's view models without a window. WpfUiHost builds an SDK Client with its
 * own temporary connector folder and a TestAuth user, registers a TestExchange and the client's
 * services in an ApplicationRegistry, and then resolves view models from its container. Tests fill
 * TestExchange.Exchanges, load the list through MainViewModel, and check the list, the context
 * menu, unloading, name validation and folder selection. Several actions finish after their call
 * returns, so the host waits on the ExchangesLoaded event or polls with WaitUntilAsync. The tests
 * share the "SessionManager" xunit collection, so xunit does not run them in parallel with each
 * other.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Autodesk.DataExchange;
using Autodesk.DataExchange.Core.Interface;
using Autodesk.DataExchange.Core.Models;
using Autodesk.DataExchange.UI.ViewModels;
using Autodesk.DataExchange.UI.ViewModels.Interface;
using DataExchange.Tests.Bridge;
using Microsoft.Extensions.DependencyInjection;
using Xunit;
using DataExchangeModel = Autodesk.DataExchange.Core.Models.DataExchange;

namespace DataExchange.Tests.WpfUi
{
    /// <summary>The older UI's view models registered as its Application registers them, without its window (test helper).</summary>
    internal class WpfUiHost
    {
        /// <summary>Id of the signed-in user, for the user preferences.</summary>
        public const string UserId = "user-1";

        public TestExchange Exchange { get; }
        public IStorage Storage { get; }
        public ApplicationRegistry Registry { get; } = new ApplicationRegistry();

        public WpfUiHost()
        {
            // A fresh Guid folder per host keeps each test's storage and cache apart from the
            // others.
            var client = new Client(new SDKOptionsDefaultSetup
            {
                ConnectorName = "DataExchange.Tests.WpfUi",
                ConnectorRootPath = Path.Combine(Path.GetTempPath(), "dx-wpfui-" + Guid.NewGuid().ToString("N")),
                ConnectorVersion = "1.0.0",
                HostApplicationName = "TestHost",
                HostApplicationVersion = "1.0",
                AuthProvider = new TestAuth(user: new UserAccount { UserId = UserId, FirstName = "Ada", LastName = "Lovelace" })
            });
            // The same TestExchange instance is registered below as IExchange, IExchangeReader and
            // IExchangeWriter, so entries added through Add are seen under all three.
            Exchange = new TestExchange(client);
            Storage = client.SDKOptions.Storage;
            // The registry registers itself so that services resolved from it can take the
            // registry as a dependency.
            Registry.collection.AddSingleton(Registry);
            Registry.collection.AddSingleton<IExchange>(Exchange);
            Registry.collection.AddSingleton<IExchangeReader>(Exchange);
            Registry.collection.AddSingleton<IExchangeWriter>(Exchange);
            Registry.collection.AddSingleton(client.EventsController);
            Registry.collection.AddSingleton(client.SDKOptions.AuthProvider);
            Registry.collection.AddSingleton(Storage);
            Registry.collection.AddSingleton(client.SDKOptions.Logger);
            Registry.collection.AddSingleton(client.SDKOptions.HostingProvider);
            // Init comes after every registration; Get resolves from Registry.container, which
            // these registrations feed.
            Registry.Init();
            Registry.Utilities.ApplicationMode = ApplicationMode.ReadWrite;
        }

        /// <summary>
        /// GetRequiredService throws if T was never registered, instead of returning null.
        /// </summary>
        public T Get<T>() => Registry.container.GetRequiredService<T>();

        /// <summary>
        /// Add does not check for duplicate ids; the list test relies on that to add the same
        /// exchange twice.
        /// </summary>
        public void Add(string id, string title, bool loaded = false, bool valid = true, string folderPath = null) =>
            Exchange.Exchanges.Add(new DataExchangeModel { ExchangeID = id, ExchangeTitle = title, IsExchangeFromRead = loaded, IsValid = valid, FolderPath = folderPath });

        /// <summary>Fills the exchange list as the main view's refresh does, and waits for it.</summary>
        public async Task<MainViewModel> LoadExchangeListAsync()
        {
            // The handler is attached before GetExchangesAsync starts, so a load that finishes
            // quickly still completes the task.
            var main = (MainViewModel)Get<IMainViewModel>();
            var loaded = new TaskCompletionSource<bool>();
            main.ExchangesLoaded += (sender, e) => loaded.TrySetResult(true);
            main.GetExchangesAsync(null);
            // GetExchangesAsync is not awaited; WhenAny against a 30 s delay makes Assert.Same
            // fail if the timeout finishes first.
            Assert.Same(loaded.Task, await Task.WhenAny(loaded.Task, Task.Delay(30000)));
            return main;
        }

        /// <summary>
        /// Checks up to 300 times, 100 ms apart (about 30 s), and the final Assert.True reports a
        /// condition that never became true.
        /// </summary>
        public static async Task WaitUntilAsync(Func<bool> condition)
        {
            for (var i = 0; i < 300 && !condition(); i++)
                await Task.Delay(100);
            Assert.True(condition());
        }
    }

    [Collection("SessionManager")]
    public class ViewModelTests
    {
        [Fact]
        public async Task ExchangeListShowsEachExchangeOnceWithItsFolderAndWhetherItCanBeUpdated()
        {
            var host = new WpfUiHost();
            host.Add("ex-1", "Plans", folderPath: "Project Files/Plans");
            // The duplicate "ex-1" is expected to appear only once, and the invalid "ex-2" is
            // shown but cannot be updated.
            host.Add("ex-1", "Plans", folderPath: "Project Files/Plans");
            host.Add("ex-2", "Broken", valid: false);

            var main = await host.LoadExchangeListAsync();

            Assert.Equal(new[] { "Plans", "Broken" }, main.Items.Select(i => i.Name));
            // FolderTitle is the last segment of folderPath: "Project Files/Plans" gives "Plans".
            Assert.Equal("Plans", main.Items[0].FolderTitle);
            Assert.True(main.Items[0].IsUpdateEnabled);
            Assert.False(main.Items[1].IsUpdateEnabled);
            Assert.True(main.IsExchangePresent);
        }

        [Fact]
        public async Task MenuOffersDeleteForCreatedAndUnloadForLoadedExchangesOnly()
        {
            var host = new WpfUiHost();
            host.Add("ex-c", "Model");
            host.Add("ex-l", "Survey", loaded: true);
            var main = await host.LoadExchangeListAsync();
            var created = (ExchangeListItemViewModel)main.Items.Single(i => i.ExchangeID == "ex-c");
            var loaded = (ExchangeListItemViewModel)main.Items.Single(i => i.ExchangeID == "ex-l");

            // Trace of the menu: with only the created item selected, Delete shows and Unload does
            // not.
            created.IsSelected = true;
            Assert.False(created.MultipleItemsSelected);
            Assert.True(created.DeleteMenuVisibility);
            Assert.False(created.IsVisibleUnloadExchnage);

            // With two items selected, MultipleItemsSelected is true and both Delete and Unload
            // are hidden.
            loaded.IsSelected = true;
            Assert.True(loaded.MultipleItemsSelected);
            Assert.False(loaded.DeleteMenuVisibility);
            Assert.False(loaded.IsVisibleUnloadExchnage);

            // Deselecting the created item leaves the loaded one alone, so Unload shows again.
            created.IsSelected = false;
            Assert.False(loaded.MultipleItemsSelected);
            Assert.True(loaded.IsVisibleUnloadExchnage);
        }

        [Fact]
        public async Task UnloadTakesOnlyLoadedExchangesOffTheListAndLogsTheNotice()
        {
            var host = new WpfUiHost();
            host.Add("ex-c", "Model");
            host.Add("ex-l", "Survey", loaded: true);
            var main = await host.LoadExchangeListAsync();
            // The created item stays selected during the unload, and the assertion below shows it
            // stays in the list.
            main.Items.Single(i => i.ExchangeID == "ex-c").IsSelected = true;

            await main.UnloadExchangeAsync("ex-l");

            Assert.Equal(new[] { "Model" }, main.Items.Select(i => i.Name));
            // A new LoggerViewModel over the same registry shows the notices logged so far once
            // ControlLoadedCommand runs; Item3 of each entry holds the message text.
            var log = new LoggerViewModel(host.Registry);
            log.ControlLoadedCommand.Execute(null);
            Assert.Contains(log.Logs, entry => entry.Item3 == "Exchange Survey unloaded");
        }

        [Fact]
        public void ExchangeNameWithACharacterTheCloudRejectsBlocksCreate()
        {
            var create = new WpfUiHost().Get<ICreateExchangeViewModel>();

            create.ExchangeName = "Level 1";
            create.CreateExchangeNameChangedCommand.Execute(null);
            // "Level 1" is a valid name, but Create stays disabled until a folder path is set.
            Assert.False(create.IsCreateExchangeEnable); // no folder chosen yet

            create.SelectedFolderPath = "/Project Files/Plans";
            Assert.True(create.IsCreateExchangeEnable);

            // The colon marks the name invalid and disables Create even though a folder is now
            // set.
            create.ExchangeName = "Level:1";
            create.CreateExchangeNameChangedCommand.Execute(null);
            Assert.True(create.IsInvalidValidExchangeName);
            Assert.False(create.IsCreateExchangeEnable);
        }

        [Fact]
        public async Task ChosenFolderBecomesTheCreateTargetAndIsRememberedForTheProject()
        {
            var host = new WpfUiHost();
            var project = new ProjectInfo { ProjectId = "b.proj-1", ProjectName = "Tower", HubId = "b.hub-1" };
            // Projects are stored under "HubsProjects" plus the user id, and folders under the
            // project id, a dot and the user id; Save persists both.
            host.Storage.Add("HubsProjects" + WpfUiHost.UserId, new List<ProjectInfo> { project });
            host.Storage.Add(project.ProjectId + "." + WpfUiHost.UserId, new List<FolderInfo>
            {
                new FolderInfo { FolderId = "f-plans", FolderName = "Plans", ProjectId = project.ProjectId, HubId = project.HubId },
                new FolderInfo { FolderId = "f-archive", FolderName = "Archive", ProjectId = project.ProjectId, HubId = project.HubId, IsReadOnly = true }
            }, "folders", true);
            host.Storage.Save(); // projects and folders cached by an earlier session

            // Resolved only for its side effect of building the main view model, which loads the
            // cached projects and folders.
            host.Get<IParentViewModel>(); // builds the main view model, which loads the projects and their folders
            var folders = host.Get<IFolderSelectionViewModel>();
            // Waits until both cached folders are in the tree and loading has ended.
            await WpfUiHost.WaitUntilAsync(() => folders.RootExchangeFolder.Count == 2 && !folders.IsLoading);
            Assert.Equal("Tower", folders.SelectedProject.ProjectName);

            var archive = folders.RootExchangeFolder.Single(f => f.FolderName == "Archive");
            archive.IsSelected = true;
            // The command clears the selection on the read-only Archive folder.
            folders.TreeSelectedItemChangedCommand.Execute(archive);
            Assert.False(archive.IsSelected); // read-only folders cannot be chosen

            var plans = folders.RootExchangeFolder.Single(f => f.FolderName == "Plans");
            plans.IsSelected = true;
            folders.TreeSelectedItemChangedCommand.Execute(plans);
            ((FolderSelectionViewModel)folders).SelectCommand.Execute(null);

            // Resolving the create view model afterwards shows the folder that Select handed over,
            // with its path built from the folder name.
            var create = host.Get<ICreateExchangeViewModel>();
            Assert.Equal("f-plans", create.SelectedFolder.FolderId);
            Assert.Equal("/Plans", create.SelectedFolderPath);
            // The choice is also saved as a preference keyed by project and user; its FolderName
            // holds the path "/Plans", and the hub comes from the cached folder.
            var remembered = create.InitializeSelectedFolderFromUserPref(project.ProjectId, WpfUiHost.UserId);
            Assert.Equal("f-plans", remembered.FolderId);
            Assert.Equal("/Plans", remembered.FolderName);
            Assert.Equal("b.hub-1", remembered.HubId);
        }
    }
}
