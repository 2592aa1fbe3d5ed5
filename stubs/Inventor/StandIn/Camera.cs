// Stands in for Autodesk Inventor's view and camera (part of the Inventor stand-in): a camera fits itself to
// the scene's sketch geometry (through every visible occurrence) and SaveAsBitmap draws that geometry, seen
// from the camera, as lines on the background colour into a PNG file written with no imaging library.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace Inventor.StandIn
{
    public class ViewObject : View
    {
        private readonly InventorApplication app;
        internal PointObject Eye = new PointObject(0, 0, 100), Target = new PointObject(0, 0, 0);
        internal VectorObject Up = new VectorObject(0, 1, 0);
        internal bool Perspective;
        internal double PerspectiveAngle = 0.5;

        internal ViewObject(InventorApplication app)
        {
            this.app = app;
        }

        /// <summary>A copy of the view's camera; ApplyWithoutTransition on it moves the view.</summary>
        public Camera Camera => new CameraObject(app, this);

        public DisplayModeEnum DisplayMode { get; set; } = DisplayModeEnum.kConstantShading;

        public void Fit(bool Transition = true)
        {
            Camera camera = Camera;
            camera.Fit();
            camera.ApplyWithoutTransition();
        }
    }

    public class CameraObject : Camera
    {
        private readonly InventorApplication app;
        private readonly ViewObject view;

        internal CameraObject(InventorApplication app, ViewObject view)
        {
            this.app = app;
            this.view = view;
            if (view != null)
            {
                Eye = view.Eye;
                Target = view.Target;
                UpVector = view.Up;
                Perspective = view.Perspective;
                PerspectiveAngle = view.PerspectiveAngle;
            }
            else
            {
                Eye = new PointObject(0, 0, 100);
                Target = new PointObject(0, 0, 0);
                UpVector = new VectorObject(0, 1, 0);
                PerspectiveAngle = 0.5;
            }
        }

        public Point Eye { get; set; }
        public Point Target { get; set; }
        public UnitVector UpVector { get; set; }
        public bool Perspective { get; set; }
        public double PerspectiveAngle { get; set; }

        /// <summary>The component definition shown; a view camera shows the active document.</summary>
        public object SceneObject { get; set; }

        public void ApplyWithoutTransition()
        {
            if (view != null)
            {
                view.Eye = Point(Eye);
                view.Target = Point(Target);
                view.Up = new VectorObject(UpVector.X, UpVector.Y, UpVector.Z);
                view.Perspective = Perspective;
                view.PerspectiveAngle = PerspectiveAngle;
            }
        }

        /// <summary>Aims at the centre of the scene from the current direction, far enough to see all of it.</summary>
        public void Fit()
        {
            List<PointObject[]> scene = Scene();
            PointObject[] points = scene.SelectMany(line => line).ToArray();
            if (points.Length == 0)
            {
                return;
            }
            var center = new PointObject(points.Average(p => p.X), points.Average(p => p.Y), points.Average(p => p.Z));
            double radius = Math.Max(points.Max(p => p.Minus(center).Length), 1);
            VectorObject direction = Point(Eye).Minus(Target).Unit();
            if (direction.Length == 0)
            {
                direction = new VectorObject(0, 0, 1);
            }
            Target = center;
            Eye = center + direction * (radius * 3);
        }

        public void SaveAsBitmap(string FullFileName, int Width = 0, int Height = 0, object TopColor = null, object BottomColor = null)
        {
            int width = Width > 0 ? Width : 512, height = Height > 0 ? Height : 512;
            var background = TopColor as ColorObject ?? new ColorObject(255, 255, 255);
            var pixels = new byte[width * height * 3];
            for (int i = 0; i < pixels.Length; i += 3)
            {
                pixels[i] = background.Red;
                pixels[i + 1] = background.Green;
                pixels[i + 2] = background.Blue;
            }

            VectorObject forward = Point(Target).Minus(Eye).Unit();
            VectorObject right = forward.Cross(new VectorObject(UpVector.X, UpVector.Y, UpVector.Z)).Unit();
            VectorObject up = right.Cross(forward);
            List<(double X, double Y)[]> lines = Scene().Select(line => line.Select(p => (p.Minus(Target).Dot(right), p.Minus(Target).Dot(up))).ToArray()).ToList();
            var all = lines.SelectMany(line => line).ToArray();
            if (all.Length > 0)
            {
                double minX = all.Min(p => p.X), maxX = all.Max(p => p.X), minY = all.Min(p => p.Y), maxY = all.Max(p => p.Y);
                double scale = 0.9 * Math.Min(width / Math.Max(maxX - minX, 1e-9), height / Math.Max(maxY - minY, 1e-9));
                double offsetX = (width - scale * (maxX - minX)) / 2, offsetY = (height - scale * (maxY - minY)) / 2;
                foreach (var line in lines)
                {
                    for (int i = 1; i < line.Length; i++)
                    {
                        DrawLine(pixels, width, height,
                            offsetX + (line[i - 1].X - minX) * scale, height - (offsetY + (line[i - 1].Y - minY) * scale),
                            offsetX + (line[i].X - minX) * scale, height - (offsetY + (line[i].Y - minY) * scale));
                    }
                }
            }
            WritePng(FullFileName, width, height, pixels);
        }

        /// <summary>The scene as 3D polylines: the sketches of the scene and of its visible occurrences.</summary>
        private List<PointObject[]> Scene()
        {
            var definition = SceneObject as ComponentDefinitionObject ?? (app.ActiveDocument as InventorDocument)?.Definition;
            var lines = new List<PointObject[]>();
            if (definition != null)
            {
                Collect(definition, new MatrixObject(), lines, 0);
            }
            return lines;
        }

        private static void Collect(ComponentDefinitionObject definition, MatrixObject placement, List<PointObject[]> lines, int depth)
        {
            int before = lines.Count;
            foreach (PlanarSketchObject sketch in definition.SketchList.Items.Where(s => s.Visible))
            {
                foreach (var l in sketch.Lines.Items)
                {
                    lines.Add(new[] { sketch.To3d(l.Start), sketch.To3d(l.End) });
                }
                foreach (var c in sketch.Circles.Items)
                {
                    lines.Add(Curve(sketch, c.Center, 1, 0, c.Radius, c.Radius, 0, 2 * Math.PI));
                }
                foreach (var a in sketch.Arcs.Items)
                {
                    double radius = Math.Sqrt(Math.Pow(a.Start.X - a.Center.X, 2) + Math.Pow(a.Start.Y - a.Center.Y, 2));
                    double from = Math.Atan2(a.Start.Y - a.Center.Y, a.Start.X - a.Center.X);
                    lines.Add(Curve(sketch, a.Center, 1, 0, radius, radius, from, from + ((Arc3d)a.Geometry3d).SweepAngle));
                }
                foreach (var e in sketch.Ellipses.Items)
                {
                    lines.Add(Curve(sketch, e.Center, e.Axis.X, e.Axis.Y, e.MajorRadius, e.MinorRadius, 0, 2 * Math.PI));
                }
                foreach (var p in sketch.Points.Items.Where(p => p.OwnedBy.Count == 0))
                {
                    lines.Add(new[] { sketch.To3d(p.Position), sketch.To3d(p.Position) });
                }
            }
            if (depth < 32)
            {
                foreach (ComponentOccurrenceObject occurrence in definition.OccurrenceList.Items.Where(o => o.Visible && !o.Suppressed && o.Referenced != null))
                {
                    Collect(occurrence.Referenced.Definition, occurrence.Matrix, lines, depth + 1);
                }
            }
            if (lines.Count == before && definition is PartComponentDefinitionObject part && part.BodyList.Count > 0)
            {
                // A solid part without sketches shows as a small cross at its origin.
                lines.Add(new[] { new PointObject(-0.5, 0, 0), new PointObject(0.5, 0, 0) });
                lines.Add(new[] { new PointObject(0, -0.5, 0), new PointObject(0, 0.5, 0) });
                lines.Add(new[] { new PointObject(0, 0, -0.5), new PointObject(0, 0, 0.5) });
            }
            for (int i = before; i < lines.Count; i++)
            {
                lines[i] = lines[i].Select(placement.Transform).ToArray();
            }
        }

        private static PointObject[] Curve(PlanarSketchObject sketch, Point2dObject center, double axisX, double axisY, double major, double minor, double from, double to)
        {
            const int segments = 48;
            var points = new PointObject[segments + 1];
            for (int i = 0; i <= segments; i++)
            {
                double angle = from + (to - from) * i / segments;
                double u = major * Math.Cos(angle), v = minor * Math.Sin(angle);
                points[i] = sketch.Plane.To3d(center.X + u * axisX - v * axisY, center.Y + u * axisY + v * axisX);
            }
            return points;
        }

        private static PointObject Point(Point p) => new PointObject(p.X, p.Y, p.Z);

        private static void DrawLine(byte[] pixels, int width, int height, double x0, double y0, double x1, double y1)
        {
            int steps = (int)Math.Max(Math.Max(Math.Abs(x1 - x0), Math.Abs(y1 - y0)), 1);
            for (int i = 0; i <= steps; i++)
            {
                int x = (int)Math.Round(x0 + (x1 - x0) * i / steps), y = (int)Math.Round(y0 + (y1 - y0) * i / steps);
                if (x >= 0 && x < width && y >= 0 && y < height)
                {
                    int index = (y * width + x) * 3;
                    pixels[index] = 40;
                    pixels[index + 1] = 60;
                    pixels[index + 2] = 90;
                }
            }
        }

        /// <summary>Writes 8-bit RGB pixels as a PNG file (one IDAT chunk, no filtering).</summary>
        private static void WritePng(string path, int width, int height, byte[] pixels)
        {
            byte[] compressed;
            using (var buffer = new MemoryStream())
            {
                buffer.WriteByte(0x78);
                buffer.WriteByte(0x01);
                uint a = 1, b = 0;
                using (var deflate = new DeflateStream(buffer, CompressionMode.Compress, true))
                {
                    for (int row = 0; row < height; row++)
                    {
                        deflate.WriteByte(0);
                        b = (b + a) % 65521;
                        deflate.Write(pixels, row * width * 3, width * 3);
                        for (int i = row * width * 3; i < (row + 1) * width * 3; i++)
                        {
                            a = (a + pixels[i]) % 65521;
                            b = (b + a) % 65521;
                        }
                    }
                }
                WriteBigEndian(buffer, (b << 16) | a);
                compressed = buffer.ToArray();
            }
            using (var file = File.Create(path))
            {
                file.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
                var header = new MemoryStream();
                WriteBigEndian(header, (uint)width);
                WriteBigEndian(header, (uint)height);
                header.Write(new byte[] { 8, 2, 0, 0, 0 }, 0, 5);
                WriteChunk(file, "IHDR", header.ToArray());
                WriteChunk(file, "IDAT", compressed);
                WriteChunk(file, "IEND", new byte[0]);
            }
        }

        private static void WriteChunk(Stream stream, string type, byte[] data)
        {
            WriteBigEndian(stream, (uint)data.Length);
            byte[] typeAndData = System.Text.Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            stream.Write(typeAndData, 0, typeAndData.Length);
            uint crc = 0xFFFFFFFF;
            foreach (byte value in typeAndData)
            {
                crc ^= value;
                for (int bit = 0; bit < 8; bit++)
                {
                    crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
                }
            }
            WriteBigEndian(stream, crc ^ 0xFFFFFFFF);
        }

        private static void WriteBigEndian(Stream stream, uint value)
        {
            stream.Write(new[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value }, 0, 4);
        }
    }
}
