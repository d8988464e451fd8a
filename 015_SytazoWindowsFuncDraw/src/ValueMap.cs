/*
 * Converts between graph coordinates and board pixels, with the origin at the board's centre and
 * pixel Y growing downward; GetPixValue supplies the coordinate units per pixel and is read afresh
 * on each call. With a 400 by 300 board and 0.01 per pixel, coordinate (1, 1) becomes pixel (300,
 * 50), and PixelToCoordinateConverter maps (300, 50) back to (1, 1).
 */
using System.Windows;

namespace Sytazo.Windows.FuncDraw;

/// <summary>
/// 坐标系转屏幕坐标系映射器
/// </summary>
public static class CoordinateToPixelConverter
{
    public static double ConvertX(double coordinateValueX, FuncMesh mesh)
    {
        var pixValue = FuncHelper.GetPixValue(mesh); //像素比例
        return coordinateValueX / pixValue + mesh.BoardSize.Width / 2;
    }

    public static double ConvertY(double coordinateValueY, FuncMesh mesh)
    {
        var pixValue = FuncHelper.GetPixValue(mesh); //像素比例
        // Subtracting flips the axis, so positive values sit above the centre row.
        return mesh.BoardSize.Height / 2 - coordinateValueY / pixValue;
    }

    public static Point ConverPoint(Point coordinatePoint, FuncMesh mesh)
    {
        return new Point(ConvertX(coordinatePoint.X, mesh), ConvertY(coordinatePoint.Y, mesh));
    }
}

/// <summary>
/// 屏幕坐标系转坐标系映射器
/// </summary>
public static class PixelToCoordinateConverter
{
    public static double ConvertX(double pixelValueX,  FuncMesh mesh)
    {
        var pixValue = FuncHelper.GetPixValue(mesh); //像素比例
        return (pixelValueX - mesh.BoardSize.Width / 2) * pixValue;
    }

    public static double ConvertY(double pixelValueY, FuncMesh mesh)
    {
        var pixValue = FuncHelper.GetPixValue(mesh); //像素比例
        return (mesh.BoardSize.Height / 2 - pixelValueY) * pixValue;
    }

    public static Point ConverPoint(Point pixelPoint, FuncMesh mesh)
    {
        return new Point(ConvertX(pixelPoint.X, mesh), ConvertY(pixelPoint.Y, mesh));
    }
}
