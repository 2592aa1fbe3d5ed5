// Stand-in for CefSharp's JavaScript binding types: IJavascriptCallback, IJavascriptObjectRepository with its
// JavascriptObjectRepository, JavascriptBindingSettings, BindingOptions and JavascriptBindingEventArgs (CefSharp).
// The repository keeps the .NET objects registered under their script names.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CefSharp
{
    public interface IJavascriptCallback : IDisposable
    {
        Task ExecuteAsync(params object[] parms);
    }

    public interface IJavascriptObjectRepository
    {
        JavascriptBindingSettings Settings { get; }
        event EventHandler<JavascriptBindingEventArgs> ResolveObject;
        void Register(string name, object objectToBind, bool isAsync = false, BindingOptions options = null);
        bool UnRegister(string name);
    }

    public class JavascriptObjectRepository : IJavascriptObjectRepository
    {
        private readonly Dictionary<string, object> objects = new Dictionary<string, object>();

        public JavascriptBindingSettings Settings { get; } = new JavascriptBindingSettings();

        /// <summary>
        /// Never raised in this stub; CefSharp raises it when script asks for an object not yet
        /// registered, so a handler can bind it then.
        /// </summary>
        public event EventHandler<JavascriptBindingEventArgs> ResolveObject;

        public void Register(string name, object objectToBind, bool isAsync = false, BindingOptions options = null)
        {
            if (objects.ContainsKey(name))
                throw new ArgumentException("Object already bound with name: " + name, nameof(name));
            objects.Add(name, objectToBind);
        }

        public bool UnRegister(string name)
        {
            return objects.Remove(name);
        }
    }

    public class JavascriptBindingSettings
    {
        public bool LegacyBindingEnabled { get; set; }
    }

    public class BindingOptions
    {
    }

    public class JavascriptBindingEventArgs : EventArgs
    {
        public IJavascriptObjectRepository ObjectRepository { get; }
        public string ObjectName { get; }
    }
}
