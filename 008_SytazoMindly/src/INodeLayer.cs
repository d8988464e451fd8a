/*
 * Declares the layout state that successive layout passes share: the center node and selection,
 * the center point and radius, the grids holding center node, children and buttons, the add-button
 * list and one common rotation.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Sytazo.Mindly
{
    /// <summary>
    /// 绘图过程中，节点会经过多次布局，需要存储节点布局变化过程需要使用的数据
    /// </summary>
    internal interface INodeLayer
    {
        MindlyNode CenterNode { get; set; }

        List<IMindlyNode> SelectedNodes { get; }

        Point CenterPoint { get; }

        double Radius { get; }

        Grid CenterNodeLayer { get; }

        Grid ChildNodeLayer { get; }

        Grid ButtonLayer { get; }

        List<Button> AddButtonList { get; }

        RotateTransform ContentRotateTransform { get; }

        List<Button> CreateButtonByCount(List<Button> addButtons, int count);

        /// <summary>
        /// NormalModeProcessor passes angles in degrees, measured from startVector, the direction
        /// of the first child.
        /// </summary>
        void AddButtonToVisualTree(Button addButton, double angle, double radius, Point centerPoint, Vector startVector);
    }
}
