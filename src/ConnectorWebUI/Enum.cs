/*
 * Callback delegate types: parameterless ones returning int, string, bool or a string list, plus
 * one taking a string.
 */
using System.Collections.Generic;

namespace Autodesk.DataExchange.UI.WebUI
{
    public delegate int IntHandler();

    public delegate string StringHandler();

    public delegate void StringInputHandler(string projectId);

    public delegate bool BoolHandler();
    
    public delegate List<string> StringListHandler();    
}
