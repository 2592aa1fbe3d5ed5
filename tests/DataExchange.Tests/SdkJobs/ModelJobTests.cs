using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Autodesk.DataExchange;
using Autodesk.DataExchange.Core.Models;
using Autodesk.DataExchange.DataModels;
using Autodesk.GeometryPrimitives.Data;
using Autodesk.GeometryPrimitives.Data.DX;
using Xunit;

namespace DataExchange.Tests.SdkJobs
{
    public class ModelJobTests
    {
        internal static string WriteStep(string name)
        {
            // The GUID in "N" format adds 32 hex digits without hyphens, so repeated calls with
            // one name never overwrite each other's file.
            string path = Path.Combine(StandIn.WorkFolder, name + "-" + Guid.NewGuid().ToString("N") + ".stp");
            // A minimal STEP text whose FILE_NAME carries the given name; the read-back test finds
            // the file again by searching for FILE_NAME('wall').
            File.WriteAllText(path, "ISO-10303-21;\nHEADER;\nFILE_NAME('" + name + "');\nENDSEC;\nDATA;\n#1=CARTESIAN_POINT('',(0.,0.,0.));\nENDSEC;\nEND-ISO-10303-21;\n");
            return path;
        }

        /// <summary>A wall with a custom parameter, a STEP file and a primitive geometry; a door inside it.</summary>
        internal static ElementDataModel BuildModel(Client client)
        {
            var model = ElementDataModel.Create(client);
            var wall = model.AddElement(new ElementProperties("wall-1", "Wall 1", "Walls", "Basic Wall", "Generic 200"));
            // Blocks on the async call because this helper is synchronous.
            wall.CreateInstanceParameterAsync(new Parameter("Fire Rating", "EI 60")).GetAwaiter().GetResult();
            var style = new RenderStyle("Concrete", new RGBA(128, 128, 128, 255), 0);
            model.SetElementGeometry(wall, new List<ElementGeometry>
            {
                ElementDataModel.CreateFileGeometry(new GeometryProperties(WriteStep("wall"), style)),
                ElementDataModel.CreatePrimitiveGeometry(new GeometryProperties(new GeometryContainer
                {
                    Curves = { new Line(new Point3d(0, 0, 0), new Vector3d(1, 0, 0)) { Range = new ParamRange { Low = 0, High = 4 } } },
                }, style)),
            });
            // Passing the wall as the last argument makes the door its child, which the read-back
            // test checks with GetChildElements.
            model.AddElement(new ElementProperties("door-1", "Door 1", "Doors", "Single", "900x2100"), wall);
            return model;
        }

        [Fact]
        public async Task AnUnsyncedFileGeometryIsReturnedBesideAnotherElementsMesh()
        {
            // The door gets a mesh while the wall's file geometry has never been synced; the wall
            // must still return exactly one file geometry.
            var model = BuildModel(StandIn.NewClient());
            var door = model.Elements.Single(e => e.Name == "Door 1");
            model.SetElementGeometry(door, new List<ElementGeometry> { ElementDataModel.CreateMeshGeometry(new GeometryProperties(new Autodesk.GeometryUtilities.MeshAPI.Mesh(), "Door leaf")) });

            var wall = model.Elements.Single(e => e.Name == "Wall 1");
            var geometries = (await model.GetElementGeometriesAsync(new[] { wall })).Single().Value;
            Assert.Single(geometries.OfType<FileGeometry>());
        }

        [Fact]
        public void TypesOfOneNameInTwoFamiliesAreKeptApartInTheTypeParameters()
        {
            var model = BuildModel(StandIn.NewClient());
            model.AddElement(new ElementProperties("window-1", "Window 1", "Windows", "Casement", "900x2100"));

            // Keys join family and type with an underscore, so the door and the window, which
            // share the type "900x2100", give two keys.
            var keys = model.GetTypeParameters().Keys;
            // Ordinal sorting makes the expected order independent of culture.
            Assert.Equal(new[] { "Basic Wall_Generic 200", "Casement_900x2100", "Single_900x2100" }, keys.OrderBy(k => k, StringComparer.Ordinal));
        }

        [Fact]
        public async Task ModelIsSyncedWithItsBinaries()
        {
            var client = StandIn.NewClient();
            var id = await ExchangeJobTests.NewExchange(client, "Synced");
            var model = BuildModel(client);

            Assert.True((await client.SyncExchangeDataAsync(id, model)).Value);
            // Takes the last path segment of each POST; segments other than fulfillments and
            // binaries keep only the part from the colon on, so a value such as "abc:sync" becomes
            // ":sync".
            var steps = StandIn.RequestsOf(id.ExchangeId).Where(r => r.StartsWith("POST")).Select(r => r.Split(' ')[1].Split('/').Last())
                .Select(step => step.StartsWith("fulfillments") || step.StartsWith("binaries") ? step : step.Substring(step.IndexOf(':')));
            // Distinct keeps the first occurrence of each step, so this checks the order in which
            // each endpoint is first called.
            Assert.Equal(new[] { "fulfillments:start", "binaries:upload", "binaries:finish", ":sync", ":finish" }, steps.Distinct());
        }

        [Fact]
        public async Task ModelIsReadBackWithItsGeometryAndASecondSyncSendsOnlyTheChange()
        {
            var writer = StandIn.NewClient();
            var id = await ExchangeJobTests.NewExchange(writer, "Read back");
            var written = BuildModel(writer);
            await writer.SyncExchangeDataAsync(id, written);

            // A second client reads the exchange, so values must come from the service and not
            // from the writer's objects.
            var reader = StandIn.NewClient("SdkJobTests.Reader");
            var model = (await reader.GetElementDataModelAsync(id)).Value;
            var wall = model.Elements.Single(e => e.Name == "Wall 1");
            Assert.Equal("Walls", wall.Category);
            Assert.Equal("EI 60", wall.FindInstanceParameter("Fire Rating").Value);
            Assert.Equal("Door 1", wall.GetChildElements().Single().Name);

            var geometries = (await model.GetElementGeometriesAsync(new[] { wall })).Single().Value.ToList();
            Assert.Contains("FILE_NAME('wall')", File.ReadAllText(geometries.OfType<FileGeometry>().Single().FilePath));
            var line = (Line)((GeometryContainer)geometries.OfType<PrimitiveGeometry>().Single().Geometry).Curves.Single();
            Assert.Equal(4, line.Range.High);
            // Counts downloads so far; fetching the geometry a second time must add none.
            int downloads = StandIn.RequestsOf(id.ExchangeId).Count(r => r.Contains("binaries:download"));
            await model.GetElementGeometriesAsync(new[] { wall });
            Assert.Equal(downloads, StandIn.RequestsOf(id.ExchangeId).Count(r => r.Contains("binaries:download")));

            // Requests logged from here on belong only to the second sync.
            int before = StandIn.RequestsOf(id.ExchangeId).Count;
            var writtenWall = written.Elements.Single(e => e.Name == "Wall 1");
            // Only a parameter changes, so the second sync must upload no binaries.
            writtenWall.UpdateInstanceParameter(writtenWall.FindInstanceParameter("Fire Rating").SchemaId, "EI 90");
            Assert.True((await writer.SyncExchangeDataAsync(id, written)).Value);
            Assert.DoesNotContain(StandIn.RequestsOf(id.ExchangeId).Skip(before), r => r.Contains("binaries:upload"));

            // The returned string names the latest revision, which the change queries below filter
            // on.
            string latest = (await reader.RetrieveLatestExchangeDataAsync(model)).Value;
            Assert.Equal("Wall 1", model.GetModifiedElements(new[] { latest }).Single().Name);
            // The second sync changed an existing element, so no element counts as created in that
            // revision.
            Assert.Empty(model.GetCreatedElements(new[] { latest }));
            Assert.Equal("EI 90", model.Elements.Single(e => e.Name == "Wall 1").FindInstanceParameter("Fire Rating").Value);
        }
    }
}
