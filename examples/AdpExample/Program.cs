using Autodesk.CalvoRia;
using Autodesk.CalvoRia.Facets;

// Initializes a product session, tracks one event, reads the opt-in preferences and uninitializes,
// with the native libraries found in the folder given as argument (default: AdpNative beside this program).
CalvoRiaAPI.SetLibraryPath(args.Length > 0 ? Path.GetFullPath(args[0]) : "AdpNative");

var product = new Product { ProductLineName = "AdpExample", ProductReleaseId = "2027", ProductMasterId = "1.0", ProductBuildId = "1.0.0.1" };
int rc = CalvoRiaAPI.Initialize(product, out string sessionId);
Console.WriteLine($"Initialize: {rc}, session {sessionId}");

var evt = new Core { Type = Core.TypeEnum.CLICK, Scope = Core.ScopeEnum.CLICK_OPERATION, Status = "success" };
evt.Facet<Operation>().OperationType = "export";
Console.WriteLine($"TrackEvent: {CalvoRiaAPI.TrackEvent(sessionId, evt)}");

JsonValue preferences = new JsonValue();
Console.WriteLine($"IsOptedIn: {CalvoRiaAPI.IsOptedIn(ref preferences)}, preferences {preferences}");

Console.WriteLine($"UnInitialize: {CalvoRiaAPI.UnInitialize(sessionId)}");
CalvoRiaAPI.OnShutdown();
