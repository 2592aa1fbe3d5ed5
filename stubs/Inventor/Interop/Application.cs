// Stands in for Autodesk Inventor's COM API (interop assembly Autodesk.Inventor.Interop, namespace Inventor):
// the application, its add-in interfaces, documents collection, transactions, transient objects and
// translator add-ins. Only the members the Inventor add-in calls; Inventor.StandIn implements them.
using System.Collections;

namespace Inventor
{
    public interface Application
    {
        _Document ActiveDocument { get; }
        object ActiveEditObject { get; }
        View ActiveView { get; }
        ApplicationAddIns ApplicationAddIns { get; }
        ApplicationEvents ApplicationEvents { get; }
        CommandManager CommandManager { get; }
        DisplayOptions DisplayOptions { get; }
        Documents Documents { get; }
        bool IsCIPEnabled { get; }
        PartOptions PartOptions { get; }
        bool ScreenUpdating { get; set; }
        SoftwareVersion SoftwareVersion { get; }
        TransactionManager TransactionManager { get; }
        TransientGeometry TransientGeometry { get; }
        TransientObjects TransientObjects { get; }
        UserInterfaceManager UserInterfaceManager { get; }
    }

    /// <summary>What Inventor calls on an add-in it loads.</summary>
    public interface ApplicationAddInServer
    {
        void Activate(ApplicationAddInSite AddInSiteObject, bool FirstTime);
        void Deactivate();
        void ExecuteCommand(int CommandID);
        object Automation { get; }
    }

    public interface ApplicationAddInSite
    {
        Application Application { get; }
    }

    public interface ApplicationAddIn
    {
    }

    public interface ApplicationAddIns : IEnumerable
    {
        ApplicationAddIn this[object Index] { get; }
        ApplicationAddIn get_ItemById(string ClientId);
    }

    public interface TranslatorAddIn : ApplicationAddIn
    {
        void SaveCopyAs(object SourceObject, TranslationContext Context, NameValueMap Options, DataMedium TargetData);
    }

    public interface TranslationContext
    {
        IOMechanismEnum Type { get; set; }
    }

    public interface DataMedium
    {
        string FileName { get; set; }
    }

    public interface Documents
    {
        Document Add(DocumentTypeEnum DocumentType, string TemplateFileName = "", bool fVisible = true);
    }

    public interface TransactionManager
    {
        Transaction StartTransaction(_Document Document, string DisplayName);
    }

    public interface Transaction
    {
        void End();
        void Abort();
    }

    public interface DisplayOptions
    {
        bool Show3DIndicator { get; set; }
    }

    public interface PartOptions
    {
        bool EnableConstructionEnvironment { get; set; }
    }

    public interface SoftwareVersion
    {
        string DisplayVersion { get; }
    }

    public interface TransientObjects
    {
        Camera CreateCamera();
        Color CreateColor(byte Red, byte Green, byte Blue, float Opacity = 1);
        DataMedium CreateDataMedium();
        NameValueMap CreateNameValueMap();
        ObjectCollection CreateObjectCollection(object Collection = null);
        TranslationContext CreateTranslationContext();
    }

    public interface NameValueMap
    {
        void Add(string Name, object Value);
    }

    public interface ObjectCollection : IEnumerable
    {
        void Add(object Object);
    }

    public interface ObjectsEnumerator : IEnumerable
    {
    }

    public interface Color
    {
    }

    /// <summary>An OLE picture (an icon or a thumbnail).</summary>
    public interface IPictureDisp
    {
        int Handle { get; }
    }
}
