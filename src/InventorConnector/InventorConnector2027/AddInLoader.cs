/*
 * Handles the add-in's Inventor events and builds the Data Exchange SDK options, client, logger
 * and UI manager the connector uses. Parameter data moves through static dictionaries on
 * ConnectorInventorModel: just before a save it is serialized as JSON into a document attribute
 * set named after the exchange URN, and when a properties command starts that attribute is read
 * back, flattened and applied to the selected component. ShowConnectorUI creates uiManager,
 * UiManagerNew, Logger, Storage, ClientObj and ConnectorInvModel, so members that use them depend
 * on it, or on GetIClient for Logger and ClientObj, having run first. Much of the state is static,
 * so the static handlers and helpers share one application reference, logger and exchange list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using Autodesk.DataExchange;

namespace InventorConnector2027
{
    [Guid("3A1D4827-B6D7-4D22-A784-D2F512C93E4A")]
    public partial class StandardAddInServer : Inventor.ApplicationAddInServer
    {
        /// <summary>
        /// Instance reference to the host application; Deactivate clears it together with the
        /// static InventorApp.
        /// </summary>
        private Inventor.Application m_inventorApplication;
        #region Data Members
        /// <summary>
        /// Static so the static handlers, such as UserInputEvents_OnActivateCommand, and the static
        /// helpers can reach the host without an instance.
        /// </summary>
        public static Inventor.Application InventorApp;
        /// <summary>
        /// Button definition for the add-in button in Inventor ribbon
        /// </summary>
        private Inventor.ButtonDefinition ButtonDefinition;
        /// <summary>
        /// Created lazily by ButtonDefinition_OnExecute on the first click and replaced by every
        /// call to GetIClient.
        /// </summary>
        private InventorConnector.InvUserDetail.IUserData UserDataImplementation;
        /// <summary>
        /// Read-only view of UserDataImplementation; it is null until one of those two methods has
        /// run.
        /// </summary>
        public InventorConnector.InvUserDetail.IUserData LoginData
        {
            get { return UserDataImplementation; }
        }
        public static System.Windows.Threading.Dispatcher UIDispatcher;
        /// <summary>
        /// Short form of the base URL for the Data Exchange API
        /// </summary>
        internal static string FdxAPIBaseURL;
        /// <summary>
        /// Inventor's current document
        /// </summary>
        private Inventor.Document CurrentDocument;
        /// <summary>
        /// For managing the UI using WPF navigation
        /// </summary>
        private InvAddIn.UI.IConnectorUiManager uiManager;
        /// <summary>
        /// Static holder for the user input event source.
        /// </summary>
        private static Inventor.UserInputEvents _userInputEvents;
        /// <summary>
        /// Set from the client's SDK options in ShowConnectorUI, so it stays null until a client
        /// has been built there.
        /// </summary>
        public static Autodesk.DataExchange.Core.Interface.IStorage Storage;

        #endregion
        /// <summary>
        /// Does nothing itself; all setup happens in the handlers and UI methods below.
        /// </summary>
        public StandardAddInServer()
        {
        }
        /// <summary>
        /// Claims every document change event without acting on it.
        /// </summary>
        private void UiApplication_OnDocumentChange(Inventor._Document documentObject, Inventor.EventTimingEnum beforeOrAfter, Inventor.CommandTypesEnum reasonsForChange, Inventor.NameValueMap context, out Inventor.HandlingCodeEnum handlingCode)
        {
            handlingCode = Inventor.HandlingCodeEnum.kEventHandled;
        }
        /// <summary>
        /// Runs twice per activation: on the before pass it hides the import command's controls,
        /// and on the after pass it refreshes exchanges and tracks the active document.
        /// </summary>
        private void UiApplication_OnActivateDocument(Inventor._Document documentObject, Inventor.EventTimingEnum beforeOrAfter, Inventor.NameValueMap context, out Inventor.HandlingCodeEnum handlingCode)
        {
            handlingCode = Inventor.HandlingCodeEnum.kEventHandled;

            // Work is done only on the after pass, so the new document is fully active when it is
            // compared with CurrentDocument.
            if (beforeOrAfter == Inventor.EventTimingEnum.kAfter)
            {
                // A non-Document object gives null here and ends the handler with the code still
                // set to handled.
                Inventor.Document activeDocument = documentObject as Inventor.Document;

                if (activeDocument == null)
                    return;

                // The exchange list is reloaded only when the UI exists, its interop client is
                // connected and a connector model has been built; otherwise only CurrentDocument
                // is updated.
                if (uiManager != null && uiManager.InteropBridge.ClientConnected && ConnectorInvModel != null)
                {
                    if (IsDocumentChanged(CurrentDocument, activeDocument))
                    {
                        RefreshExchangesOnDocumentChanged();
                    }
                }
                // Given the null check, this updates CurrentDocument whenever it differs from the
                // active one by full file name or display name.
                if (CurrentDocument == null || (CurrentDocument != null && IsDocumentChanged(CurrentDocument, activeDocument)))
                    CurrentDocument = activeDocument;

                handlingCode = Inventor.HandlingCodeEnum.kEventNotHandled;
            }
            else
            {
                // Hide import panel
                try
                {
                    // Any failure here, such as the command not being registered so the indexer
                    // throws, is swallowed, and the controls stay as they are.
                    Inventor.ControlDefinition controlDef = InventorApp.CommandManager.ControlDefinitions["Autodesk:MFGInterop:FdxImportCmd"];
                    // Collects every ribbon or menu control that references the import command, so
                    // each placement is hidden, not just one; Deactivate shows them again.
                    object[] allReferencedControls = InventorApp.UserInterfaceManager.AllReferencedControls(controlDef);
                    foreach (Inventor.CommandControl ctrl in allReferencedControls)
                    {
                        ctrl.Visible = false;
                    }
                }
                catch (Exception)
                {
                }
                // The before pass returns with the code still set to handled.
                return;
            }
        }
        /// <summary>
        /// Persists pending parameter data into the document just before it is written: the before
        /// pass does the work, the after pass only reports not handled.
        /// </summary>
        private void UiApplication_OnSaveDocument(Inventor._Document DocumentObject, Inventor.EventTimingEnum BeforeOrAfter, Inventor.NameValueMap Context, out Inventor.HandlingCodeEnum HandlingCode)
        {
            HandlingCode = Inventor.HandlingCodeEnum.kEventHandled;
            // Any timing other than after, that is the before pass, takes this branch.
            if (BeforeOrAfter != Inventor.EventTimingEnum.kAfter)
            {
                try
                {
                    // With nothing pending there is no attribute to write and the handler leaves
                    // early.
                    if (!InventorConnector.ConnectorInventorModel.keyValuePairsWithoutDoc.Any())
                        return;
                    foreach (var keyValuePairWithoutDoc in InventorConnector.ConnectorInventorModel.keyValuePairsWithoutDoc)
                    {
#pragma warning disable CS8600 // Converting null literal or possible null value to non-nullable type.
                        // Turns the first key of the entry's inner dictionary into an
                        // attribute-safe suffix by replacing colon, slash and dot with
                        // underscores; for example "urn:a/b.c" becomes "urn_a_b_c".
                        string fileUrn = keyValuePairWithoutDoc.Value.Keys.FirstOrDefault().Replace(":", "_").Replace("/", "_").Replace(".", "_");
#pragma warning restore CS8600 // Converting null literal or possible null value to non-nullable type.
                        // Same naming as the read side in UserInputEvents_OnActivateCommand, so
                        // the properties command can find this set again by URN.
                        string attributeSetName = "DXSDKParam_" + fileUrn;

                        // Serializes the whole pending dictionary, not just the current entry, so
                        // every attribute set written in this loop holds the same JSON.
                        string serializedDictionary = Newtonsoft.Json.JsonConvert.SerializeObject(InventorConnector.ConnectorInventorModel.keyValuePairsWithoutDoc);

                        // Add/Update the Parameters as Attribute Set.
                        Inventor.AttributeSet Att = ((Inventor.Document)DocumentObject).AttributeSets.Add(attributeSetName, false);
                        // Stores the JSON as one string attribute named DXSDKParameters inside the
                        // set.
                        Att.Add("DXSDKParameters", Inventor.ValueTypeEnum.kStringType, serializedDictionary);
                    }
                    // Remove the parameter after assigning to the attribute.
                    InventorConnector.ConnectorInventorModel.keyValuePairsWithoutDoc.Remove(((Inventor.Document)DocumentObject).DisplayName);
                }
                catch (Exception ex)
                {
                    // Errors in serialization or attribute writing are logged and the save
                    // continues.
                    Logger.Error(ex);
                }
                return;
            }
            else
            {
                HandlingCode = Inventor.HandlingCodeEnum.kEventNotHandled;
                return;
            }
        }
        #region Before Document Close change.
        /// <summary>
        /// On the before pass, drops the closing document's entry from keyValuePairs so no
        /// parameter data stays keyed to a closed document.
        /// </summary>
        private void UiApplication_OnCloseDocument(Inventor._Document DocumentObject, String FullDocumentName, Inventor.EventTimingEnum BeforeOrAfter, Inventor.NameValueMap Context, out Inventor.HandlingCodeEnum HandlingCode)
        {
            HandlingCode = Inventor.HandlingCodeEnum.kEventHandled;
            if (BeforeOrAfter != Inventor.EventTimingEnum.kAfter)
            {
                try
                {
                    // Removal is skipped when the dictionary is empty; for a document that is not
                    // present, Dictionary.Remove just returns false.
                    if (InventorConnector.ConnectorInventorModel.keyValuePairs.Any())
                    {
                        InventorConnector.ConnectorInventorModel.keyValuePairs.Remove((Inventor.Document)DocumentObject);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                }
                return;
            }
            else
            {
                HandlingCode = Inventor.HandlingCodeEnum.kEventNotHandled;
                return;
            }
        }
        #endregion Before Document Close change.
        #region Before Properties Assigned change.
        /// <summary>
        /// Used to assign the parameters to selected occurrences
        /// </summary>
        /// <param name="CommandName"></param>
        /// <param name="Context"></param>
        private static void UserInputEvents_OnActivateCommand(string CommandName, Inventor.NameValueMap Context)
        {
            // Only the assembly and part property commands trigger parameter loading; any other
            // command name is ignored.
            if (CommandName == "AssemblyPropertiesCmd" || CommandName == "PartiPropertiesCmd")
            {
                Inventor.Document activeDocument = InventorApp.ActiveDocument;
                // Reads the exchanges recorded in the active document; they decide below which
                // imported components count as exchange imports.
                Inventor24CADUtility.Models.ExchangeReader exchangeReader = new Inventor24CADUtility.Models.ExchangeReader();
                List<Inventor24CADUtility.Models.ExchangeStoreItem> exchanges = exchangeReader.ReadAssemblyExchange(activeDocument);

                // Assemblies are matched through occurrences that hold an imported data exchange
                // component, and parts through imported generic components in the else branch.
                if (activeDocument != null && activeDocument.DocumentType == Inventor.DocumentTypeEnum.kAssemblyDocumentObject)
                {
                    Inventor.AssemblyDocument assmDocument = (Inventor.AssemblyDocument)activeDocument;

                    foreach (Inventor.ComponentOccurrence occurrence in assmDocument.ComponentDefinition.Occurrences)
                    {
                        Inventor.ImportedDataExchangeComponent importedGeometry = occurrence.ImportedComponent as Inventor.ImportedDataExchangeComponent;
                        if (importedGeometry != null && !string.IsNullOrEmpty(importedGeometry.Urn))
                        {
                            // Keeps the text after the last "==" in the URN, so "abc==xyz" gives
                            // "xyz"; a URN without "==" is used whole.
                            string urn = importedGeometry.Urn.ToString().Split(SplitByEquals, StringSplitOptions.None).LastOrDefault();
                            // The occurrence is handled only when that URN equals the FileUrn of
                            // an exchange read from the document.
                            if (exchanges.Any(ex => ex.FileUrn == urn))
                            {
                                // calls to interop assembly function
                                // may throw a COM exception
                                InventorApp.CommandManager.StopActiveCommand(); // Using this for resolving the Undo/Redo issue.

                                // The whole load and reopen sequence sits in one try, so a COM
                                // failure is logged and the next occurrence is still examined.
                                try
                                {
                                    // Nothing is assigned unless the user has something selected.
                                    if (activeDocument.SelectSet.Count > 0)
                                    {
                                        Inventor.AttributeSets AttributeSets = ((Inventor.Document)activeDocument).AttributeSets;
                                        string fileUrn = urn.Replace(":", "_").Replace("/", "_").Replace(".", "_");
                                        string attributeSetName = "DXSDKParam_" + fileUrn;
                                        // NameIsUsed checks for the set without the exception the
                                        // indexer would throw on a missing name.
                                        if (AttributeSets.NameIsUsed[attributeSetName])
                                        {
                                            foreach (var value in AttributeSets[attributeSetName])
                                            {
                                                var attribute = (Inventor.Attribute)value;
                                                string attribValue = attribute.Value as string;
                                                if (!string.IsNullOrEmpty(attribValue))
                                                {
                                                    // Deserialize into Dictionary<string, Dictionary<string, Dictionary<string, string>>>
                                                    InventorConnector.ConnectorInventorModel.keyValuePairsAfterDoc = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, Dictionary<string, Dictionary<string, Dictionary<string, string>>>>>(attribValue)
                                                        .SelectMany(doc => doc.Value)
                                                        .SelectMany(fileUrnEntry => fileUrnEntry.Value)
                                                        .ToDictionary(occ => occ.Key, occ => occ.Value);
                                                }
                                            }
                                        }
                                        else if (InventorConnector.ConnectorInventorModel.keyValuePairs.Count == 0)
                                        {
                                            // With no stored attribute and no in-memory pairs
                                            // there is nothing to assign, so the whole handler
                                            // ends, including the loop over the remaining
                                            // occurrences.
                                            return;
                                        }
                                        // SelectSet is 1-based, so index 1 is the first selected
                                        // item; a selection that is not an occurrence yields null.
                                        Inventor.ComponentOccurrence selectedComponent = assmDocument.SelectSet[1] as Inventor.ComponentOccurrence;
                                        // Hands the document and the selected component to
                                        // LoadParametersIntoInv, which applies the loaded
                                        // parameters.
                                        InvAddIn.ParameterSync.LoadParametersIntoInv parametersIntoInv = new InvAddIn.ParameterSync.LoadParametersIntoInv();
                                        parametersIntoInv.AssignParameterToSelectedComponent(activeDocument, selectedComponent);

                                        // Workaround to reopen the properties dialog
                                        InventorApp.ActiveDocument.SelectSet.Clear();
                                        // Selects selectedOccurrence, the last occurrence recorded
                                        // by UserInputEvents_OnSelect, before the properties
                                        // command is run again.
                                        InventorApp.ActiveDocument.SelectSet.Select(selectedOccurrence);
                                        // Passing false runs the command asynchronously, so the
                                        // dialog opens after this handler returns.
                                        InventorApp.CommandManager.ControlDefinitions["AssemblyPropertiesCmd"].Execute2(false);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Logs only the message, tagged with the handler name.
                                    Logger.Error(ex.Message, "UserInputEvents_OnActivateCommand");
                                }
                            }
                        }
                    }
                }
                else if (activeDocument != null && activeDocument.DocumentType == Inventor.DocumentTypeEnum.kPartDocumentObject)
                {
                    // An imported generic component's name, with ".stp" removed, is matched
                    // against exchange IDs rather than file URNs.
                    Inventor.PartDocument partDocument = activeDocument as Inventor.PartDocument;
                    // Each imported component gets its own try, so one failing component does not
                    // stop the others.
                    foreach (Inventor.ImportedComponent component in partDocument.ComponentDefinition.ReferenceComponents.ImportedComponents)
                    {
                        try
                        {
                            // Only imported generic components are handled; other imported
                            // component kinds are skipped.
                            Inventor.ImportedGenericComponent occurrence = component as Inventor.ImportedGenericComponent;
                            if (occurrence != null)
                            {
                                // Removes the ".stp" extension, so "1234.stp" gives "1234"; any
                                // other extension is left in place and will not match.
                                string fileUrn = occurrence.Name.Replace(".stp", "");
                                // Matches against ExchangeID, unlike the assembly branch, which
                                // compares FileUrn.
                                if (exchanges.Any(ex => ex.ExchangeID == fileUrn))
                                {
                                    // calls to interop assembly function
                                    // may throw a COM exception
                                    InventorApp.CommandManager.StopActiveCommand(); // Using this for resolving the Undo/Redo issue.

                                    try
                                    {
                                        // As in the assembly branch, nothing is assigned without a
                                        // current selection.
                                        if (activeDocument.SelectSet.Count > 0)
                                        {
                                            Inventor.AttributeSets AttributeSets = ((Inventor.Document)activeDocument).AttributeSets;
                                            string fileUrnFormatted = fileUrn.Replace(":", "_").Replace("/", "_").Replace(".", "_");
                                            string attributeSetName = "DXSDKParam_" + fileUrnFormatted;
                                            // Looks up the set written at save time for this
                                            // exchange, using the same name formatting.
                                            if (AttributeSets.NameIsUsed[attributeSetName])
                                            {
                                                foreach (var value in AttributeSets[attributeSetName])
                                                {
                                                    var attribute = (Inventor.Attribute)value;
                                                    string attribValue = attribute.Value as string;
                                                    if (!string.IsNullOrEmpty(attribValue))
                                                    {
                                                        // Deserialize into Dictionary<string, Dictionary<string, Dictionary<string, Dictionary<string, string>>>>
                                                        InventorConnector.ConnectorInventorModel.keyValuePairsAfterDoc = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, Dictionary<string, Dictionary<string, Dictionary<string, string>>>>>(attribValue)
                                                            .SelectMany(doc => doc.Value)
                                                            .SelectMany(fileUrnEntry => fileUrnEntry.Value)
                                                            .ToDictionary(occ => occ.Key, occ => occ.Value);
                                                    }
                                                }
                                            }
                                            else if (InventorConnector.ConnectorInventorModel.keyValuePairs.Count == 0)
                                            {
                                                // With no stored data and no in-memory pairs, the
                                                // handler returns and skips the remaining
                                                // components.
                                                return;
                                            }
                                            InvAddIn.ParameterSync.LoadParametersIntoInv parametersIntoInv = new InvAddIn.ParameterSync.LoadParametersIntoInv();
                                            // The part overload takes only the document; it is not
                                            // given a selected component.
                                            parametersIntoInv.AssignParameterToSelectedImpComponent(partDocument);

                                            // Workaround to reopen the properties dialog
                                            InventorApp.CommandManager.ControlDefinitions["AssemblyPropertiesCmd"].Execute2(false);
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // Logs inner failures per component with the handler name
                                        // as context.
                                        Logger.Error(ex.Message, "UserInputEvents_OnActivateCommand");
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // Outer catch for failures outside the inner try, such as reading the
                            // component name; it logs the method name and message.
                            Logger.Error($"Error in {System.Reflection.MethodBase.GetCurrentMethod().Name}: {ex.Message}", ex.Message);
                        }
                    }
                }
            }
        }
        #endregion Before Properties Assigned change.
        /// <summary>
        /// Last component occurrence the user selected; it is written by UserInputEvents_OnSelect
        /// and read when the properties dialog is reopened.
        /// </summary>
        private static Inventor.ComponentOccurrence selectedOccurrence;
        #region On Selection of assembly component
        /// <summary>
        /// Used to get the selected component and store it in class level variable
        /// </summary>
        /// <param name="JustSelectedEntities"></param>
        /// <param name="MoreSelectedEntities"></param>
        /// <param name="SelectionDevice"></param>
        /// <param name="ModelPosition"></param>
        /// <param name="ViewPosition"></param>
        /// <param name="View"></param>
        private void UserInputEvents_OnSelect(Inventor.ObjectsEnumerator JustSelectedEntities, ref Inventor.ObjectCollection MoreSelectedEntities, Inventor.SelectionDeviceEnum SelectionDevice, Inventor.Point ModelPosition, Inventor.Point2d ViewPosition, Inventor.View View)
        {
            // Walks every newly selected entity, so when several occurrences are selected together
            // the last one wins; entities that are not occurrences leave the stored value
            // unchanged.
            foreach (var entity in JustSelectedEntities)
            {
                var occurrence = entity as Inventor.ComponentOccurrence;
                if (occurrence != null)
                {
                    selectedOccurrence = occurrence;
                }
            }
        }
        #endregion
        /// <summary>
        /// Rebuilds the shared exchange list for the newly active document and reshows the
        /// connector UI for it.
        /// </summary>
        private void RefreshExchangesOnDocumentChanged()
        {
            try
            {
                // Clearing first keeps exchanges from the previous document out of the list.
                Inventor24CADUtility.Models.ExchangeAttribute.Exchanges.Clear();
                Inventor._Document activeDocument = InventorApp.ActiveDocument;
                // Each refresh adds the active document to OpenDocuments, with no check that it is
                // already there.
                Inventor24CADUtility.Models.ExchangeAttribute.OpenDocuments.Add(activeDocument);

                List<Inventor24CADUtility.Models.ExchangeStoreItem> exchanges = ExchangeReader.ReadAssemblyExchange((Inventor.Document)activeDocument);
                Inventor24CADUtility.Models.ExchangeAttribute.Exchanges.AddRange(exchanges);
                // With a document, the UI is refreshed through ShowConnectorUI only if a UI
                // manager exists; with none, the UI is torn down and a warning is shown.
                if (activeDocument != null)
                {
                    if (uiManager != null)
                    {
                        ShowConnectorUI();
                    }
                }
                else
                {
                    uiManager.Destroy();
                    // Nulling the field makes the next ShowConnectorUI call build a fresh UI
                    // manager.
                    uiManager = null;

                    System.Windows.Forms.MessageBox.Show("Data Exchange is only supported for Inventor Assembly (.iam) and Inventor Part (.prt) environment..!", "Data Exchange - Inventor Connector", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Warning);
                }
            }

            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Check if the previous and current documents are same
        /// </summary>
        /// <param name="doc1"></param>
        /// <param name="doc2"></param>
        /// <returns></returns>
        private static bool IsDocumentChanged(Inventor.Document doc1, Inventor.Document doc2)
        {
            // Compares the two documents by full file name and display name; null-conditional
            // access means two null documents compare equal and give false.
            try
            {
                bool isDifferent = true;
                // Both names must match for the documents to count as the same; a difference in
                // either one reports a change.
                if (doc1?.FullFileName == doc2?.FullFileName && doc1?.DisplayName == doc2?.DisplayName)
                {
                    isDifferent = false;
                }
                return isDifferent;
            }
            catch (COMException ex)
            {
                // Reading a property of a document that is no longer usable can raise a
                // COMException; this particular error code is treated as changed, and any other
                // code falls through to false.
                if (ex.ErrorCode == -2147467259)
                {
                    return true;
                }
            }
            return false;
        }
        #region Attribs
        /// <summary>
        /// Indicates which directory the add in will be installed to
        /// </summary>
        private string ApplicationBasePath = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), "Inventor-Connector");
        /// <summary>
        /// Static copy of the UI manager so the static HideUI and ShowUI can reach it; it stays
        /// null until ShowConnectorUI first builds a manager.
        /// </summary>
        internal static InvAddIn.UI.IConnectorUiManager UiManagerNew = null;
        /// <summary>
        /// The private setter is not used anywhere in this code, so calls made through it from here
        /// depend on it having been set elsewhere.
        /// </summary>
        public static Inventor24CADUtility.Models.ExchangeReader ExchangeReader { get; private set; }

        /// <summary>
        /// Shared logger, replaced by ShowConnectorUI, GetIClient and the single-argument
        /// GetSDKOptions; the handlers assume it is already set when they log.
        /// </summary>
        public static Autodesk.DataExchange.Core.Interface.ILogger Logger { get; set; }

        /// <summary>
        /// Built in ShowConnectorUI; OnActivateDocument refreshes exchanges only once it is
        /// non-null.
        /// </summary>
        internal static InventorConnector.ConnectorInventorModel ConnectorInvModel { get; set; }

        /// <summary>
        /// Display name of the active document; GetIClient stores it without the extension.
        /// </summary>
        public static string CurrentFile { get; set; }


        /// <summary>
        /// Exchange model handed to the connector UI; GetSDKOptions replaces it each time the UI is
        /// shown.
        /// </summary>
        internal static Autodesk.DataExchange.BaseModels.BaseExchangeModel baseExchangeModel;

        /// <summary>
        /// Cached separator array, so splitting a URN does not allocate a new array on each call.
        /// </summary>
        private static readonly string[] SplitByEquals = new string[] { "==" };

        #endregion

        #region Log-Path
        /// <summary>
        /// Prepares the connector's home folder: it uses the configured data path or the roaming
        /// AppData folder, clears the Workspace folder when home already exists, and makes sure the
        /// Logs\FDXLogs folder exists.
        /// </summary>
        private void SetBaseLogPath()
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            var InventorApplication = InventorApp;
            var InventorVersion = InventorApplication.SoftwareVersion;
            var configFileSettings = GetAppConfiguration().AppSettings;
            // Indexing Settings with a missing key returns null, so the config file must define
            // ApplicationDataPath; an empty value falls back to AppData.
            var roamingAppDataPath = configFileSettings.Settings["ApplicationDataPath"].Value;
            if (string.IsNullOrEmpty(roamingAppDataPath))
            {
                roamingAppDataPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
            }

            var major = InvAddIn.Helper.Utilities.GetCurrentDllVersion3Part();
            var ProductNameOrInventorVersion = "Autodesk Inventor Professional 2027";
            // Home folder is the product name plus " - Connector" under the chosen root, the same
            // path the SDK option builders compute.
            var InventorHomeDirectory = new DirectoryInfo(Path.Combine(roamingAppDataPath, ProductNameOrInventorVersion + " - Connector"));
            if (!InventorHomeDirectory.Exists)
            {
                InventorHomeDirectory.Create();
            }
            else
            {
                // Only an existing home has its Workspace subfolder removed, so each run starts
                // with an empty workspace while logs are kept.
                DeleteDirectory(new DirectoryInfo(InventorHomeDirectory.FullName + @"\Workspace"));
            }
            var LogsDirectory = new DirectoryInfo(Path.Combine(InventorHomeDirectory.FullName, "Logs", "FDXLogs"));
            if (!LogsDirectory.Exists)
            {
                LogsDirectory.Create();
            }
            // Records the home folder so later path building uses it.
            this.ApplicationBasePath = InventorHomeDirectory.FullName;
        }

        /// <summary>
        /// Deletes depth first: files, then each subfolder recursively, then the now empty folder
        /// itself, since a non-recursive DirectoryInfo.Delete needs the folder to be empty.
        /// </summary>
        private static void DeleteDirectory(DirectoryInfo directoryInfo)
        {
            if (directoryInfo.Exists)
            {
                // Any failure, such as a locked file, stops deletion of this folder silently and
                // may leave it partly removed; a missing folder is a no-op.
                try
                {
                    var files = directoryInfo.GetFiles();
                    foreach (var file in files)
                    {
                        file.Delete();
                    }
                    var directories = directoryInfo.GetDirectories();
                    foreach (var dir in directories)
                    {
                        DeleteDirectory(dir);
                    }
                    directoryInfo.Delete();
                }
                catch (Exception)
                {

                }
            }
        }
        #endregion
        /// <summary>
        /// Custom handler used to resolve our dependencies
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        private static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            // Assembly.Load below can raise AssemblyResolve again on the same thread; the flag
            // makes such nested calls return null instead of recursing.
            if (_resolvingAssembly)
                return null;

            // Only the simple name is kept, so the load ignores the requested version and culture.
            var assemblyName = new AssemblyName(args.Name);

            _resolvingAssembly = true;
            try
            {
                // Loading by simple name lets the runtime bind to whatever copy its probing finds;
                // failure returns null so the runtime reports its normal load error.
                return Assembly.Load(assemblyName.Name);
            }
            catch (Exception)
            {
                return null;
            }
            finally
            {
                // The flag is reset in finally so a failed load does not block later resolutions
                // on this thread.
                _resolvingAssembly = false;
            }
        }
        /// <summary>
        /// Show the help center when the help center button is clicked
        /// </summary>
        /// <param name="context"></param>
        /// <param name="handlingCode"></param>
        private void ButtonDefinition_OnHelp(Inventor.NameValueMap context, out Inventor.HandlingCodeEnum handlingCode)
        {
            // Reports not handled and then opens the connector help page.
            handlingCode = Inventor.HandlingCodeEnum.kEventNotHandled;
            // UseShellExecute must be true so the address is opened by the default browser;
            // without it the runtime tries to run the address as an executable.
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("https://help.autodesk.com/view/DATAEXCHANGE/ENU/?guid=inventor_connector_overview") { UseShellExecute = true });
        }
        /// <summary>
        /// One flag per thread, so a resolution on one thread does not block resolution on another.
        /// </summary>
        [ThreadStatic]
        private static bool _resolvingAssembly;
        /// <summary>
        /// Ribbon button click event: shows the connector UI
        /// </summary>
        /// <param name="context"></param>
        private void ButtonDefinition_OnExecute(Inventor.NameValueMap context)
        {
            // Lazily creates the user detail object, requires a successful login, then shows the
            // connector UI; any exception is swallowed and the click does nothing.
            try
            {
                if (LoginData == null)
                    UserDataImplementation = new InventorConnector.InvUserDetail.InvUserDetails(new Autodesk.DataExchange.Authentication.AuthOptions());

                // A failed login only shows the message and returns; the next click tries again
                // with the same user detail object.
                if (!LoginData.Login())
                    System.Windows.Forms.MessageBox.Show("You must be logged in to continue.", "Data Exchange Connector", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                else
                    ShowConnectorUI();
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Loads the active document's exchanges, resolves the connector root path, and either
        /// builds the UI manager, client and model on the first show or after a disconnect, or
        /// restores the existing UI.
        /// </summary>
        internal void ShowConnectorUI()
        {
            //IF Selection is made in more than one Activedocument.
            //Set the list to null and read again.
            try
            {
                // Clears the list and the view name first, so a selection in a different document
                // does not mix with earlier data.
                Inventor24CADUtility.Models.ExchangeAttribute.Exchanges.Clear();
                Inventor24CADUtility.Models.ExchangeAttribute.ViewName = string.Empty;
                Inventor._Document activeDocument = InventorApp.ActiveDocument;
                Inventor24CADUtility.Models.ExchangeAttribute.OpenDocuments.Add(activeDocument);
                List<Inventor24CADUtility.Models.ExchangeStoreItem> exchanges = ExchangeReader.ReadAssemblyExchange((Inventor.Document)activeDocument);
                Inventor24CADUtility.Models.ExchangeAttribute.Exchanges.AddRange(exchanges);

                // Unlike GetIClient, this stores the display name with its extension.
                CurrentFile = ((Inventor.Document)InventorApp.ActiveDocument).DisplayName;

                var config = GetAppConfiguration();

                // The null-conditional keeps a missing ApplicationMode key from throwing, although
                // the value is not used afterwards.
                var applicationMode = config.AppSettings.Settings["ApplicationMode"]?.Value ?? "";

                // Here a missing ApplicationDataPath key would throw and fall into the catch
                // below.
                var roamingAppDataPath = config.AppSettings.Settings["ApplicationDataPath"].Value;
                var ProductNameOrInventorVersion = "Autodesk Inventor Professional 2027";
                if (string.IsNullOrEmpty(roamingAppDataPath))
                {
                    roamingAppDataPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
                }
                roamingAppDataPath = System.IO.Path.Combine(roamingAppDataPath, ProductNameOrInventorVersion + " - Connector");
                ApplicationBasePath = roamingAppDataPath;

                // A new UI manager, client and model are built when no manager exists or when its
                // interop client has disconnected; otherwise the existing window is restored.
                if (uiManager == null || !uiManager.InteropBridge.ClientConnected)
                {
                    // Sets both fields so the static HideUI and ShowUI refer to the same manager.
                    UiManagerNew = uiManager = new InvAddIn.UI.ConnectorUiManager();
                    uiManager.Initialize(new InvAddIn.UI.UiManagerOptions
                    {
                        application = InventorApp,
                    });

                    Autodesk.DataExchange.Core.Interface.IAuth authProv = new InventorConnector.InvUserDetail.InvUserDetails(new Autodesk.DataExchange.Authentication.AuthOptions());
                    // Default options are built first; GetSDKOptions below reads their root path,
                    // auth, logger, storage and hosting provider from the sdkOptions field.
                    sdkOptions = GetSdkOptionsConnectorDefaults(config, authProv);

                    Client client = null;
                    try
                    {
                        // A construction failure is only written to the console, so client stays
                        // null.
                        client = new Autodesk.DataExchange.Client(sdkOptions);
                    }
                    catch (Exception ex)
                    {
                        System.Console.WriteLine(ex.ToString());
                    }
                    client.SDKOptions.Logger.SetDebugLogLevel();
                    client.EnableHttpDebugLogging();

                    // Logger and Storage come from the client's options so the add-in logs and
                    // stores data through the same objects as the SDK.
                    Logger = client.SDKOptions.Logger;
                    Storage = client.SDKOptions.Storage;
                    // This overload shows the UI using the current sdkOptions field, then returns
                    // null, which is what the field holds afterwards.
                    sdkOptions = GetSDKOptions(config, client);

                    // Model built with the same application, client and login data that
                    // GetSDKOptions also passes to its own model.
                    ConnectorInvModel = new InventorConnector.ConnectorInventorModel(InventorApp, client, LoginData);
                    ClientObj = client;
                }
                else
                {
                    // Brings back the existing window without rebuilding the client or model.
                    uiManager.RestoreConnectorUi();
                }
            }

            catch (Exception ex)
            {
                // Logs only the stack trace, tagged with the method name.
                Logger.Error(ex.StackTrace, $"ShowConnectorUI");
            }
        }
        /// <summary>
        /// Client shared across the add-in; set by ShowConnectorUI and by GetIClient.
        /// </summary>
        public static Autodesk.DataExchange.Client ClientObj { get; set; }
        /// <summary>
        /// Builds the exchange model, opens the connector UI with values from the sdkOptions field,
        /// and attaches analytics to that field.
        /// </summary>
        private Autodesk.DataExchange.SDKOptions GetSDKOptions(System.Configuration.Configuration config, Client client)
        {
            var currentDllVersion = InvAddIn.Helper.Utilities.GetCurrentDllVersion3Part();
            var ProductNameOrInventorVersion = "Autodesk Inventor Professional 2027";
            // The mode is fixed to Default, so the last branch below runs; every branch builds the
            // same model in any case.
            Autodesk.DataExchange.Core.Models.ApplicationMode applicationMode = Autodesk.DataExchange.Core.Models.ApplicationMode.Default;

            if (applicationMode == Autodesk.DataExchange.Core.Models.ApplicationMode.AlibreDesign)
            {
                baseExchangeModel = new InventorConnector.ConnectorInventorModel(InventorApp, client, LoginData);
            }
            else if (applicationMode == Autodesk.DataExchange.Core.Models.ApplicationMode.ZCad)
            {
                baseExchangeModel = new InventorConnector.ConnectorInventorModel(InventorApp, client, LoginData);
            }
            else
            {
                baseExchangeModel = new InventorConnector.ConnectorInventorModel(InventorApp, client, LoginData);
            }

            // Reads the sdkOptions field, so GetSdkOptionsConnectorDefaults must have filled it
            // before this call.
            uiManager.ShowConnectorUi(new InvAddIn.UI.ShowUiOptions
            {
                ProductName = ProductNameOrInventorVersion,
                InstalledVersion = currentDllVersion,
                ConnectorRootPath = sdkOptions.ConnectorRootPath,
                Mode = applicationMode,
                Auth = sdkOptions.AuthProvider,
                Logger = sdkOptions.Logger,
                Storage = sdkOptions.Storage,
                HostingProvider = sdkOptions.HostingProvider,
                Config = GetAppConfiguration(),
                InventorExchangeModel = baseExchangeModel
            });

            // Attaches analytics to the current options object before the method returns.
            sdkOptions.AdpAnalytics = new InvAddIn.InventorConnectorAdp(InventorApp);
            return null;

        }
        /// <summary>
        /// SDK options shared between the builder methods and the UI; reassigned by
        /// ShowConnectorUI, GetIClient and the single-argument GetSDKOptions.
        /// </summary>
        private Autodesk.DataExchange.SDKOptions sdkOptions;
        /// <summary>
        /// Obtains the data exchange connector default settings and its injected dependencies.
        /// </summary>
        /// <param name="config"> Configuration object needed to set the host application version. </param>
        /// <param name="auth"> The authentication requirements by the connector </param>
        /// <returns> The configured connector default settings instance.</returns>
        private Autodesk.DataExchange.SDKOptions GetSdkOptionsConnectorDefaults(System.Configuration.Configuration config, Autodesk.DataExchange.Core.Interface.IAuth auth)
        {
            // Collects the host version, assembly version and root path, sets the API base URL as
            // a side effect, and returns connector defaults that carry the given auth provider.
            var connectorName = "Autodesk Data Exchange Connector for Inventor";
            //Using internal call to get InventorApplication Version not the one which is read from the ini file.
            var hostApplicationVersion = InventorApp.SoftwareVersion.DisplayVersion;
            var dllVersion = InvAddIn.Helper.Utilities.GetCurrentDllVersion3Part();
            var configFileSettings = config.AppSettings;
            // A missing ApplicationDataPath key throws here; an empty value falls back to the
            // roaming AppData folder.
            var roamingAppDataPath = configFileSettings.Settings["ApplicationDataPath"].Value;
            var ProductNameOrInventorVersion = "Autodesk Inventor Professional 2027";
            if (string.IsNullOrEmpty(roamingAppDataPath))
            {
                roamingAppDataPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
            }
            roamingAppDataPath = System.IO.Path.Combine(roamingAppDataPath, ProductNameOrInventorVersion + " - Connector");
            ApplicationBasePath = roamingAppDataPath;
            // Called for its side effect of setting the static FdxAPIBaseURL from the config.
            GetDataExchangeApiBaseUrl(config);

            var sdkOptions = new InvAddIn.ConnectorDefaults
            {
                ConnectorName = connectorName,
                ConnectorVersion = dllVersion,
                ConnectorRootPath = roamingAppDataPath,
                HostApplicationName = ProductNameOrInventorVersion,
                HostApplicationVersion = hostApplicationVersion,
                AuthProvider = auth,
                AdpAnalytics = new InvAddIn.InventorConnectorAdp(InventorApp),
                UpdateCheckFrequency = 150d,//minutes
            };
            return sdkOptions;
        }

        /// <summary>
        /// Chooses the base URL: when the DXSDKEnvironment variable is "stg" in any letter case the
        /// stg setting is used; any other value, or an unset variable, selects prod.
        /// </summary>
        private static void GetDataExchangeApiBaseUrl(System.Configuration.Configuration config)
        {
            var dxSDKEnvVariable = Environment.GetEnvironmentVariable("DXSDKEnvironment");
            if (dxSDKEnvVariable?.ToLower() == "stg")
            {
                StandardAddInServer.FdxAPIBaseURL = config.AppSettings.Settings["stg"].Value;
            }
            else
                StandardAddInServer.FdxAPIBaseURL = config.AppSettings.Settings["prod"].Value;
        }

        /// <summary>
        /// Opens the add-in's own config file, the assembly path with ".config" appended (for
        /// example "X.dll" becomes "X.dll.config"), rather than the host process's config.
        /// </summary>
        private static System.Configuration.Configuration GetAppConfiguration()
        {
            var configFilePath = Assembly.GetExecutingAssembly().Location + ".config";

            return System.Configuration.ConfigurationManager.OpenMappedExeConfiguration(new System.Configuration.ExeConfigurationFileMap { ExeConfigFilename = configFilePath }, System.Configuration.ConfigurationUserLevel.None);
        }

        /// <summary>
        /// Builds and returns a fresh client for the given application, replacing the user detail,
        /// options, client and logger, and turns on debug logging when either source asks for it.
        /// </summary>
        public Autodesk.DataExchange.Client GetIClient(Inventor.Application application)
        {
            Inventor._Document activeDocument = application.ActiveDocument;
            UserDataImplementation = new InventorConnector.InvUserDetail.InvUserDetails(new Autodesk.DataExchange.Authentication.AuthOptions());
            // Stores the display name without its extension, so "Gear.iam" becomes "Gear".
            CurrentFile = Path.GetFileNameWithoutExtension(((Inventor.Document)activeDocument).DisplayName);
            var behavior = new Microsoft.Xaml.Behaviors.DefaultTriggerAttribute(typeof(System.Windows.Trigger), typeof(Microsoft.Xaml.Behaviors.TriggerBase), null);
            var configuration = GetAppConfiguration();
            // The single-argument overload builds a file logger, file storage and hosting provider
            // and also assigns the sdkOptions field.
            sdkOptions = GetSDKOptions(configuration);
            var logLevelVal = configuration.AppSettings.Settings["LogLevel"].Value;
            ClientObj = new Autodesk.DataExchange.Client(sdkOptions);
            Logger = ClientObj.SDKOptions.Logger;
            (sdkOptions.AuthProvider as InventorConnector.InvUserDetail.InvUserDetails).logger = Logger;
            var uiconfiguration = new Autodesk.DataExchange.UI.Configuration();
            // Debug level is turned on when the UI configuration asks for DEBUG.
            if (uiconfiguration.LogLevel == Autodesk.DataExchange.Core.Enums.LogLevel.DEBUG)
            {
                SetDebugLogLevel(sdkOptions?.Logger);
            }
            Logger = ClientObj.SDKOptions.Logger;
            // A config LogLevel of "debug" in any case also raises the logger level and enables
            // HTTP debug logging on the client.
            if (string.Equals(logLevelVal, Autodesk.DataExchange.Core.Enums.LogLevel.DEBUG.ToString(), StringComparison.OrdinalIgnoreCase))
            {
                Logger?.SetDebugLogLevel();
                ClientObj.EnableHttpDebugLogging();
            }
            return ClientObj;
        }
        /// <summary>
        /// Null-tolerant wrapper, so a missing logger is skipped instead of throwing.
        /// </summary>
        private void SetDebugLogLevel(Autodesk.DataExchange.Core.Interface.ILogger logger)
        {
            if (logger != null)
            {
                logger.SetDebugLogLevel();
            }
        }

        /// <summary>
        /// Builds full SDK options with a file logger and file storage under the connector root, an
        /// ACC hosting provider and a fresh auth provider.
        /// </summary>
        private Autodesk.DataExchange.SDKOptions GetSDKOptions(System.Configuration.Configuration config)
        {
            string version = InventorApp.SoftwareVersion.DisplayVersion;
            var currentDllVersion = InvAddIn.Helper.Utilities.GetCurrentDllVersion3Part();
            var configFileSettings = config.AppSettings;
            var roamingAppDataPath = configFileSettings.Settings["ApplicationDataPath"].Value;
            var ProductNameOrInventorVersion = "Autodesk Inventor Professional 2027";
            if (string.IsNullOrEmpty(roamingAppDataPath))
            {
                roamingAppDataPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
            }
            roamingAppDataPath = System.IO.Path.Combine(roamingAppDataPath, ProductNameOrInventorVersion + " - Connector");
            ApplicationBasePath = roamingAppDataPath;

            Autodesk.DataExchange.Core.Interface.IAuth authentication = new InventorConnector.InvUserDetail.InvUserDetails(new Autodesk.DataExchange.Authentication.AuthOptions());
            // The static Logger is replaced before the hosting provider is created, because that
            // provider takes Logger at construction.
            StandardAddInServer.Logger = new Autodesk.DataExchange.Extensions.Logging.File.Log(System.IO.Path.Combine(ApplicationBasePath, "logs"));
            // The token lambda defers the call until the provider needs a token, passing false to
            // GetAuthToken on each call.
            Autodesk.DataExchange.Core.Interface.IHostingProvider hosting = new Autodesk.DataExchange.Extensions.HostingProvider.ACC(Logger, () => authentication.GetAuthToken(false));
            sdkOptions = new Autodesk.DataExchange.SDKOptions()
            {
                ConnectorName = ProductNameOrInventorVersion,
                ConnectorRootPath = ApplicationBasePath,
                ConnectorVersion = currentDllVersion,
                HostApplicationVersion = version,
                HostApplicationName = ProductNameOrInventorVersion,
                AuthProvider = authentication,
                Storage = new Autodesk.DataExchange.Extensions.Storage.File.Storage(ApplicationBasePath),
                HostingProvider = hosting,
                Logger = StandardAddInServer.Logger,
                AdpAnalytics = new InvAddIn.InventorConnectorAdp(InventorApp)
            };
            return sdkOptions;
        }

        /// <summary>
        /// Shows the import controls hidden during activation again, destroys the UI, drops the
        /// application references and forces a collection.
        /// </summary>
        public void Deactivate()
        {
            try
            {
                Inventor.ControlDefinition controlDef = InventorApp.CommandManager.ControlDefinitions["Autodesk:MFGInterop:FdxImportCmd"];
                object[] allReferencedControls = InventorApp.UserInterfaceManager.AllReferencedControls(controlDef);
                foreach (Inventor.CommandControl ctrl in allReferencedControls)
                {
                    ctrl.Visible = true;
                }
            }
            catch (Exception ex)
            {
                // Assumes Logger was set; the UI is still destroyed afterwards because this catch
                // does not rethrow.
                Logger.Error(ex);
            }
            if (uiManager != null)
                uiManager.Destroy();
            InventorApp = null;
            m_inventorApplication = null;

            // Collects and then waits for finalizers, so objects dropped above are finalized
            // before the add-in is unloaded.
            System.GC.Collect();
            System.GC.WaitForPendingFinalizers();

        }

        /// <summary>
        /// No command IDs are handled; the method does nothing.
        /// </summary>
        public void ExecuteCommand(int commandID)
        {
        }

        public object Automation
        {
            // This property is provided to allow the AddIn to expose an API 
            // of its own to other programs. Typically, this  would be done by
            // implementing the AddIn's API interface in a class and returning 
            // that class object through this property.

            get
            {
                // Null means the add-in exposes no automation API.
                return null;
            }
        }

        #region DATA EXCHANGE SDK methods
        #region HideUI
        /// <summary>
        /// Minimizes the connector window; UiManagerNew must already be set by ShowConnectorUI.
        /// </summary>
        public static void HideUI()
        {
            UiManagerNew.InteropBridge.SetWindowState(Autodesk.DataExchange.UI.Core.Enums.WindowState.Minimised);
        }
        #endregion HideUI
        #region ShowUI

        /// <summary>
        /// Restores the connector window to its normal state, with the same UiManagerNew
        /// precondition as HideUI.
        /// </summary>
        public static void ShowUI()
        {
            UiManagerNew.InteropBridge.SetWindowState(Autodesk.DataExchange.UI.Core.Enums.WindowState.Normal);
        }
        #endregion ShowUI
        #endregion
    }
}
