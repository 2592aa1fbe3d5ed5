// Stands in for Autodesk Inventor's COM API (namespace Inventor): transient geometry (matrices, points,
// vectors) and the 3D curves of sketch entities. Only the members the Inventor add-in calls.
namespace Inventor
{
    public interface TransientGeometry
    {
        Matrix CreateMatrix();
        Point CreatePoint(double XCoord = 0, double YCoord = 0, double ZCoord = 0);
        Point2d CreatePoint2d(double XCoord = 0, double YCoord = 0);
        UnitVector2d CreateUnitVector2d(double XCoord = 1, double YCoord = 0);
        Vector CreateVector(double XCoord = 0, double YCoord = 0, double ZCoord = 0);
    }

    /// <summary>A 4x4 transformation; cells are 1-based (row, column), translation in column 4.</summary>
    public interface Matrix
    {
        void GetMatrixData(ref double[] MatrixData);
        void PutMatrixData(ref double[] MatrixData);
        void PostMultiplyBy(Matrix Matrix);
        void set_Cell(int Row, int Column, double Value);
        void SetToRotation(double Angle, Vector Axis, Point Center);
        void SetTranslation(Vector Translation, bool ResetRotation = false);
    }

    public partial interface Point
    {
        double X { get; }
        double Y { get; }
        double Z { get; }
    }

    public interface Vector
    {
        double X { get; }
        double Y { get; }
        double Z { get; }
    }

    public interface UnitVector
    {
        double X { get; }
        double Y { get; }
        double Z { get; }
        UnitVector CrossProduct(UnitVector Vector);
    }

    public interface UnitVector2d
    {
    }

    public interface LineSegment
    {
        UnitVector Direction { get; }
        Point EndPoint { get; }
        Point StartPoint { get; }
    }

    public interface Circle
    {
        Point Center { get; }
        UnitVector Normal { get; }
        double Radius { get; }
    }

    public interface Arc3d
    {
        Point Center { get; }
        UnitVector Normal { get; }
        Point StartPoint { get; }
        double SweepAngle { get; }
    }

    public interface EllipseFull
    {
        Point Center { get; }
        Vector MajorAxisVector { get; }
        double MinorMajorRatio { get; }
        UnitVector Normal { get; }
    }

    public interface Vertex
    {
        void GetPoint(ref double[] Point);
    }
}
