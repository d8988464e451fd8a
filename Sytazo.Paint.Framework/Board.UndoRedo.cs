/*
 * Finds the undo/redo stack of the board that holds an element, by walking up the element's
 * ancestors.
 */
using System.Windows;
using System.Windows.Media;
using Sytazo.Documents;

namespace Sytazo.Paint.Framework
{
    public partial class Board
    {
        /// <summary>
        /// <paramref name="element"/> 所在画板的撤销重做栈，不在画板上时为 null
        /// </summary>
        public static IUndoRedoProvider? GetUndoRedoProvider(DependencyObject? element)
        {
            // Stops at the first Board, or when no parent is left.
            while (element != null && element is not Board)
            {
                // The visual parent is used first. For an element that is not a Visual, or has no
                // visual parent, the logical parent is used.
                element = (element is Visual ? VisualTreeHelper.GetParent(element) : null) ?? LogicalTreeHelper.GetParent(element);
            }

            return (element as Board)?.UndoRedoProvider;
        }
    }
}
