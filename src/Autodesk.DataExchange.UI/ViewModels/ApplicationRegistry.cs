/*
 * Builds the dependency-injection container that the view models resolve from, then creates the
 * user, preference and utility helpers, each given this registry. Init must run before container,
 * UserDetails, UserPrefCached or Utilities are read, because they stay null until then.
 */
using System;
using System.Collections.Generic;
using Autodesk.DataExchange.Core;
using Autodesk.DataExchange.Core.Interface;
using Autodesk.DataExchange.Core.Models;
using Autodesk.DataExchange.UI.ViewModels.Helpers;
using Autodesk.DataExchange.UI.ViewModels.Interface;
using Autodesk.DataExchange.UI.ViewModels.Interfaces;
using Microsoft.Extensions.DependencyInjection;

namespace Autodesk.DataExchange.UI.ViewModels
{
    [Obsolete("This class is deprecated and will be removed in v7.0. Use Autodesk.DataExchange.UI.Bridge instead. See migration guide: https://docs.example/dx-sdk/v6.2.0/developers_guide/overview/")]
    public class ApplicationRegistry
    {
        public IServiceCollection collection = new ServiceCollection();
        public IServiceProvider container;
        public IUserDetails UserDetails { get; private set; }
        public IUserPrefCached UserPrefCached { get; private set; }
        public Utilities Utilities { get; private set; }
        public void Init()
        {
            #region Register common services
            // One shared list instance is registered, so every consumer that resolves it sees the
            // same entries.
            collection.AddSingleton<List<SuppressUIArgs>>(new List<SuppressUIArgs>());
            collection.AddSingleton<IParentViewModel, ParentViewModel>();
            #endregion

            #region Register View Models
            collection.AddSingleton<ICreateExchangeViewModel, CreateExchangeViewModel>();
            collection.AddSingleton<IFolderSelectionViewModel, FolderSelectionViewModel>();
            collection.AddSingleton<IMainViewModel, MainViewModel>();
            collection.AddSingleton<IReadOnlyBrowserViewModel, ReadOnlyBrowserViewModel>();
            // Transient, so each resolution yields a new list item view model, while the view
            // models above are single shared instances.
            collection.AddTransient<IExchangeListItemViewModel, ExchangeListItemViewModel>();
            #endregion

            #region Register common services
            // The provider is built from the collection at this moment, so registrations added to
            // collection afterwards do not reach container.
            container = collection.BuildServiceProvider();
            #endregion

            #region Register Utility Classes
            // Created only after container exists, so anything that reaches it through this
            // registry finds it set.
            UserDetails = new UserDetails(this);
            UserPrefCached = new UserPrefCached(this);
            Utilities = new Utilities(this);
            #endregion
        }
    }
}
