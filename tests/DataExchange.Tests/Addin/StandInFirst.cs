using System.Runtime.CompilerServices;
using Xunit.Abstractions;
using Xunit.Sdk;

[assembly: Xunit.TestFramework("DataExchange.Tests.Addin.StandInFirst", "DataExchange.Tests")]

namespace DataExchange.Tests.Addin
{
    /// <summary>
    /// xunit's own framework, made to run this assembly's module initializer (which starts the cloud stand-in and sets
    /// DXSDKAPIBaseURL, SdkJobs/StandIn.cs) before any test: Mono runs it lazily, and the SDK reads the URL once.
    /// </summary>
    public class StandInFirst : XunitTestFramework
    {
        public StandInFirst(IMessageSink messageSink) : base(messageSink)
        {
            RuntimeHelpers.RunModuleConstructor(typeof(StandInFirst).Module.ModuleHandle);
        }
    }
}
