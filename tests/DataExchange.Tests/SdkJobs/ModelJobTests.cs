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
            string path = Path.Combine(Path.GetTempPath(), name + "-" + Guid.NewGuid().ToString("N") + ".stp");
            File.WriteAllText(path, "ISO-10303-21;\nHEADER;\nFILE_NAME('" + name + "');\nENDSEC;\nDATA;\n#1=CARTESIAN_POINT('',(0.,0.,0.));\nENDSEC;\nEND-ISO-10303-21;\n");
            return path;
        }

        /// <summary>A wall with a custom parameter, a STEP file and a primitive geometry; a door inside it.</summary>
        internal static ElementDataModel BuildModel(Client client)
        {
            var model = ElementDataModel.Create(client);
            var wall = model.AddElement(new ElementProperties("wall-1", "Wall 1", "Walls", "Basic Wall", "Generic 200"));
            wall.CreateInstanceParameterAsync(new Parameter("Fire Rating", "EI 60")).GetAwaiter().GetResult();
            var style = new RenderStyle("Concrete", new RGBA(128, 128, 128, 255), 0);
            model.SetElementGeometry(wall, new List<ElementGeometry>
            {
                ElementDataModel.CreateFileGeometry(new GeometryProperties(WriteStep("wall"), style)),
                ElementDataModel.CreatePrimitiveGeometry(new GeometryProperties(new GeometryContainer
                {
                    Curves = { new Line { Position = new Point3d(0, 0, 0), Direction = new Vector3d(1, 0, 0), Range = new ParamRange { Low = 0, High = 4 } } },
                }, style)),
            });
            model.AddElement(new ElementProperties("door-1", "Door 1", "Doors", "Single", "900x2100"), wall);
            return model;
        }

        [Fact]
        public async Task ModelIsSyncedWithItsBinaries()
        {
            var client = StandIn.NewClient();
            var id = await ExchangeJobTests.NewExchange(client, "Synced");
            var model = BuildModel(client);

            Assert.True((await client.SyncExchangeDataAsync(id, model)).Value);
        }
    }
}
