/*
 * Exposes an object that the embedded page calls for settings and actions. Each getter first uses
 * its own delegate if one is assigned. Otherwise it falls back to the protected DoAction, which
 * passes an ActionType to DoActionHandler, or returns null when no handler is set. Setters call
 * their delegate, store the value in a property and then raise a notification action. Per-page
 * data is kept in a dictionary keyed by page id. Script-supplied ExpandoObjects are turned into
 * plain dictionaries before any handler sees them.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Dynamic;
using System.Windows;

namespace Autodesk.DataExchange.UI.WebUI
{
    internal class HostObject
    {
        /// <summary>
        /// These values reach DoActionHandler so one handler can tell which request fell through to
        /// it.
        /// </summary>
        public enum ActionType
        {
            LanguageName = 0,
            LanguageCode = 1,
            ServerType = 2,
            OAuth2Token = 3,
            UserId = 4,
            LaunchBrowser = 5,
            LaunchHelp = 6,
            GenericAction = 7,
            GreyedOut = 8,
            SetProjectId = 9,
            GetProjectId = 10,
            SetSelectedFolder = 11,
            GetSelectedFolder = 12,
            ApplicationName = 13,
            HasAdvanceLoad = 14,
            GetSelectedFolders = 15,
            SetSelectedFolders = 16,
        };
        
        /// <summary>
        /// actionName is non-null only for GenericAction calls; all typed requests pass null.
        /// </summary>
        public delegate object DoActionHandlerType(ActionType at, string actionName, object data);
        public delegate bool LaunchHelpHandlerType(string helpId);
        public delegate void ResizeType(int w, int h);

        /// <summary>
        /// Receives -1 for any dimension missing from a resize request.
        /// </summary>
        public ResizeType ResizeHandler;
        public StringHandler GetLanguageNameHandler;
        public StringHandler GetLanguageCodeHandler;
        public IntHandler GetServerTypeHandler;
        public StringHandler GetOAuth2TokenHandler;
        public StringInputHandler SetProjectIdHandler;
        public StringInputHandler SetSelectedFolderHandler;
        public StringHandler GetProjectIdHandler;
        public StringHandler GetSelectedFolderHandler;
        public BoolHandler GetAdvancedLoadSettingHandler;
        public StringHandler GetHostApplicationNameHandler;
        public StringHandler GetUserIDHandler;
        public StringListHandler GetExchangesToGreyedOutHandler;
        /// <summary>
        /// Filled by SetProjectId; the window's GetProjectIdHandler reads it back.
        /// </summary>
        public string ProjectID { get; set; }
        public string SelectedFolders { get; set; }
        public LaunchHelpHandlerType LaunchHelpHandler;
        public DoActionHandlerType DoActionHandler;
        /// <summary>
        /// Holds one dictionary per page id; AddPageData replaces an existing entry.
        /// </summary>
        protected readonly Dictionary<string, Dictionary<string, object>> mData = new Dictionary<string, Dictionary<string, object>>();

        public virtual void AddPageData(string pageId, Dictionary<string, object> data)
        {
            // Removing first makes a repeated page id replace its entry, where Add alone would
            // throw ArgumentException.
            mData.Remove(pageId);
            mData.Add(pageId, data);
        }
        public Dictionary<string, object> GetInitData(string pageId)
        {
            // An unknown page id throws KeyNotFoundException.
            return mData[pageId];
        }
        public virtual string GetLanguageName()
        {
            if (GetLanguageNameHandler != null)
                return GetLanguageNameHandler();
            // The "as" cast yields null when the fallback returns a non-string or there is no
            // DoActionHandler.
            return DoAction(ActionType.LanguageName, null) as string;
        }
        public virtual string GetLanguageCode()
        {
            if (GetLanguageCodeHandler != null)
                return GetLanguageCodeHandler();
            return DoAction(ActionType.LanguageCode, null) as string;
        }
        public virtual int GetServerType()
        {
            if (GetServerTypeHandler != null)
                return GetServerTypeHandler();
            // A null result or a boxed non-int, for example a boxed long, makes the unboxing
            // throw; the exception is swallowed and -1 is returned.
            var res = DoAction(ActionType.ServerType, null);
            try
            {
                return (int)res;
            }
            catch
            {
            }
            return -1;
        }
        public virtual string GetOAuth2Token()
        {
            if (GetOAuth2TokenHandler != null)
                return GetOAuth2TokenHandler();
            return DoAction(ActionType.OAuth2Token, null) as string;
        }

        public virtual void SetProjectId(string projectID)
        {
            // The handler sees the new value first, then the property is stored. The notification
            // carries no data, so a DoActionHandler must read ProjectID itself.
            if (SetProjectIdHandler != null)
                SetProjectIdHandler(projectID);
            ProjectID = projectID;
            DoAction(ActionType.SetProjectId, null);
        }

        public virtual void SetSelectedFolders(string selectedFolders)
        {
            // Uses the singular-named delegate but raises the plural SetSelectedFolders action.
            if (SetSelectedFolderHandler != null)
                SetSelectedFolderHandler(selectedFolders);
            SelectedFolders = selectedFolders;
            DoAction(ActionType.SetSelectedFolders, null);
        }

        public virtual string GetProjectId()
        {
            if (GetProjectIdHandler != null)
                return GetProjectIdHandler();
            return DoAction(ActionType.GetProjectId, null) as string;
        }

        public virtual string GetSelectedFolders()
        {
            if (GetSelectedFolderHandler != null)
                return GetSelectedFolderHandler();
            return DoAction(ActionType.GetSelectedFolders, null) as string;
        }

        public virtual bool HasAdvanceLoad()
        {
            if (GetAdvancedLoadSettingHandler != null)
                return GetAdvancedLoadSettingHandler();
            // Accepts a bool or any text that bool.TryParse reads, case-insensitively, for example
            // "TRUE". A null result becomes an empty string, fails to parse, and yields false.
            bool.TryParse(Convert.ToString(DoAction(ActionType.HasAdvanceLoad, null)), out bool isEnabled);
            return isEnabled;
        }

        public virtual string GetHostApplicationName()
        {
            if (GetHostApplicationNameHandler != null)
                return GetHostApplicationNameHandler();
            return DoAction(ActionType.ApplicationName, null) as string;
        }

        public virtual string GetUserID()
        {
            if (GetUserIDHandler != null)
                return GetUserIDHandler();
            return DoAction(ActionType.UserId, null) as string;
        }

        public virtual List<string> GetExchangesToGreyedOut()
        {
            if (GetExchangesToGreyedOutHandler != null)
                return GetExchangesToGreyedOutHandler();
            // Any other collection type returned by the handler becomes null.
            return DoAction(ActionType.GreyedOut, null) as List<string>;
        }

        public virtual void LaunchBrowser(string url, bool sign)
        {
            // The URL and sign flag travel in the data dictionary, with a null actionName.
            var retVal = DoAction(ActionType.LaunchBrowser, null, new Dictionary<string, object> { { "url", url }, { "sign", sign } });
            if (retVal != null)
            {
                try
                {
                    // A handler returning true claims the launch. A non-bool result makes the cast
                    // throw; that is swallowed, and the default below runs.
                    if ((bool?)retVal == true)
                        return;
                }
                catch
                {
                }
            }
            if (!sign && Uri.TryCreate(url, UriKind.Absolute, out Uri uri)
                && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
            {
                Process.Start(url);
                return;
            }
        }

        public virtual void LaunchHelp()
        {
            LaunchHelp(null);
        }

        public virtual void LaunchHelp(string helpId)
        {
            // A help delegate returning true ends the call; false, or no delegate, falls back to
            // the LaunchHelp action with the help id.
            if (LaunchHelpHandler != null && LaunchHelpHandler(helpId))
                return;
            DoAction(ActionType.LaunchHelp, null, new Dictionary<string, object> { { "helpId", helpId } });
        }

        /// <summary>
        /// The script-facing entry point. "resize" in any letter case is handled locally and
        /// returns true; every other name becomes a GenericAction carrying that name.
        /// </summary>
        public virtual object DoAction(string actionName, object data = null, object callback = null)
        {
            if (string.Compare(actionName, "resize", StringComparison.OrdinalIgnoreCase) == 0)
            {
                HandleResize(ConvertPossibleDynamic(data) as Dictionary<string, object>);
                return true;
            }
            return DoAction(ActionType.GenericAction, actionName, data);
        }

        private void HandleResize(IReadOnlyDictionary<string, object> data)
        {
            if (ResizeHandler == null)
                return;
            int width = -1;
            int height = -1;
            if (data.ContainsKey("width"))
            {
                // Width and height must be boxed ints for these casts; a missing key leaves -1.
                width = (int)data["width"];
            }
            if (data.ContainsKey("height"))
            {
                height = (int)data["height"];
            }
            ResizeHandler(width, height);
        }

        protected virtual object DoAction(ActionType at, string actionName, object data = null)
        {
            if (DoActionHandler != null)
            {
                // Data is converted so handlers can cast to Dictionary<string, object> instead of
                // dealing with ExpandoObject.
                return DoActionHandler(at, actionName, ConvertPossibleDynamic(data));
            }
            return null;
        }

        /// <summary>
        /// Converts recursively only where a value is itself an ExpandoObject. For example,
        /// {a:{b:1}} becomes Dictionary{a: Dictionary{b:1}}, while lists and other values are
        /// passed as they are.
        /// </summary>
        protected static object ConvertPossibleDynamic(object data)
        {
            if (data == null)
                return null;
            var expandoObject = data as ExpandoObject;
            if (expandoObject != null)
            {
                var res = new Dictionary<string, object>();
                IDictionary<string, object> expando = expandoObject;
                foreach (var key in expando.Keys)
                {
                    var expandoValue = expando[key];
                    res.Add(key, expandoValue is ExpandoObject ? ConvertPossibleDynamic(expandoValue) : expandoValue);
                }
                return res;
            }
            return data;
        }
    }
}
