/*
 * One legend entry: a color swatch beside a text block. Its own Width and Height are recomputed
 * from the measured text whenever the font size changes, and ChartLegend lays items out from those
 * sizes.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Media;

namespace Sytazo.Paint.Chart;

/// <summary>
/// LegendItem.xaml 的交互逻辑
/// </summary>
public partial class LegendItem : UserControl
{
    public Brush Fill
    {
        get => MaterialRectangle.Fill;
        set => MaterialRectangle.Fill = value;
    }

    public string Text
    {
        get => ContentBlock.Text;
        set
        {
            ContentBlock.Text = value;
            AutomationProperties.SetName(this, value);
        }
    }

    public SolidColorBrush ContentBlockForeground
    {
        get => (SolidColorBrush) ContentBlock.Foreground;
        set => ContentBlock.Foreground = value;
    }

    /// <summary>
    /// Sets the size and places the text at a top margin of one seventh of it (14 gives 2) with a
    /// fixed left margin of 6. It then sizes the swatch before UpdateSize, because UpdateSize reads
    /// the swatch's width.
    /// </summary>
    public double ContentBlockFontSize
    {
        get => ContentBlock.FontSize;
        set
        {
            ContentBlock.FontSize = value;
            ContentBlock.Margin = new Thickness(LeftMargin, ContentMarginRatio * value, 0, 0);
            UpdateMaterialRectangleSize();
            UpdateSize();
        }
    }

    private readonly string _text = " ";
    private const double LeftMargin = 6;
    private const double MaterialRectangleRatio = 1.25;
    private const double ContentMarginRatio = 1.0 / 7.0;

    public LegendItem(string content,
        Brush fill,
        double fontSize,
        SolidColorBrush foreground)
    {
        InitializeComponent();
        // Text is set before the font size so the size calculation measures the real content;
        // empty or null content becomes a single space.
        Text = string.IsNullOrEmpty(content) ? _text : content;
        ContentBlockFontSize = fontSize;
        Fill = fill;
        ContentBlockForeground = foreground;
    }

    private void UpdateMaterialRectangleSize()
    {
        MaterialRectangle.Width = MaterialRectangleRatio * ContentBlock.ContentSize.Height;
        MaterialRectangle.Height = MaterialRectangleRatio * ContentBlock.ContentSize.Height;
    }

    private void UpdateSize()
    {
        // Example: text 60 wide and 20 high gives a 25 by 25 swatch, so Width is 60 + 25 + 6 = 91
        // and Height is 25.
        Width = ContentBlock.ContentSize.Width + MaterialRectangle.Width + ContentBlock.Margin.Left;
        Height = Math.Max(ContentBlock.ContentSize.Height, MaterialRectangle.Height);
    }

    protected override Geometry GetLayoutClip(Size layoutSlotSize)
    {
        return null;
    }
}
