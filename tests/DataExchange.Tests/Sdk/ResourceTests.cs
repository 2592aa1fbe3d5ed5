/*
 * Checks string lookup from the embedded resources, both through the generated Resources class and
 * through ConnectorResHelper: by key with replacement, with an unknown key, and under the af-ZA
 * culture.
 */
using System.Globalization;
using Autodesk.DataExchange.Resources;
using Xunit;
using Strings = Autodesk.DataExchange.Resources.Properties.Resources;

namespace DataExchange.Tests.Sdk
{
    public class ResourceTests
    {
        [Fact]
        public void StronglyTypedStringsComeFromTheEmbeddedResource()
        {
            Assert.Equal("View logs", Strings.CheckLogs);
            Assert.Equal("Are you sure that you want to delete the following exchange [s]:\n{0}", Strings.DeleteExchangesMessage);
        }

        [Fact]
        public void TextIsLookedUpByKeyWithReplacement()
        {
            // Arguments are key, placeholder and replacement, so each "{0}" in the text becomes
            // "Pump".
            var text = new ConnectorResHelper().GetResText(nameof(Strings.CreatedNamedExchange), "{0}", "Pump");

            Assert.Equal("Created exchange 'Pump' successfully.", text);
        }

        [Fact]
        public void UnknownKeyShowsTheKey()
        {
            // An unknown key comes back as the key itself, not as null or an error.
            Assert.Equal("NoSuchText", new ConnectorResHelper().GetResText("NoSuchText"));
        }

        [Fact]
        public void CultureAfZaShowsKeysInsteadOfText()
        {
            try
            {
                // CultureString is static, so it is reset in finally to keep other tests on the
                // default culture.
                ConnectorResHelper.CultureString = "af-ZA";
                // Under af-ZA the lambda overload returns the name of the property in the
                // expression in place of its text.
                Assert.Equal("CheckLogs", new ConnectorResHelper().GetResText(() => Strings.CheckLogs));
            }
            finally
            {
                ConnectorResHelper.CultureString = null;
            }
        }

        [Fact]
        public void SchemaResourcesCanBeEnumerated()
        {
            // Asks for the Schemas set for the current culture, creating it if needed and falling
            // back to parent cultures.
            var resourceSet = ConnectorResHelper.GetReSourceManager("Schemas").GetResourceSet(CultureInfo.CurrentCulture, true, true);

            Assert.NotNull(resourceSet);
        }
    }
}
