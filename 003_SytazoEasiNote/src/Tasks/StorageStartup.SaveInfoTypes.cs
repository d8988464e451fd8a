/*
 * Builds the registry of storable types as a lazily evaluated sequence. The single iterator method
 * yields one tuple per type, in source order, pairing the CLR type, a SaveInfoContractAttribute
 * that carries the contract name and optional settings, and a static factory that makes a fresh
 * empty instance. Nothing runs until a caller enumerates the sequence, and each new enumeration
 * walks the whole list again and creates new attribute objects. Every factory is typed
 * Func<SaveInfo>, so each registered class must convert to SaveInfo or the code does not compile.
 * Types from imported namespaces are written by short name; all others are written fully
 * qualified, which keeps same-named classes apart.
 */
using System;
using System.Collections.Generic;

using Sytazo.EasiNote.Activity;
using Sytazo.Storage;
using Sytazo.Storage.AdvancedSaveInfos;
using Sytazo.Storage.Encryption;
using Sytazo.Storage.Standard;
using Sytazo.Windows.FuncDraw;
using Sytazo.Windows.TextEditorPlus.Extensions.SupportedExtChars;
using Sytazo.Windows.TextEditorPlus.Storage;

using dotnetCampus.Telescope;

namespace Sytazo.EasiNote.Tasks;

#nullable disable
internal sealed partial class StorageStartup
{
    /// <summary>
    /// 获取所有的存储类，所有有 <see cref="SaveInfoContractAttribute"/> 特性标签的。
    /// </summary>
    [TelescopeExport(IncludeReferences = true)]
    private static IEnumerable<(Type type, SaveInfoContractAttribute contractAttribute, Func<SaveInfo> creator)>
        GetAllSaveInfo()
    {
        // Every entry has the same shape. typeof names the key type, and new("Background") is a
        // target-typed SaveInfoContractAttribute whose constructor takes the contract name. The
        // optional object initializer sets properties such as Description, and a static lambda
        // calls the parameterless constructor. The compiler checks that the lambda's class
        // converts to SaveInfo. It does not check that this class is the one given to typeof, so
        // keep the two in step when editing an entry.
        yield return (typeof(Sytazo.Paint.Chart.BackgroundSaveInfo), new("Background")
        {
            Description = "背景存储信息"
        }, static () => new Sytazo.Paint.Chart.BackgroundSaveInfo());
        // Chart data, legend, label text, coordinate skin and material each get their own contract
        // name and factory. The Chart entry is registered alongside them, so each piece is a
        // separately registered type.
        yield return (typeof(Sytazo.Paint.Chart.ChartDataSaveInfo), new("ChartData")
        {
            Description = "图表数据项"
        }, static () => new Sytazo.Paint.Chart.ChartDataSaveInfo());
        // The contract name here is the class name without its SaveInfo suffix, the most common
        // pattern in this list. The name is a literal, so renaming the class leaves the stored
        // string unchanged.
        yield return (typeof(Sytazo.Paint.Chart.ChartLegendSaveInfo), new("ChartLegend")
        {
            Description = "图例数据"
        }, static () => new Sytazo.Paint.Chart.ChartLegendSaveInfo());
        // The Chart entry comes after its parts. The iterator yields strictly in source order, so
        // an enumerating caller meets ChartData and ChartLegend before Chart.
        yield return (typeof(Sytazo.Paint.Chart.ChartSaveInfo), new("Chart")
        {
            Description = "图表的存储"
        }, static () => new Sytazo.Paint.Chart.ChartSaveInfo());
        // Description is set only through the initializer and is not tied to the type or factory
        // in the tuple. Several entries below give the same Description to different types, so it
        // cannot serve as a key.
        yield return (typeof(Sytazo.Paint.Chart.ChartTextSaveInfo), new("ChartText")
        {
            Description = "图表标签的富文本内容"
        }, static () => new Sytazo.Paint.Chart.ChartTextSaveInfo());
        // Sytazo.Paint.Chart is not among the using directives at the top. That is why every type
        // from it is spelled with its full name, both in typeof and in the factory.
        yield return (typeof(Sytazo.Paint.Chart.CoordinateSkinSaveInfo), new("CoordinateSkin")
        {
            Description = "坐标系皮肤参数"
        }, static () => new Sytazo.Paint.Chart.CoordinateSkinSaveInfo());
        // Short generic names such as Material share one flat set of names with every other
        // module's entries. A new entry anywhere in the list must therefore pick a string that no
        // other entry uses.
        yield return (typeof(Sytazo.Paint.Chart.MaterialSaveInfo), new("Material")
        {
            Description = "纹理的存储信息"
        }, static () => new Sytazo.Paint.Chart.MaterialSaveInfo());
        // Reflection, DropShadow, PerspectiveShadow, Glow and SoftEdge are five separate
        // element-effect contracts. Each has its own class in the framework namespace and its own
        // factory.
        yield return (typeof(Sytazo.Paint.Framework.ReflectionSaveInfo), new("Reflection")
        {
            Description = "倒影"
        }, static () => new Sytazo.Paint.Framework.ReflectionSaveInfo());
        // The factory calls new on every invocation. Two calls for DropShadow therefore give two
        // independent objects, and none of them is shared through the registry.
        yield return (typeof(Sytazo.Paint.Framework.DropShadowSaveInfo), new("DropShadow")
        {
            Description = "投影"
        }, static () => new Sytazo.Paint.Framework.DropShadowSaveInfo());
        yield return (typeof(Sytazo.Paint.Framework.PerspectiveShadowSaveInfo), new("PerspectiveShadow")
        {
            Description = "透视阴影"
        }, static () => new Sytazo.Paint.Framework.PerspectiveShadowSaveInfo());
        yield return (typeof(Sytazo.Paint.Framework.GlowSaveInfo), new("Glow")
        {
            Description = "发光"
        }, static () => new Sytazo.Paint.Framework.GlowSaveInfo());
        yield return (typeof(Sytazo.Paint.Framework.SoftEdgeSaveInfo), new("SoftEdge")
        {
            Description = "柔化边缘"
        }, static () => new Sytazo.Paint.Framework.SoftEdgeSaveInfo());
        // Text is the element-level text box contract. The rich text pieces from the editor
        // namespaces are registered separately under RichText, TextLine and TextRun further down.
        yield return (typeof(Sytazo.Paint.Framework.TextSaveInfo), new("Text")
        {
            Description = "文本框"
        }, static () => new Sytazo.Paint.Framework.TextSaveInfo());
        // Board has no object initializer, so its attribute keeps the default value of every
        // optional property, Description included. The same holds for every entry written on a
        // single line in this list.
        yield return (typeof(Sytazo.Paint.Framework.BoardSaveInfo), new("Board"), static () => new Sytazo.Paint.Framework.BoardSaveInfo());
        // ElementBehavior, ElementPlaceholder and Element share a prefix but are distinct
        // contracts. Of the three, only Element sets the polymorphic and fallback properties.
        yield return (typeof(Sytazo.Paint.Framework.ElementBehaviorSaveInfo), new("ElementBehavior")
        {
            Description = "音视频播放行为"
        }, static () => new Sytazo.Paint.Framework.ElementBehaviorSaveInfo());
        // ElementPlaceholder is distinct from the Placeholder and TextPlaceholder contracts in the
        // placeholder group below. All three names differ.
        yield return (typeof(Sytazo.Paint.Framework.ElementPlaceholderSaveInfo), new("ElementPlaceholder")
        {
            Description = "元素占位符"
        }, static () => new Sytazo.Paint.Framework.ElementPlaceholderSaveInfo());
        // Element is the most heavily configured entry. UniqueIdentifyMemberName uses
        // nameof(ElementSaveInfo.Id), so renaming that property either renames this string with it
        // or breaks the build; the string cannot silently go stale. SaveInfoType is set to
        // Polymorphic and IsSubPropertyDeltaSaveEnabled is switched off. FallbackSaveInfoType
        // points to FallbackElementSaveInfo, which is registered a few entries below, so both ends
        // of that link appear in this list.
        yield return (typeof(Sytazo.Paint.Framework.ElementSaveInfo), new("Element")
        {
            Description = "元素",
            UniqueIdentifyMemberName = nameof(Sytazo.Paint.Framework.ElementSaveInfo.Id),
            IsSubPropertyDeltaSaveEnabled = false,
            SaveInfoType = SaveInfoType.Polymorphic,
            FallbackSaveInfoType = typeof(Sytazo.Paint.Framework.FallbackElementSaveInfo)
        }, static () => new Sytazo.Paint.Framework.ElementSaveInfo());
        // ElementCollection and the later SlideCollection register the collection classes as
        // contracts of their own. They are separate from the item contracts Element and Slide.
        yield return (typeof(Sytazo.Paint.Framework.ElementSaveInfoCollection), new("ElementCollection")
        {
            Description = "元素存储集合"
        }, static () => new Sytazo.Paint.Framework.ElementSaveInfoCollection());
        // IsFallbackElement is set on the same class that the Element entry names as its
        // FallbackSaveInfoType. The two settings refer to one class, so changing either one means
        // checking the other.
        yield return (typeof(Sytazo.Paint.Framework.FallbackElementSaveInfo), new("Fallback")
        {
            Description = "当元素无法解析时的回退元素",
            IsFallbackElement = true
        }, static () => new Sytazo.Paint.Framework.FallbackElementSaveInfo());
        // Slide uses the same nameof pattern as Element and Animation, which ties the string to
        // SlideSaveInfo.Id. Unlike Element, it sets no SaveInfoType and no fallback, so those keep
        // the attribute defaults.
        yield return (typeof(Sytazo.Paint.Framework.SlideSaveInfo), new("Slide")
        {
            UniqueIdentifyMemberName = nameof(Sytazo.Paint.Framework.SlideSaveInfo.Id),
            Description = "页面"
        }, static () => new Sytazo.Paint.Framework.SlideSaveInfo());
        yield return (typeof(Sytazo.Paint.Framework.SlideSaveInfoCollection), new("SlideCollection")
        {
            Description = "页面存储集合"
        }, static () => new Sytazo.Paint.Framework.SlideSaveInfoCollection());
        
        // 动画部分
        yield return (typeof(Sytazo.Paint.Framework.Animations.AnimationSaveInfo), new("Animation")
        {
            Description = "动画",
            UniqueIdentifyMemberName = nameof(Sytazo.Paint.Framework.Animations.AnimationSaveInfo.Id)
        }, static () => new Sytazo.Paint.Framework.Animations.AnimationSaveInfo());
        // This contract name keeps the SaveInfo suffix, unlike Animation just above. The name is
        // whatever literal is written, and nothing here checks that it follows the class name.
        yield return (typeof(Sytazo.Paint.Framework.Animations.AnimationAudioSaveInfo), new("AnimationAudioSaveInfo")
        {
            Description = "动画音效"
        }, static () => new Sytazo.Paint.Framework.Animations.AnimationAudioSaveInfo());

        // 每一页
        yield return (typeof(Sytazo.Paint.Remark.RemarkSaveInfo), new("Remark")
        {
            Description = "备注"
        }, static () => new Sytazo.Paint.Remark.RemarkSaveInfo());
        // SlideLayout and Layout are two separate contracts. SlideLayout sits with Remark in the
        // per-page group, while Layout and PlaceholderMap form the layout group.
        yield return (typeof(Sytazo.Paint.SlideLayoutSaveInfo), new("SlideLayout")
        {
            Description = "页面布局"
        }, static () => new Sytazo.Paint.SlideLayoutSaveInfo());

        // 布局
        yield return (typeof(Sytazo.Paint.LayoutSaveInfo), new("Layout")
        {
            Description = "布局"
        }, static () => new Sytazo.Paint.LayoutSaveInfo());
        // PlaceholderMap does not end in SaveInfo, yet its factory still compiles as
        // Func<SaveInfo>. It therefore converts to SaveInfo like every other registered type, and
        // the class suffix is only a naming habit.
        yield return (typeof(Sytazo.Paint.PlaceholderMap), new("PlaceholderMap"), static () => new Sytazo.Paint.PlaceholderMap());

        // 占位符
        yield return (typeof(Sytazo.Paint.Features.Elements.Texts.PlaceholderSaveInfo), new("Placeholder")
        {
            Description = "页面占位符"
        }, static () => new Sytazo.Paint.Features.Elements.Texts.PlaceholderSaveInfo());
        // TextPlaceholder sits next to Placeholder. Both are separate from the ElementPlaceholder
        // contract registered with the framework types.
        yield return (typeof(Sytazo.Paint.Features.Elements.Texts.TextPlaceholderSaveInfo), new("TextPlaceholder")
        {
            Description = "文本占位符"
        }, static () => new Sytazo.Paint.Features.Elements.Texts.TextPlaceholderSaveInfo());

        // 基础元素
        yield return (typeof(Sytazo.Paint.Features.Storage.SaveInfo.Geometry3DSaveInfo), new("Geometry3D")
        {
            Description = "立体几何"
        }, static () => new Sytazo.Paint.Features.Storage.SaveInfo.Geometry3DSaveInfo());
        // The solid-geometry contracts each get their own entry: Geometry3D, Surface, Edge, and
        // the shapes from Cube to Pyramid. A new solid shape needs its own yield line with a
        // unique name and a matching factory.
        yield return (typeof(Sytazo.Paint.Features.Storage.SaveInfo.SurfaceSaveInfo), new("Surface")
        {
            Description = "立体几何表面"
        }, static () => new Sytazo.Paint.Features.Storage.SaveInfo.SurfaceSaveInfo());
        yield return (typeof(Sytazo.Paint.Features.Storage.SaveInfo.EdgeSaveInfo), new("Edge")
        {
            Description = "立体图形棱线"
        }, static () => new Sytazo.Paint.Features.Storage.SaveInfo.EdgeSaveInfo());
        // Cube, Cylinder, Cone, Prism and Pyramid follow one template. Each pairs a class in the
        // same namespace with a one-word name and a description.
        yield return (typeof(Sytazo.Paint.Features.Storage.SaveInfo.CubeSaveInfo), new("Cube")
        {
            Description = "立方体"
        }, static () => new Sytazo.Paint.Features.Storage.SaveInfo.CubeSaveInfo());
        yield return (typeof(Sytazo.Paint.Features.Storage.SaveInfo.CylinderSaveInfo), new("Cylinder")
        {
            Description = "圆柱体"
        }, static () => new Sytazo.Paint.Features.Storage.SaveInfo.CylinderSaveInfo());
        yield return (typeof(Sytazo.Paint.Features.Storage.SaveInfo.ConeSaveInfo), new("Cone")
        {
            Description = "圆锥体"
        }, static () => new Sytazo.Paint.Features.Storage.SaveInfo.ConeSaveInfo());
        yield return (typeof(Sytazo.Paint.Features.Storage.SaveInfo.PrismSaveInfo), new("Prism")
        {
            Description = "棱柱体"
        }, static () => new Sytazo.Paint.Features.Storage.SaveInfo.PrismSaveInfo());
        yield return (typeof(Sytazo.Paint.Features.Storage.SaveInfo.PyramidSaveInfo), new("Pyramid")
        {
            Description = "棱锥体"
        }, static () => new Sytazo.Paint.Features.Storage.SaveInfo.PyramidSaveInfo());
        // Group is a single short word, so it sits in the same name space as the longer
        // Group-containing names later in the list. Those names stay distinct only because their
        // strings differ.
        yield return (typeof(Sytazo.Paint.Features.Storage.SaveInfo.GroupSaveInfo), new("Group")
        {
            Description = "组合元素"
        }, static () => new Sytazo.Paint.Features.Storage.SaveInfo.GroupSaveInfo());
        // Audio and Video are separate contracts from the ElementBehavior entry near the top,
        // which has its own class.
        yield return (typeof(Sytazo.Paint.Features.Storage.SaveInfo.AudioSaveInfo), new("Audio")
        {
            Description = "音频"
        }, static () => new Sytazo.Paint.Features.Storage.SaveInfo.AudioSaveInfo());
        yield return (typeof(Sytazo.Paint.Features.Storage.SaveInfo.VideoSaveInfo), new("Video")
        {
            Description = "视频"
        }, static () => new Sytazo.Paint.Features.Storage.SaveInfo.VideoSaveInfo());
        // PictureSaveInfo is also the fallback type named by the Geometry3DGroup entry in the
        // solid-shapes group near the end. This entry gives that fallback class a registration as
        // well as covering ordinary pictures.
        yield return (typeof(Sytazo.Paint.Features.Storage.SaveInfo.PictureSaveInfo), new("Picture")
        {
            Description = "图片"
        }, static () => new Sytazo.Paint.Features.Storage.SaveInfo.PictureSaveInfo());
        yield return (typeof(Sytazo.Paint.Features.Storage.SaveInfo.PictureStyleSaveInfo), new("PictureStyle")
        {
            Description = "图片样式"
        }, static () => new Sytazo.Paint.Features.Storage.SaveInfo.PictureStyleSaveInfo());
        // The contract name copies the word Rahmen exactly as it appears in the class name. Names
        // here are literals, so their spelling is written out, not derived.
        yield return (typeof(Sytazo.Paint.Features.Storage.SaveInfo.PictureRahmenStyleSaveInfo), new("PictureRahmenStyle")
        {
            Description = "图片的边框属性"
        }, static () => new Sytazo.Paint.Features.Storage.SaveInfo.PictureRahmenStyleSaveInfo());
        // PictureMetaData has no SaveInfo suffix. Its factory still compiles as Func<SaveInfo>, so
        // it converts to SaveInfo like the other picture parts beside it.
        yield return (typeof(Sytazo.Paint.Features.Storage.SaveInfo.PictureMetaData), new("PictureMetaData")
        {
            Description = "图片的元数据"
        }, static () => new Sytazo.Paint.Features.Storage.SaveInfo.PictureMetaData());
        // Shape-based cropping of a picture is registered as its own contract, next to ShapePath.
        // The picture effects from PPTX conversion come near the end under other Picture-prefixed
        // names.
        yield return (typeof(Sytazo.Paint.Features.Storage.SaveInfo.PictureCroppingWithShapeSaveInfo), new("PictureCroppingWithShape")
        {
            Description = "通过形状裁剪图片对应的存储信息"
        }, static () => new Sytazo.Paint.Features.Storage.SaveInfo.PictureCroppingWithShapeSaveInfo());
        yield return (typeof(Sytazo.Paint.Features.Storage.SaveInfo.ShapePathSaveInfo), new("ShapePath")
        {
            Description = "形状的绘制路径信息"
        }, static () => new Sytazo.Paint.Features.Storage.SaveInfo.ShapePathSaveInfo());
        // Shape is followed by the shape-line, arrow, mirror, fill and pen contracts from the same
        // namespace. That namespace is not imported, so each of these is spelled in full.
        yield return (typeof(Sytazo.Paint.Features.Storage.SaveInfo.ShapeSaveInfo), new("Shape")
        {
            Description = "形状"
        }, static () => new Sytazo.Paint.Features.Storage.SaveInfo.ShapeSaveInfo());
        // This is the shape-line type from Sytazo.Paint. The text-line type with the same short
        // class name is registered separately as "LineProperty". Only the distinct strings keep
        // the two apart.
        yield return (typeof(Sytazo.Paint.Features.Storage.SaveInfo.LineSaveInfo), new("Line"), static () => new Sytazo.Paint.Features.Storage.SaveInfo.LineSaveInfo());
        // Arrow and PenSetting are single-line entries with no Description. Their Extension
        // counterparts, ArrowExtension and PenSettingExtension, appear later as separate contracts
        // with their own classes.
        yield return (typeof(Sytazo.Paint.Features.Storage.SaveInfo.ArrowSaveInfo), new("Arrow"), static () => new Sytazo.Paint.Features.Storage.SaveInfo.ArrowSaveInfo());
        yield return (typeof(Sytazo.Paint.Features.Storage.SaveInfo.MirrorSaveInfo), new("Mirror")
        {
            Description = "镜像信息"
        }, static () => new Sytazo.Paint.Features.Storage.SaveInfo.MirrorSaveInfo());
        // ShapePaint is the shape fill contract. The bare name Paint is used later by a different
        // class in the subject namespace, so the two strings differ only by this prefix.
        yield return (typeof(Sytazo.Paint.Features.Storage.SaveInfo.ShapePaintSaveInfo), new("ShapePaint")
        {
            Description = "填充信息"
        }, static () => new Sytazo.Paint.Features.Storage.SaveInfo.ShapePaintSaveInfo());
        yield return (typeof(Sytazo.Paint.Features.Storage.SaveInfo.PenSettingSaveInfo), new("PenSetting"), static () => new Sytazo.Paint.Features.Storage.SaveInfo.PenSettingSaveInfo());
        // SlideAnimationExtension and the later SlideAnimationAudioExtension are separate
        // contracts, each with its own class.
        yield return (typeof(Sytazo.Paint.Features.Storage.SaveInfo.SlideAnimationExtensionSaveInfo), new("SlideAnimationExtension"), static () => new Sytazo.Paint.Features.Storage.SaveInfo.SlideAnimationExtensionSaveInfo());
        // Flash uses the same text for its contract name and its Description.
        yield return (typeof(Sytazo.Paint.FlashPlayer.FlashSaveInfo), new("Flash")
        {
            Description = "Flash"
        }, static () => new Sytazo.Paint.FlashPlayer.FlashSaveInfo());
        // VisualEffectInkElement is a different class and name from the ink extension registered
        // later as EffectInkExtenstion, even though both come from ink-effect namespaces.
        yield return (typeof(Sytazo.Paint.Inks.InkEffectModule.VisualEffectInkElementSaveInfo), new("VisualEffectInkElement")
        {
            Description = "特效笔迹的存储信息"
        }, static () => new Sytazo.Paint.Inks.InkEffectModule.VisualEffectInkElementSaveInfo());
        yield return (typeof(Sytazo.Paint.Inks.Storage.BeautifiedInkSaveInfo), new("BeautifiedInk")
        {
            Description = "美化笔"
        }, static () => new Sytazo.Paint.Inks.Storage.BeautifiedInkSaveInfo());
        // HardPenInkSaveInfo is registered under the plain name Ink rather than under its class
        // name. Searching by class name and searching by contract name therefore give different
        // words for the same entry.
        yield return (typeof(Sytazo.Paint.Inks.Storage.HardPenInkSaveInfo), new("Ink"), static () => new Sytazo.Paint.Inks.Storage.HardPenInkSaveInfo());
        yield return (typeof(Sytazo.Paint.Inks.Storage.ImageInkSaveInfo), new("ImageInk")
        {
            Description = "图案笔"
        }, static () => new Sytazo.Paint.Inks.Storage.ImageInkSaveInfo());
        // ImageInk and RoadInk carry the same Description text. Only their contract names and
        // classes tell them apart.
        yield return (typeof(Sytazo.Paint.Inks.Storage.RoadInkSaveInfo), new("RoadInk")
        {
            Description = "图案笔"
        }, static () => new Sytazo.Paint.Inks.Storage.RoadInkSaveInfo());
        // UIContainerSaveInfo is stored under the name View, which has no relation to the class
        // name. This line is where the link between them is written.
        yield return (typeof(Sytazo.Paint.UI.UIContainerSaveInfo), new("View")
        {
            Description = "用户界面"
        }, static () => new Sytazo.Paint.UI.UIContainerSaveInfo());

        // 表格
        yield return (typeof(Sytazo.Paint.Table.TableSaveInfo), new("Table")
        {
            Description = "表格"
        }, static () => new Sytazo.Paint.Table.TableSaveInfo());
        // Each table part has its own entry in this group. The parts run from the table skin and
        // row skin down to rows, cells, and the cell outline and margin extensions.
        yield return (typeof(Sytazo.Paint.Table.TableSkinSaveInfo), new("TableSkin")
        {
            Description = "表格皮肤详细信息"
        }, static () => new Sytazo.Paint.Table.TableSkinSaveInfo());
        yield return (typeof(Sytazo.Paint.Table.RowSkinDetailSaveInfo), new("RowSkinDetail")
        {
            Description = "行皮肤的描述"
        }, static () => new Sytazo.Paint.Table.RowSkinDetailSaveInfo());
        yield return (typeof(Sytazo.Paint.Table.RowSaveInfo), new("Row")
        {
            Description = "行详细信息"
        }, static () => new Sytazo.Paint.Table.RowSaveInfo());
        // Cell is a one-word name. Like the other short names, it shares the flat name space with
        // every module's entries.
        yield return (typeof(Sytazo.Paint.Table.CellSaveInfo), new("Cell")
        {
            Description = "单元格"
        }, static () => new Sytazo.Paint.Table.CellSaveInfo());
        // By their descriptions, TableCellBoundsOutlineExtension holds a cell's border style and
        // TableCellOutline a single border line. They are registered as two contracts with two
        // classes.
        yield return (typeof(Sytazo.Paint.Table.TableCellBoundsOutlineExtensionSaveInfo), new("TableCellBoundsOutlineExtension")
        {
            Description = "表格单元格的边框样式"
        }, static () => new Sytazo.Paint.Table.TableCellBoundsOutlineExtensionSaveInfo());
        yield return (typeof(Sytazo.Paint.Table.TableCellOutlineSaveInfo), new("TableCellOutline")
        {
            Description = "表格单元格的边框单个线条样式"
        }, static () => new Sytazo.Paint.Table.TableCellOutlineSaveInfo());
        yield return (typeof(Sytazo.Paint.Table.TableCellTextMarginExtensionSaveInfo), new("TableCellTextMarginExtension")
        {
            Description = "表格单元格文本框边距"
        }, static () => new Sytazo.Paint.Table.TableCellTextMarginExtensionSaveInfo());
        // 存储逻辑
        yield return (typeof(CompoundDocumentSaveInfo), new("Document"), static () => new CompoundDocumentSaveInfo());
        // MetadataFileSaveInfo is named SaveInfoMetadataFile, while AdvancedSaveInfoMetadata below
        // is named SaveInfoMetadata. The two strings differ only by the File suffix.
        yield return (typeof(MetadataFileSaveInfo), new("SaveInfoMetadataFile")
        {
            Description = "存储元数据的描述"
        }, static () => new MetadataFileSaveInfo());
        // The storage-layer types are written by short name, so they resolve through the using
        // directives at the top. Importing another namespace that has a class with one of these
        // names would make such a line ambiguous and stop the build.
        yield return (typeof(MetadataSaveInfo), new("MetadataContract"), static () => new MetadataSaveInfo());
        yield return (typeof(ReferenceSaveInfo), new("Reference"), static () => new ReferenceSaveInfo());
        yield return (typeof(RelationshipSaveInfo), new("Relationship"), static () => new RelationshipSaveInfo());
        // ItemSaveInfo is registered as StorableTypeItem, while the activity group uses the bare
        // name Item for ClassifyItemInfo. The two strings are distinct.
        yield return (typeof(ItemSaveInfo), new("StorableTypeItem"), static () => new ItemSaveInfo());

        yield return (typeof(AdvancedSaveInfoMetadata), new("SaveInfoMetadata"), static () => new AdvancedSaveInfoMetadata());
        // AesFileContentParserSaveInfo and FileContentParserSaveInfo are registered as two
        // separate contracts, AesFileContentParser and ContentParser. Each has its own factory.
        yield return (typeof(AesFileContentParserSaveInfo), new("AesFileContentParser"), static () => new AesFileContentParserSaveInfo());
        yield return (typeof(FileContentParserSaveInfo), new("ContentParser")
        {
            Description = "文档转换信息的描述"
        }, static () => new FileContentParserSaveInfo());

        //参考：标准绘制
        yield return (typeof(AdjustSaveInfo), new("Adjust"), static () => new AdjustSaveInfo());
        // From here through the YiCiFunc entry, every function-drawing type uses its full class
        // name, SaveInfo suffix included, as its contract name. The Adjust entry just above is the
        // exception.
        yield return (typeof(ErCiFuncSaveInfo), new("ErCiFuncSaveInfo"), static () => new ErCiFuncSaveInfo());
        yield return (typeof(FanBiLiSaveInfo), new("FanBiLiSaveInfo"), static () => new FanBiLiSaveInfo());
        yield return (typeof(FuncMeshSaveInfo), new("FuncMeshSaveInfo"), static () => new FuncMeshSaveInfo());
        // FuncSaveInfo and the more specific function types beside it are all separate entries, so
        // each class has its own factory.
        yield return (typeof(FuncSaveInfo), new("FuncSaveInfo"), static () => new FuncSaveInfo());
        yield return (typeof(FuncViewerSaveInfo), new("FuncViewerSaveInfo"), static () => new FuncViewerSaveInfo());
        yield return (typeof(NormalFuncSaveInfo), new("NormalFuncSaveInfo"), static () => new NormalFuncSaveInfo());
        yield return (typeof(SanJiaoFuncSaveInfo), new("SanJiaoFuncSaveInfo"), static () => new SanJiaoFuncSaveInfo());
        yield return (typeof(YiCiFuncSaveInfo), new("YiCiFuncSaveInfo"), static () => new YiCiFuncSaveInfo());

        //文本
        yield return (typeof(ImageCharSaveInfo), new("ImageCharSaveInfo")
        {
            Description = "图片扩展字符的存储，用于放在文本框里面将图片当成字符"
        }, static () => new ImageCharSaveInfo());
        // AutoNumber and TextMarker come from the text editor namespaces. Both are written by
        // short name and both carry a Description.
        yield return (typeof(AutoNumberSaveInfo), new("AutoNumber")
        {
            Description = "自动项目符号"
        }, static () => new AutoNumberSaveInfo());
        // This unqualified LineSaveInfo resolves through the using directives. It is not the
        // Sytazo.Paint class of the same short name, which appears once in this list and is
        // written fully qualified there.
        yield return (typeof(LineSaveInfo), new("LineProperty"), static () => new LineSaveInfo());
        yield return (typeof(MarkerSaveInfo), new("TextMarker")
        {
            Description = "文本项目符号"
        }, static () => new MarkerSaveInfo());
        // ParagraphSaveInfo is stored as TextLine and RunSaveInfo as TextRun, so the text contract
        // names do not follow the class names. The activity Paragraph type further down uses the
        // separate name Paragraph.
        yield return (typeof(ParagraphSaveInfo), new("TextLine"), static () => new ParagraphSaveInfo());
        yield return (typeof(RichTextSaveInfo), new("RichText"), static () => new RichTextSaveInfo());
        yield return (typeof(RunSaveInfo), new("TextRun"), static () => new RunSaveInfo());
        // The text effects use a Text prefix in their names: TextFill, TextFrame, TextHalo and so
        // on. That prefix keeps them apart from the element effects near the top, such as
        // Reflection and Glow.
        yield return (typeof(FillEffectSaveInfo), new("TextFill")
        {
            Description = "填充"
        }, static () => new FillEffectSaveInfo());
        yield return (typeof(FrameEffectSaveInfo), new("TextFrame")
        {
            Description = "边框"
        }, static () => new FrameEffectSaveInfo());
        // TextHalo has the same Description text as the element-level Glow entry. Only the
        // contract names and classes differ.
        yield return (typeof(HaloEffectSaveInfo), new("TextHalo")
        {
            Description = "发光"
        }, static () => new HaloEffectSaveInfo());
        yield return (typeof(PerspectiveEffectSaveInfo), new("TextPerspective")
        {
            Description = "透视"
        }, static () => new PerspectiveEffectSaveInfo());
        yield return (typeof(ReflectionEffectSaveInfo), new("TextReflection")
        {
            Description = "映像"
        }, static () => new ReflectionEffectSaveInfo());
        yield return (typeof(ShadowEffectSaveInfo), new("TextShadow")
        {
            Description = "阴影"
        }, static () => new ShadowEffectSaveInfo());

        //课堂活动
        yield return (typeof(ChoiceActivityConfigInfo), new("ChoiceActivityConfig"), static () => new ChoiceActivityConfigInfo());
        // The classroom activity types come from the imported activity namespace, so they are
        // written by short name. Most lack a SaveInfo suffix, yet all convert to SaveInfo, because
        // their factories compile as Func<SaveInfo>.
        yield return (typeof(ChoiceQuestion), new("ChoiceQuestion"), static () => new ChoiceQuestion());
        yield return (typeof(OptionItem), new("OptionItem"), static () => new OptionItem());
        // The activity configs drop ActivityConfigInfo in favour of a Config suffix, as in
        // GapFillingConfig, JudgeConfig, TextMatchConfig and ClassifyConfig. ChoiceActivityConfig
        // is the one that keeps the word Activity.
        yield return (typeof(GapFillingActivityConfigInfo), new("GapFillingConfig"), static () => new GapFillingActivityConfigInfo());
        // StemContent, PlainContent and FillingContent are separate contracts. The bare name
        // Content is used further down by ActivityResourceContent and differs from all three.
        yield return (typeof(StemContent), new("StemContent"), static () => new StemContent());
        yield return (typeof(PlainContent), new("PlainContent"), static () => new PlainContent());
        yield return (typeof(FillingContent), new("FillingContent"), static () => new FillingContent());
        yield return (typeof(Stem), new("Stem"), static () => new Stem());
        // FillingItemInfo is named FillingItem, dropping the Info suffix. GroupCompetitionItem,
        // JudgeItem and TextMatchItem drop it in the same way below.
        yield return (typeof(FillingItemInfo), new("FillingItem"), static () => new FillingItemInfo());
        yield return (typeof(Paragraph), new("Paragraph"), static () => new Paragraph());
        yield return (typeof(GroupCompetitionActivityConfigInfo), new("GroupCompetitionConfig"), static () => new GroupCompetitionActivityConfigInfo());
        yield return (typeof(GroupCompetitionItemInfo), new("GroupCompetitionItem"), static () => new GroupCompetitionItemInfo());
        yield return (typeof(JudgeActivityConfigInfo), new("JudgeConfig"), static () => new JudgeActivityConfigInfo());
        yield return (typeof(JudgeItemInfo), new("JudgeItem"), static () => new JudgeItemInfo());
        // SuperClassifyResourceItem loses only the Item suffix and becomes SuperClassifyResource.
        // ActivityResourceItem below is shortened much further, to just Resource.
        yield return (typeof(SuperClassifyResourceItem), new("SuperClassifyResource"), static () => new SuperClassifyResourceItem());
        yield return (typeof(TextMatchActivityConfigInfo), new("TextMatchConfig"), static () => new TextMatchActivityConfigInfo());
        yield return (typeof(TextMatchItemInfo), new("TextMatchItem"), static () => new TextMatchItemInfo());
        // Two view model classes are registered as storable contracts. Because their factories
        // compile as Func<SaveInfo>, these view models also convert to SaveInfo. The option view
        // model is named OptionItemViewModel, following the OptionItem contract rather than its
        // own class name.
        yield return (typeof(Sytazo.EasiNote.Activity.Choice.Display.ViewModels.ChoiceQuestionOptionViewModel), new("OptionItemViewModel"), static () => new Sytazo.EasiNote.Activity.Choice.Display.ViewModels.ChoiceQuestionOptionViewModel());
        yield return (typeof(Sytazo.EasiNote.Activity.Choice.Display.ViewModels.ChoiceQuestionViewModel), new("ChoiceQuestionViewModel"), static () => new Sytazo.EasiNote.Activity.Choice.Display.ViewModels.ChoiceQuestionViewModel());
        // ActivityElementSaveInfo is stored as ActivityItem, while the bare Item name below
        // belongs to ClassifyItemInfo. These are separate contracts.
        yield return (typeof(ActivityElementSaveInfo), new("ActivityItem"), static () => new ActivityElementSaveInfo());
        // ActivityCharSaveInfo and ElementRootCharSaveInfo use their full class names as contract
        // names. So does every other Char type in this list, in the text and subject groups.
        yield return (typeof(ActivityCharSaveInfo), new("ActivityCharSaveInfo"), static () => new ActivityCharSaveInfo());
        yield return (typeof(ElementRootCharSaveInfo), new("ElementRootCharSaveInfo"), static () => new ElementRootCharSaveInfo());
        yield return (typeof(ActivityLayout), new("ActivityLayout"), static () => new ActivityLayout());
        yield return (typeof(ActivityPlaceholder), new("ActivityPlaceholder"), static () => new ActivityPlaceholder());
        // ActivityResourceContent and ActivityResourceItem take the very short names Content and
        // Resource. Any other type that wants one of these words needs a longer string.
        yield return (typeof(ActivityResourceContent), new("Content"), static () => new ActivityResourceContent());
        yield return (typeof(ActivityResourceItem), new("Resource"), static () => new ActivityResourceItem());
        // ActivityResourceItemExtension uses its full class name as its contract name.
        // ActivityResourceItem, two lines up, is stored only as Resource.
        yield return (typeof(ActivityResourceItemExtension), new("ActivityResourceItemExtension"), static () => new ActivityResourceItemExtension());
        // ActivitySaveInfo is the Activity contract, and OnlineActivitySaveInfo further down is
        // OnlineActivity. They are separate classes with separate factories.
        yield return (typeof(ActivitySaveInfo), new("Activity"), static () => new ActivitySaveInfo());
        // ActivitySetting is the only entry in the classroom activity group that sets a
        // Description. Every other entry in the group keeps the attribute default.
        yield return (typeof(ActivitySetting), new("ActivitySetting")
        {
            Description = "课堂活动配置"
        }, static () => new ActivitySetting());
        yield return (typeof(ClassifyActivityConfigInfo), new("ClassifyConfig"), static () => new ClassifyActivityConfigInfo());
        yield return (typeof(ClassifyInfo), new("Classify"), static () => new ClassifyInfo());
        // ClassifyItemInfo claims the generic name Item. Names share one flat space, so no other
        // entry can take Item without the two becoming indistinguishable by name.
        yield return (typeof(ClassifyItemInfo), new("Item"), static () => new ClassifyItemInfo());
        yield return (typeof(HotspotInfo), new("HotspotInfo"), static () => new HotspotInfo());
        yield return (typeof(OnlineActivitySaveInfo), new("OnlineActivity"), static () => new OnlineActivitySaveInfo());

        yield return (typeof(AnnotationDataSaveInfo), new("AnnotationDataSaveInfo"), static () => new AnnotationDataSaveInfo());
        yield return (typeof(AnnotationEditorSaveInfo), new("AnnotationEditorSaveInfo"), static () => new AnnotationEditorSaveInfo());
        // The contract string for ClassicalWorkEditorSaveInfo is the literal written here. Any
        // edit to the string changes the contract name while the class stays the same.
        yield return (typeof(ClassicalWorkEditorSaveInfo), new("ClasssiWorksEditorSaveInfo"), static () => new ClassicalWorkEditorSaveInfo());
        yield return (typeof(ClassicalWorkElementSaveInfo), new("ClassicalWorkElement"), static () => new ClassicalWorkElementSaveInfo());
        yield return (typeof(MaskDataSaveInfo), new("MaskDataSaveInfo"), static () => new MaskDataSaveInfo());

        // The English word card parts have plain entries here and Page-prefixed entries below, for
        // example PhrasesInfo and PagePhraseInfo. Each entry is backed by a different class.
        yield return (typeof(EnglishWordCardSaveInfo), new("EnglishWordCard"), static () => new EnglishWordCardSaveInfo());
        yield return (typeof(PhraseSaveInfo), new("PhrasesInfo")
        {
            Description = "词组信息"
        }, static () => new PhraseSaveInfo());
        yield return (typeof(SemanticSaveInfo), new("SemanticInfo")
        {
            Description = "语义信息"
        }, static () => new SemanticSaveInfo());
        yield return (typeof(SentenceSaveInfo), new("SentenceInfo")
        {
            Description = "例句信息"
        }, static () => new SentenceSaveInfo());
        // Some of these names are plural, such as PhrasesInfo and SynonymsInfo, while their Page
        // counterparts are singular. Each string is written by hand and is not built from the
        // class name.
        yield return (typeof(SynonymSaveInfo), new("SynonymsInfo")
        {
            Description = "近义词信息"
        }, static () => new SynonymSaveInfo());
        // EnglishWordResourcePattern reuses the Description of the SemanticInfo entry above. Only
        // the name WordResourcePattern and the class tell them apart.
        yield return (typeof(EnglishWordResourcePattern), new("WordResourcePattern")
        {
            Description = "语义信息"
        }, static () => new EnglishWordResourcePattern());
        yield return (typeof(PagePhraseSaveInfo), new("PagePhraseInfo")
        {
            Description = "词组信息"
        }, static () => new PagePhraseSaveInfo());
        yield return (typeof(PageSemanticSaveInfo), new("PageSemanticInfo")
        {
            Description = "释义信息"
        }, static () => new PageSemanticSaveInfo());
        yield return (typeof(PageSentenceSaveInfo), new("PageSentenceInfo")
        {
            Description = "单词详情例句信息"
        }, static () => new PageSentenceSaveInfo());
        // PagePhraseInfo and PageSynonymInfo repeat the Descriptions of PhrasesInfo and
        // SynonymsInfo. PageSemanticInfo and PageSentenceInfo have wording of their own.
        yield return (typeof(PageSynonymSaveInfo), new("PageSynonymInfo")
        {
            Description = "近义词信息"
        }, static () => new PageSynonymSaveInfo());
        yield return (typeof(VocabularyPageSaveInfo), new("VocabularyPage"), static () => new VocabularyPageSaveInfo());

        // From here to the end, types outside the imported namespaces are written with full names
        // in both typeof and new. The two spellings must be kept in step by hand.
        yield return (typeof(Sytazo.EasiNote.Choice.ChoiceResourcesExtensionSaveInfo), new("ChoiceResourcesExtension"), static () => new Sytazo.EasiNote.Choice.ChoiceResourcesExtensionSaveInfo());
        // PlayedAnimation, PlayingAnimation and QuestionedAnimation are three separate contracts
        // in the choice namespace, each with its own class.
        yield return (typeof(Sytazo.EasiNote.Choice.PlayedAnimationSaveInfo), new("PlayedAnimation"), static () => new Sytazo.EasiNote.Choice.PlayedAnimationSaveInfo());
        yield return (typeof(Sytazo.EasiNote.Choice.PlayingAnimationSaveInfo), new("PlayingAnimation"), static () => new Sytazo.EasiNote.Choice.PlayingAnimationSaveInfo());
        yield return (typeof(Sytazo.EasiNote.Choice.QuestionedAnimationSaveInfo), new("QuestionedAnimation"), static () => new Sytazo.EasiNote.Choice.QuestionedAnimationSaveInfo());
        yield return (typeof(Sytazo.EasiNote.Extensions.Copyright.Storage.CopyrightBoardExtensionSaveInfo), new("CopyrightExtension"), static () => new Sytazo.EasiNote.Extensions.Copyright.Storage.CopyrightBoardExtensionSaveInfo());
        yield return (typeof(Sytazo.EasiNote.Extensions.Copyright.Storage.CopyrightSaveInfo), new("Copyright"), static () => new Sytazo.EasiNote.Extensions.Copyright.Storage.CopyrightSaveInfo());
        // The judge types drop suffixes from their names. For example, JudgeBeAttackedResourceItem
        // becomes JudgeBeAttackedResource and JudgeRoleSaveInfo becomes JudgeRole.
        yield return (typeof(Sytazo.EasiNote.Judge.JudgeBeAttackedResourceItem), new("JudgeBeAttackedResource"), static () => new Sytazo.EasiNote.Judge.JudgeBeAttackedResourceItem());
        yield return (typeof(Sytazo.EasiNote.Judge.JudgeCustomHead), new("JudgeCustomHead"), static () => new Sytazo.EasiNote.Judge.JudgeCustomHead());
        yield return (typeof(Sytazo.EasiNote.Judge.JudgeResourcesExtension), new("JudgeResourcesExtension"), static () => new Sytazo.EasiNote.Judge.JudgeResourcesExtension());
        yield return (typeof(Sytazo.EasiNote.Judge.JudgeRoleSaveInfo), new("JudgeRole"), static () => new Sytazo.EasiNote.Judge.JudgeRoleSaveInfo());
        // Vector3D is registered from the EasiNote storage namespace. It is separate from the
        // Geometry3D contracts in the solid-geometry group and in the subject group.
        yield return (typeof(Sytazo.EasiNote.Storage.Vector3DSaveInfo), new("Vector3D"), static () => new Sytazo.EasiNote.Storage.Vector3DSaveInfo());
        // ElementEffectsExtensionSaveInfo is stored as ElementEffects, dropping the whole
        // ExtensionSaveInfo ending.
        yield return (typeof(Sytazo.EasiNote.Business.ElementEffectsExtensionSaveInfo), new("ElementEffects"), static () => new Sytazo.EasiNote.Business.ElementEffectsExtensionSaveInfo());
        yield return (typeof(Sytazo.EasiNote.Business.SlideNoteSaveInfo), new("SlideNote"), static () => new Sytazo.EasiNote.Business.SlideNoteSaveInfo());
        // ExtendedElementCollection and ExtendedSlideCollection sit beside the plain
        // ElementCollection and SlideCollection from the framework group. Each pair uses different
        // classes and different names.
        yield return (typeof(Sytazo.EasiNote.Business.ClipboardModules.ExtendedElementSaveInfoCollection), new("ExtendedElementCollection")
        {
            Description = "扩展元素存储集合"
        }, static () => new Sytazo.EasiNote.Business.ClipboardModules.ExtendedElementSaveInfoCollection());
        yield return (typeof(Sytazo.EasiNote.Business.ClipboardModules.ExtendedSlideSaveInfoCollection), new("ExtendedSlideCollection")
        {
            Description = "扩展页面存储集合"
        }, static () => new Sytazo.EasiNote.Business.ClipboardModules.ExtendedSlideSaveInfoCollection());
        // This class lives in a deeply nested namespace, and the full path is repeated in typeof
        // and in the factory. Moving the namespace means updating both places.
        yield return (typeof(Sytazo.EasiNote.Business.Courseware.DocumentStorage.ElementTooManyOptimization.ShareElementFallbackExtensionSaveInfo), new("ShareElementFallbackExtension")
        {
            Description = "共享的元素备用扩展"
        }, static () => new Sytazo.EasiNote.Business.Courseware.DocumentStorage.ElementTooManyOptimization.ShareElementFallbackExtensionSaveInfo());

        yield return (typeof(Sytazo.EasiNote.Business.Courseware.DocumentStorage.PPTFileOpenFilter.Storage.CustomGeometryInfoExtensionSaveInfo), new("CustomGeometryInfoExtension"), static () => new Sytazo.EasiNote.Business.Courseware.DocumentStorage.PPTFileOpenFilter.Storage.CustomGeometryInfoExtensionSaveInfo());

        // The PPT import geometry types register a shape guide, adjust values and guide paths.
        // After them comes one contract per path command.
        yield return (typeof(Sytazo.EasiNote.Business.Courseware.DocumentStorage.PPTFileOpenFilter.Storage.ShapeGuideSaveInfo), new("ShapeGuide"), static () => new Sytazo.EasiNote.Business.Courseware.DocumentStorage.PPTFileOpenFilter.Storage.ShapeGuideSaveInfo());
        // AdjustValueSaveInfo is named ShapeAdjustValue, which differs from the function-drawing
        // Adjust contract registered earlier.
        yield return (typeof(Sytazo.EasiNote.Business.Courseware.DocumentStorage.PPTFileOpenFilter.Storage.AdjustValueSaveInfo), new("ShapeAdjustValue"), static () => new Sytazo.EasiNote.Business.Courseware.DocumentStorage.PPTFileOpenFilter.Storage.AdjustValueSaveInfo());
        yield return (typeof(Sytazo.EasiNote.Business.Courseware.DocumentStorage.PPTFileOpenFilter.Storage.ShapeGuidePathSaveInfo), new("ShapeGuidePath"), static () => new Sytazo.EasiNote.Business.Courseware.DocumentStorage.PPTFileOpenFilter.Storage.ShapeGuidePathSaveInfo());
        // The path commands MoveTo, LineTo, CubicBezierCurveTo, QuadraticBezierCurveTo, ArcTo and
        // Close each get a Path-prefixed name. For example, LineTo becomes PathLineTo, which stays
        // apart from Line and LineProperty.
        yield return (typeof(Sytazo.EasiNote.Business.Courseware.DocumentStorage.PPTFileOpenFilter.Storage.MoveToSaveInfo), new("PathMoveTo"), static () => new Sytazo.EasiNote.Business.Courseware.DocumentStorage.PPTFileOpenFilter.Storage.MoveToSaveInfo());
        yield return (typeof(Sytazo.EasiNote.Business.Courseware.DocumentStorage.PPTFileOpenFilter.Storage.LineToSaveInfo), new("PathLineTo"), static () => new Sytazo.EasiNote.Business.Courseware.DocumentStorage.PPTFileOpenFilter.Storage.LineToSaveInfo());
        yield return (typeof(Sytazo.EasiNote.Business.Courseware.DocumentStorage.PPTFileOpenFilter.Storage.CubicBezierCurveToSaveInfo), new("PathCubicBezierCurveTo"), static () => new Sytazo.EasiNote.Business.Courseware.DocumentStorage.PPTFileOpenFilter.Storage.CubicBezierCurveToSaveInfo());
        yield return (typeof(Sytazo.EasiNote.Business.Courseware.DocumentStorage.PPTFileOpenFilter.Storage.QuadraticBezierCurveToSaveInfo), new("PathQuadraticBezierCurveTo"), static () => new Sytazo.EasiNote.Business.Courseware.DocumentStorage.PPTFileOpenFilter.Storage.QuadraticBezierCurveToSaveInfo());
        yield return (typeof(Sytazo.EasiNote.Business.Courseware.DocumentStorage.PPTFileOpenFilter.Storage.ArcToSaveInfo), new("PathArcTo"), static () => new Sytazo.EasiNote.Business.Courseware.DocumentStorage.PPTFileOpenFilter.Storage.ArcToSaveInfo());
        yield return (typeof(Sytazo.EasiNote.Business.Courseware.DocumentStorage.PPTFileOpenFilter.Storage.CloseSaveInfo), new("PathClose"), static () => new Sytazo.EasiNote.Business.Courseware.DocumentStorage.PPTFileOpenFilter.Storage.CloseSaveInfo());
        // PathElement closes the run of path contracts. It is registered separately from each
        // individual command type above it.
        yield return (typeof(Sytazo.EasiNote.Business.Courseware.DocumentStorage.PPTFileOpenFilter.Storage.PathElementSaveInfo), new("PathElement"), static () => new Sytazo.EasiNote.Business.Courseware.DocumentStorage.PPTFileOpenFilter.Storage.PathElementSaveInfo());
        yield return (typeof(Sytazo.EasiNote.Business.Courseware.DocumentStorage.PPTFileOpenFilter.Storage.TextBoundsSaveInfo), new("TextBounds"), static () => new Sytazo.EasiNote.Business.Courseware.DocumentStorage.PPTFileOpenFilter.Storage.TextBoundsSaveInfo());
        // ImageBrushTile and PatternFillBrush drop ExtensionSaveInfo from their class names.
        yield return (typeof(Sytazo.EasiNote.Business.Courseware.DocumentStorage.PPTFileOpenFilter.Storage.ImageBrushTileExtensionSaveInfo), new("ImageBrushTile"), static () => new Sytazo.EasiNote.Business.Courseware.DocumentStorage.PPTFileOpenFilter.Storage.ImageBrushTileExtensionSaveInfo());
        yield return (typeof(Sytazo.EasiNote.Business.Courseware.DocumentStorage.PPTFileOpenFilter.Storage.PatternFillBrushExtensionSaveInfo), new("PatternFillBrush"), static () => new Sytazo.EasiNote.Business.Courseware.DocumentStorage.PPTFileOpenFilter.Storage.PatternFillBrushExtensionSaveInfo());
        // PptElementExtension is named PptElement and carries a Description. It is the last entry
        // in the PPT import group.
        yield return (typeof(Sytazo.EasiNote.Business.Courseware.DocumentStorage.PPTFileOpenFilter.Storage.PptElementExtension), new("PptElement")
        {
            Description = "从 PPT 转过来元素的信息"
        }, static () => new Sytazo.EasiNote.Business.Courseware.DocumentStorage.PPTFileOpenFilter.Storage.PptElementExtension());

        // >>> ------------- 插件的存储
        yield return (typeof(Sytazo.EasiNote.Business.EasiPlugins.Storage.DocumentContentPluginDependencySaveInfo), new("PluginDependency")
        {
            Description = "插件依赖信息"
        }, static () => new Sytazo.EasiNote.Business.EasiPlugins.Storage.DocumentContentPluginDependencySaveInfo());
        // DocumentPlugins and EasiPluginMetadata follow the PluginDependency entry. All three come
        // from the same plugin storage namespace.
        yield return (typeof(Sytazo.EasiNote.Business.EasiPlugins.Storage.DocumentPluginsSaveInfo), new("DocumentPlugins"), static () => new Sytazo.EasiNote.Business.EasiPlugins.Storage.DocumentPluginsSaveInfo());
        yield return (typeof(Sytazo.EasiNote.Business.EasiPlugins.Storage.EasiPluginMetadataSaveInfo), new("EasiPluginMetadata"), static () => new Sytazo.EasiNote.Business.EasiPlugins.Storage.EasiPluginMetadataSaveInfo());

        // ElementVariantExtensionSaveInfo is stored as ElementVariant.
        yield return (typeof(Sytazo.EasiNote.Business.ElementVariantManagement.Storage.ElementVariantExtensionSaveInfo), new("ElementVariant")
        {
            Description = "元素形态"
        }, static () => new Sytazo.EasiNote.Business.ElementVariantManagement.Storage.ElementVariantExtensionSaveInfo());
        // The hyperlink extension is stored under the short name ENElementHyperlink, not under its
        // longer class name.
        yield return (typeof(Sytazo.EasiNote.Business.Hyperlinks.EasiNoteElementHyperlinkExtensionSaveInfo), new("ENElementHyperlink")
        {
            Description = "元素超链接扩展存储"
        }, static () => new Sytazo.EasiNote.Business.Hyperlinks.EasiNoteElementHyperlinkExtensionSaveInfo());
        // This name is the class name without SaveInfo, spelled exactly as the class is spelled.
        yield return (typeof(Sytazo.EasiNote.Business.InkEffect.EffectInkExtenstionSaveInfo), new("EffectInkExtenstion"), static () => new Sytazo.EasiNote.Business.InkEffect.EffectInkExtenstionSaveInfo());
        yield return (typeof(Sytazo.EasiNote.Business.PaidResources.Storage.PaidResourceExtensionSaveInfo), new("PaidResource")
        {
            Description = "付费资源的附加信息"
        }, static () => new Sytazo.EasiNote.Business.PaidResources.Storage.PaidResourceExtensionSaveInfo());

        // CoursewareSourceTraceSaveInfo is named CoursewareSourceTraceInfo, keeping Info but
        // dropping Save.
        yield return (typeof(Sytazo.EasiNote.Business.Storage.ExtraInfo.CoursewareSourceTraceSaveInfo), new("CoursewareSourceTraceInfo")
        {
            Description = "课件溯源追踪信息"
        }, static () => new Sytazo.EasiNote.Business.Storage.ExtraInfo.CoursewareSourceTraceSaveInfo());
        // DocumentEditTrace, DocumentCompatible and DocumentExtraInfo are the document-level
        // extra-info contracts. Each has its own class in the ExtraInfo namespace.
        yield return (typeof(Sytazo.EasiNote.Business.Storage.ExtraInfo.DocumentEditTraceInfo), new("DocumentEditTrace"), static () => new Sytazo.EasiNote.Business.Storage.ExtraInfo.DocumentEditTraceInfo());
        yield return (typeof(Sytazo.EasiNote.Business.Storage.ExtraInfo.DocumentCompatibleExtraInfo), new("DocumentCompatible")
        {
            Description = "文档兼容性设置"
        }, static () => new Sytazo.EasiNote.Business.Storage.ExtraInfo.DocumentCompatibleExtraInfo());
        yield return (typeof(Sytazo.EasiNote.Business.Storage.ExtraInfo.DocumentExtraSaveInfo), new("DocumentExtraInfo")
        {
            Description = "课件额外的描述信息"
        }, static () => new Sytazo.EasiNote.Business.Storage.ExtraInfo.DocumentExtraSaveInfo());

        yield return (typeof(Sytazo.EasiNote.Business.Text.Mask.TextMaskSaveInfo), new("TextMask"), static () => new Sytazo.EasiNote.Business.Text.Mask.TextMaskSaveInfo());
        // TextMask drops SaveInfo while MaskSegmentSaveInfo keeps it. Both styles appear in this
        // list, so a contract name cannot be derived from its class.
        yield return (typeof(Sytazo.EasiNote.Business.Text.Mask.MaskSegmentSaveInfo), new("MaskSegmentSaveInfo"), static () => new Sytazo.EasiNote.Business.Text.Mask.MaskSegmentSaveInfo());
        // The board and slide theme classes are named ThemeForBoard and ThemeForSlide.
        yield return (typeof(Sytazo.EasiNote.Business.Themes.BoardThemeSaveInfo), new("ThemeForBoard"), static () => new Sytazo.EasiNote.Business.Themes.BoardThemeSaveInfo());
        yield return (typeof(Sytazo.EasiNote.Business.Themes.SlideThemeSaveInfo), new("ThemeForSlide"), static () => new Sytazo.EasiNote.Business.Themes.SlideThemeSaveInfo());

        //特效看板
        yield return (typeof(Sytazo.Paint.Features.Storage.SaveInfo.ElementAnimationExtensionSaveInfo), new("ElementAnimationExtension"), static () => new Sytazo.Paint.Features.Storage.SaveInfo.ElementAnimationExtensionSaveInfo());
        // These extension entries sit alongside the shape types registered earlier: LineExtension
        // near Line, ArrowExtension near Arrow, PenSettingExtension near PenSetting. Each
        // extension is its own class with its own name.
        yield return (typeof(Sytazo.Paint.Features.Storage.SaveInfo.LineExtensionSaveInfo), new("LineExtension"), static () => new Sytazo.Paint.Features.Storage.SaveInfo.LineExtensionSaveInfo());
        yield return (typeof(Sytazo.Paint.Features.Storage.SaveInfo.ArrowExtensionSaveInfo), new("ArrowExtension"), static () => new Sytazo.Paint.Features.Storage.SaveInfo.ArrowExtensionSaveInfo());
        yield return (typeof(Sytazo.Paint.Features.Storage.SaveInfo.PenSettingExtensionSaveInfo), new("PenSettingExtension"), static () => new Sytazo.Paint.Features.Storage.SaveInfo.PenSettingExtensionSaveInfo());
        // ShapePathsExtension is plural, while the earlier ShapePath contract is singular. They
        // are different classes.
        yield return (typeof(Sytazo.Paint.Features.Storage.SaveInfo.ShapePathsExtensionSaveInfo), new("ShapePathsExtension"), static () => new Sytazo.Paint.Features.Storage.SaveInfo.ShapePathsExtensionSaveInfo());
        yield return (typeof(Sytazo.Paint.Features.Storage.SaveInfo.SlideAnimationAudioExtensionSaveInfo), new("SlideAnimationAudioExtension"), static () => new Sytazo.Paint.Features.Storage.SaveInfo.SlideAnimationAudioExtensionSaveInfo());
        yield return (typeof(Sytazo.Paint.Features.Storage.SaveInfo.TextTempExtensionSaveInfo), new("TextTempExtension"), static () => new Sytazo.Paint.Features.Storage.SaveInfo.TextTempExtensionSaveInfo());

        //PPTOUpExe
        yield return (typeof(Sytazo.PptxToEnbx.Converters.Storage.ComPptCompensationElementExtensionSaveInfo), new("ComPptCompensationElementExtension")
        {
            Description = "进行 COM 截图补偿的元素扩展"
        }, static () => new Sytazo.PptxToEnbx.Converters.Storage.ComPptCompensationElementExtensionSaveInfo());
        // ElementPptxOriginId drops the word Extension from its name, while
        // SlidePptxOriginIdExtension further down keeps it. The two entries follow different
        // naming.
        yield return (typeof(Sytazo.PptxToEnbx.Converters.Storage.ElementPptxOriginIdExtension), new("ElementPptxOriginId")
        {
            Description = "元素在 Pptx 里面使用的原始 Id 值"
        }, static () => new Sytazo.PptxToEnbx.Converters.Storage.ElementPptxOriginIdExtension());
        // MediaTrimExtension uses its full class name as its contract name and sets no
        // Description.
        yield return (typeof(Sytazo.PptxToEnbx.Converters.Storage.MediaTrimExtension), new("MediaTrimExtension"), static () => new Sytazo.PptxToEnbx.Converters.Storage.MediaTrimExtension());
        yield return (typeof(Sytazo.PptxToEnbx.Converters.Storage.PictureSourceExtension), new("PictureSourceExtension")
        {
            Description = "原图信息"
        }, static () => new Sytazo.PptxToEnbx.Converters.Storage.PictureSourceExtension());
        // PictureSourceRectangleScaleClipExtension is shortened to PictureScaleClip.
        yield return (typeof(Sytazo.PptxToEnbx.Converters.Storage.PictureSourceRectangleScaleClipExtension), new("PictureScaleClip")
        {
            Description = "图片各个方向按照比例裁剪"
        }, static () => new Sytazo.PptxToEnbx.Converters.Storage.PictureSourceRectangleScaleClipExtension());

        //思维导图
        yield return (typeof(Sytazo.EasiNote.Extensions.MindTreeCharSaveInfo), new("MindTreeCharSaveInfo"), static () => new Sytazo.EasiNote.Extensions.MindTreeCharSaveInfo());
        // After the MindTreeChar text character, the mind map group registers Topic, Node,
        // RelationNode and RelationBranch. Node is a generic one-word name held by this group.
        yield return (typeof(Sytazo.EasiNote.Extensions.TopicSaveInfo), new("Topic")
        {
            Description = "脑图"
        }, static () => new Sytazo.EasiNote.Extensions.TopicSaveInfo());
        yield return (typeof(Sytazo.EasiNote.Extensions.NodeSaveInfo), new("Node")
        {
            Description = "节点"
        }, static () => new Sytazo.EasiNote.Extensions.NodeSaveInfo());
        yield return (typeof(Sytazo.EasiNote.Extensions.RelationNodeSaveInfo), new("RelationNode")
        {
            Description = "连接节点"
        }, static () => new Sytazo.EasiNote.Extensions.RelationNodeSaveInfo());
        yield return (typeof(Sytazo.EasiNote.Extensions.RelationBranchSaveInfo), new("RelationBranch")
        {
            Description = "连接枝干信息"
        }, static () => new Sytazo.EasiNote.Extensions.RelationBranchSaveInfo());
        // Skin here is the mind map skin. The table and coordinate skins use TableSkin and
        // CoordinateSkin, so the bare name Skin belongs to this entry alone in the list.
        yield return (typeof(Sytazo.EasiNote.Extensions.SkinSaveInfo), new("Skin")
        {
            Description = "思维导图皮肤信息"
        }, static () => new Sytazo.EasiNote.Extensions.SkinSaveInfo());
        yield return (typeof(Sytazo.EasiNote.Extensions.NodeStyleSaveInfo), new("NodeStyle")
        {
            Description = "脑图节点样式存储信息"
        }, static () => new Sytazo.EasiNote.Extensions.NodeStyleSaveInfo());
        yield return (typeof(Sytazo.EasiNote.Extensions.ExpandedPictureSaveInfo), new("ExpandedPicture")
        {
            Description = "展开图片存储信息"
        }, static () => new Sytazo.EasiNote.Extensions.ExpandedPictureSaveInfo());
        yield return (typeof(Sytazo.EasiNote.Extensions.MindlyElementSaveInfo), new("MindlyElement")
        {
            Description = "星环图"
        }, static () => new Sytazo.EasiNote.Extensions.MindlyElementSaveInfo());
        yield return (typeof(Sytazo.EasiNote.Extensions.MindlyNodeSaveInfo), new("MindlyNode")
        {
            Description = "节点信息"
        }, static () => new Sytazo.EasiNote.Extensions.MindlyNodeSaveInfo());
        // MindlyElement, MindlyNode and MindlyChildrenRotation form a second diagram family.
        // ChildrenRotationSaveInfo gains the Mindly prefix in its name, even though its class name
        // lacks it.
        yield return (typeof(Sytazo.EasiNote.Extensions.ChildrenRotationSaveInfo), new("MindlyChildrenRotation")
        {
            Description = "子节点旋转信息"
        }, static () => new Sytazo.EasiNote.Extensions.ChildrenRotationSaveInfo());

        //AITools
        yield return (typeof(Sytazo.EasiNote.Extensions.AITools.AIToolButtonSaveInfo), new("AIToolButton"), static () => new Sytazo.EasiNote.Extensions.AITools.AIToolButtonSaveInfo());
        // The three AI tool types keep their class names minus SaveInfo: AIToolButton, AIToolCard
        // and AITool.
        yield return (typeof(Sytazo.EasiNote.Extensions.AITools.AIToolCardSaveInfo), new("AIToolCard"), static () => new Sytazo.EasiNote.Extensions.AITools.AIToolCardSaveInfo());
        yield return (typeof(Sytazo.EasiNote.Extensions.AITools.AIToolSaveInfo), new("AITool"), static () => new Sytazo.EasiNote.Extensions.AITools.AIToolSaveInfo());
        // CalligraphyGrid sits under the AI tools grouping comment but comes from the calligraphy
        // namespace. Grouping comments have no effect, because every yield is independent of its
        // neighbours.
        yield return (typeof(Sytazo.EasiNote.Extensions.CalligraphyTool.CalligraphyGrids.CalligraphyGridSaveInfo), new("CalligraphyGrid")
        {
            Description = "书法格子"
        }, static () => new Sytazo.EasiNote.Extensions.CalligraphyTool.CalligraphyGrids.CalligraphyGridSaveInfo());

        // Elements - Extensions
        yield return (typeof(Sytazo.EasiNote.Extensions.Customs.Elements.Extensions.PluginSourceContextSaveInfo), new("ElementSource")
        {
            Description = "元素的来源信息"
        }, static () => new Sytazo.EasiNote.Extensions.Customs.Elements.Extensions.PluginSourceContextSaveInfo());

        // Elements - ImageFoldCard
        yield return (typeof(Sytazo.EasiNote.Extensions.Customs.Elements.ImageFoldCard.ImageFoldCardSaveInfo), new("ImageFoldCard"), static () => new Sytazo.EasiNote.Extensions.Customs.Elements.ImageFoldCard.ImageFoldCardSaveInfo());

        // Elements - WebPresentationCard
        yield return (typeof(Sytazo.EasiNote.Extensions.Customs.Elements.WebPresentationCard.WebPresentationCardSaveInfo), new("WebPresentationCard")
        {
            Description = "通用web卡片元素"
        }, static () => new Sytazo.EasiNote.Extensions.Customs.Elements.WebPresentationCard.WebPresentationCardSaveInfo());
        // WebPresentationCardSaveInfo2 is a second class registered beside
        // WebPresentationCardSaveInfo, with the name WebPresentationCard2 and the same
        // Description. The two are separate contracts, each with its own factory.
        yield return (typeof(Sytazo.EasiNote.Extensions.Customs.Elements.WebPresentationCard.WebPresentationCardSaveInfo2), new("WebPresentationCard2")
        {
            Description = "通用web卡片元素"
        }, static () => new Sytazo.EasiNote.Extensions.Customs.Elements.WebPresentationCard.WebPresentationCardSaveInfo2());

        //定制 - 整页Web
        yield return (typeof(Sytazo.EasiNote.Extensions.Customs.Elements.WebPresentationPage.WebPresentationPageSaveInfo), new("WebPresentationPage")
        {
            Description = "通用 Web 整页元素"
        }, static () => new Sytazo.EasiNote.Extensions.Customs.Elements.WebPresentationPage.WebPresentationPageSaveInfo());
        // EasiClassTestCard, EasiDesigner and EasiControl come from other namespaces than the Web
        // page entry just above them. They are listed here in order only.
        yield return (typeof(Sytazo.EasiNote.Extensions.EasiClass.EasiClassTestCardSaveInfo), new("EasiClassTestCard")
        {
            Description = "易测验卡片"
        }, static () => new Sytazo.EasiNote.Extensions.EasiClass.EasiClassTestCardSaveInfo());
        yield return (typeof(Sytazo.EasiNote.Extensions.EasiUI.EasiDesignerSaveInfo), new("EasiDesigner")
        {
            Description = "EasiUI 设计器"
        }, static () => new Sytazo.EasiNote.Extensions.EasiUI.EasiDesignerSaveInfo());
        // EasiProxySaveInfo is stored as EasiControl, not under its class name.
        yield return (typeof(Sytazo.EasiNote.Extensions.EasiUI.EasiProxySaveInfo), new("EasiControl")
        {
            Description = "EasiUI 控件或组件"
        }, static () => new Sytazo.EasiNote.Extensions.EasiUI.EasiProxySaveInfo());

        //元素图谱
        yield return (typeof(Sytazo.EasiNote.Extensions.ElementTree.ElementTreeSaveInfo), new("MindElementTree")
        {
            Description = "元素图谱"
        }, static () => new Sytazo.EasiNote.Extensions.ElementTree.ElementTreeSaveInfo());
        // The element tree types carry a Mind prefix in their names, MindElementTree and
        // MindElementNode. Their class names do not have it.
        yield return (typeof(Sytazo.EasiNote.Extensions.ElementTree.ElementNodeSaveInfo), new("MindElementNode")
        {
            Description = "单个元素节点"
        }, static () => new Sytazo.EasiNote.Extensions.ElementTree.ElementNodeSaveInfo());

        //多学科
        yield return (typeof(Sytazo.EasiNote.Extensions.MultiSubject.HomeworkCardSaveInfo), new("HomeworkCard"), static () => new Sytazo.EasiNote.Extensions.MultiSubject.HomeworkCardSaveInfo());
        // NoBookExperiment sets a Description. HomeworkCard, QuestionCard and QuestionBaseCard
        // around it do not.
        yield return (typeof(Sytazo.EasiNote.Extensions.MultiSubject.NoBookExperimentSaveInfo), new("NoBookExperiment")
        {
            Description = "仿真实验"
        }, static () => new Sytazo.EasiNote.Extensions.MultiSubject.NoBookExperimentSaveInfo());
        yield return (typeof(Sytazo.EasiNote.Extensions.MultiSubject.QuestionCardSaveInfo), new("QuestionCard"), static () => new Sytazo.EasiNote.Extensions.MultiSubject.QuestionCardSaveInfo());
        // QuestionCard and QuestionBaseCard are two distinct classes. Both drop only SaveInfo from
        // their names.
        yield return (typeof(Sytazo.EasiNote.Extensions.MultiSubject.QuestionBaseCardSaveInfo), new("QuestionBaseCard"), static () => new Sytazo.EasiNote.Extensions.MultiSubject.QuestionBaseCardSaveInfo());
        yield return (typeof(Sytazo.EasiNote.Extensions.MultiSubject.QuizzesCardSaveInfo), new("QuizzesCard")
        {
            Description = "数学小测"
        }, static () => new Sytazo.EasiNote.Extensions.MultiSubject.QuizzesCardSaveInfo());
        // BeautyScienceCardSaveInfo drops Card as well as SaveInfo, giving BeautyScience.
        // TeachingDrawingBoardSaveInfo below adds Card instead, giving TeachingDrawingBoardCard.
        yield return (typeof(Sytazo.EasiNote.Extensions.MultiSubject.BeautyScienceCardSaveInfo), new("BeautyScience")
        {
            Description = "美丽科学"
        }, static () => new Sytazo.EasiNote.Extensions.MultiSubject.BeautyScienceCardSaveInfo());
        yield return (typeof(Sytazo.EasiNote.Extensions.MultiSubject.TeachingDrawingBoardSaveInfo), new("TeachingDrawingBoardCard"), static () => new Sytazo.EasiNote.Extensions.MultiSubject.TeachingDrawingBoardSaveInfo());

        //语数英
        yield return (typeof(Sytazo.EasiNote.Extensions.Subject.ChemicalFormulaCharSaveInfo), new("ChemicalFormulaCharSaveInfo"), static () => new Sytazo.EasiNote.Extensions.Subject.ChemicalFormulaCharSaveInfo());

        // The Chinese-language subject types are registered as card and detail entries: HanziCard
        // with HanziInfo, and PinyinCard with PinyinInfo. Each is its own contract.
        yield return (typeof(Sytazo.EasiNote.Extensions.Subject.HanziCardSaveInfo), new("HanziCard"), static () => new Sytazo.EasiNote.Extensions.Subject.HanziCardSaveInfo());
        yield return (typeof(Sytazo.EasiNote.Extensions.Subject.HanziSaveInfo), new("HanziInfo")
        {
            Description = "单个汉字的存储信息"
        }, static () => new Sytazo.EasiNote.Extensions.Subject.HanziSaveInfo());
        // ResourceSaveInfo from the subject namespace is stored as Pronounce. The name Resource is
        // already held by ActivityResourceItem.
        yield return (typeof(Sytazo.EasiNote.Extensions.Subject.ResourceSaveInfo), new("Pronounce"), static () => new Sytazo.EasiNote.Extensions.Subject.ResourceSaveInfo());
        yield return (typeof(Sytazo.EasiNote.Extensions.Subject.PinyinCardSaveInfo), new("PinyinCard"), static () => new Sytazo.EasiNote.Extensions.Subject.PinyinCardSaveInfo());
        yield return (typeof(Sytazo.EasiNote.Extensions.Subject.PinyinInfo), new("PinyinInfo")
        {
            Description = "单个拼音的存储信息"
        }, static () => new Sytazo.EasiNote.Extensions.Subject.PinyinInfo());
        yield return (typeof(Sytazo.EasiNote.Extensions.Subject.RuledPaperSaveInfo), new("RuledPaper"), static () => new Sytazo.EasiNote.Extensions.Subject.RuledPaperSaveInfo());

        yield return (typeof(Sytazo.EasiNote.Extensions.Subject.GeographyModelElementSaveInfo), new("GeographyModel")
        {
            Description = "地理模型"
        }, static () => new Sytazo.EasiNote.Extensions.Subject.GeographyModelElementSaveInfo());

        // Tag is a one-word name, and this is the only entry in the list that uses it.
        yield return (typeof(Sytazo.EasiNote.Extensions.Subject.TagSaveInfo), new("Tag"), static () => new Sytazo.EasiNote.Extensions.Subject.TagSaveInfo());
        // MathFormulaChar and ChemicalFormulaChar are text-character contracts. They are separate
        // from the MathFormula and ChemicalFormula element contracts a few lines below.
        yield return (typeof(Sytazo.EasiNote.Extensions.Subject.MathFormulaCharSaveInfo), new("MathFormulaCharSaveInfo"), static () => new Sytazo.EasiNote.Extensions.Subject.MathFormulaCharSaveInfo());
        yield return (typeof(Sytazo.EasiNote.Extensions.Subject.ScienceFormulaSaveInfo), new("ScienceFormula"), static () => new Sytazo.EasiNote.Extensions.Subject.ScienceFormulaSaveInfo());
        yield return (typeof(Sytazo.EasiNote.Extensions.Subject.MathFormulaSaveInfo), new("MathFormula"), static () => new Sytazo.EasiNote.Extensions.Subject.MathFormulaSaveInfo());
        yield return (typeof(Sytazo.EasiNote.Extensions.Subject.ChemicalFormulaSaveInfo), new("ChemicalFormula"), static () => new Sytazo.EasiNote.Extensions.Subject.ChemicalFormulaSaveInfo());
        // MathFunction and MathExpression are contracts of their own. They are separate from the
        // function-drawing types in the standard drawing group.
        yield return (typeof(Sytazo.EasiNote.Extensions.Subject.MathFunctionSaveInfo), new("MathFunction"), static () => new Sytazo.EasiNote.Extensions.Subject.MathFunctionSaveInfo());
        yield return (typeof(Sytazo.EasiNote.Extensions.Subject.MathExpressionSaveInfo), new("MathExpression"), static () => new Sytazo.EasiNote.Extensions.Subject.MathExpressionSaveInfo());

        // The geometry group registers the element first. Its curve, geometry, angle, paint, mark
        // and point parts follow, each with a separate class and name.
        yield return (typeof(Sytazo.EasiNote.Extensions.Subject.GeometryElementSaveInfo), new("GeometryElement")
        {
            Description = "几何"
        }, static () => new Sytazo.EasiNote.Extensions.Subject.GeometryElementSaveInfo());
        yield return (typeof(Sytazo.EasiNote.Extensions.Subject.CurveSaveInfo), new("Curve"), static () => new Sytazo.EasiNote.Extensions.Subject.CurveSaveInfo());
        yield return (typeof(Sytazo.EasiNote.Extensions.Subject.GeometrySaveInfo), new("Geometry"), static () => new Sytazo.EasiNote.Extensions.Subject.GeometrySaveInfo());
        yield return (typeof(Sytazo.EasiNote.Extensions.Subject.AngleSaveInfo), new("Angle"), static () => new Sytazo.EasiNote.Extensions.Subject.AngleSaveInfo());
        // Paint here is the subject geometry contract, distinct from ShapePaint in the shape
        // group. The bare name Paint is used by this entry only.
        yield return (typeof(Sytazo.EasiNote.Extensions.Subject.PaintSaveInfo), new("Paint"), static () => new Sytazo.EasiNote.Extensions.Subject.PaintSaveInfo());
        yield return (typeof(Sytazo.EasiNote.Extensions.Subject.MarkSaveInfo), new("Mark"), static () => new Sytazo.EasiNote.Extensions.Subject.MarkSaveInfo());
        yield return (typeof(Sytazo.EasiNote.Extensions.Subject.IdPointSaveInfo), new("IdPoint"), static () => new Sytazo.EasiNote.Extensions.Subject.IdPointSaveInfo());
        yield return (typeof(Sytazo.EasiNote.Extensions.Subject.IntersectionPointSaveInfo), new("IntersectionPoint"), static () => new Sytazo.EasiNote.Extensions.Subject.IntersectionPointSaveInfo());
        // LineGeometry, ArcGeometry and EllipseGeometry keep Geometry in their names. That keeps
        // LineGeometry apart from both Line and LineProperty.
        yield return (typeof(Sytazo.EasiNote.Extensions.Subject.LineGeometrySaveInfo), new("LineGeometry"), static () => new Sytazo.EasiNote.Extensions.Subject.LineGeometrySaveInfo());
        yield return (typeof(Sytazo.EasiNote.Extensions.Subject.ArcGeometrySaveInfo), new("ArcGeometry"), static () => new Sytazo.EasiNote.Extensions.Subject.ArcGeometrySaveInfo());
        yield return (typeof(Sytazo.EasiNote.Extensions.Subject.EllipseGeometrySaveInfo), new("EllipseGeometry"), static () => new Sytazo.EasiNote.Extensions.Subject.EllipseGeometrySaveInfo());
        yield return (typeof(Sytazo.EasiNote.Extensions.Subject.PaintPathNodeSaveInfo), new("PaintPathNode"), static () => new Sytazo.EasiNote.Extensions.Subject.PaintPathNodeSaveInfo());
        yield return (typeof(Sytazo.EasiNote.Extensions.Subject.LineIntersectionAngleSaveInfo), new("LineIntersectionAngle"), static () => new Sytazo.EasiNote.Extensions.Subject.LineIntersectionAngleSaveInfo());
        
        // OnlineDocument drops both Element and SaveInfo from OnlineDocumentElementSaveInfo.
        yield return (typeof(Sytazo.EasiNote.Extensions.Subject.OnlineDocumentElementSaveInfo), new("OnlineDocument")
        {
            Description = "在线文档"
        }, static () => new Sytazo.EasiNote.Extensions.Subject.OnlineDocumentElementSaveInfo());
        // SolarSystem drops ElementSaveInfo from its class name, while its pins, pin, texture and
        // resource parts drop only SaveInfo.
        yield return (typeof(Sytazo.EasiNote.Extensions.Subject.SolarSystemElementSaveInfo), new("SolarSystem")
        {
            Description = "星系模型"
        }, static () => new Sytazo.EasiNote.Extensions.Subject.SolarSystemElementSaveInfo());
        // SolarSystemPins and SolarSystemPin differ by one letter and are two different classes
        // with two factories.
        yield return (typeof(Sytazo.EasiNote.Extensions.Subject.SolarSystemPinsSaveInfo), new("SolarSystemPins"), static () => new Sytazo.EasiNote.Extensions.Subject.SolarSystemPinsSaveInfo());
        yield return (typeof(Sytazo.EasiNote.Extensions.Subject.SolarSystemPinSaveInfo), new("SolarSystemPin"), static () => new Sytazo.EasiNote.Extensions.Subject.SolarSystemPinSaveInfo());
        yield return (typeof(Sytazo.EasiNote.Extensions.Subject.SolarSystemTextureSaveInfo), new("SolarSystemTexture"), static () => new Sytazo.EasiNote.Extensions.Subject.SolarSystemTextureSaveInfo());
        yield return (typeof(Sytazo.EasiNote.Extensions.Subject.SolarSystemResourceSaveInfo), new("SolarSystemResource"), static () => new Sytazo.EasiNote.Extensions.Subject.SolarSystemResourceSaveInfo());
        //英语听写卡
        yield return (typeof(Sytazo.EasiNote.Extensions.Subject.EnglishDictation.EnglishDictationCardSaveInfo), new("DictationCard")
        {
            Description = "英语听写卡"
        }, static () => new Sytazo.EasiNote.Extensions.Subject.EnglishDictation.EnglishDictationCardSaveInfo());
        // The English card is named just DictationCard, while the Chinese card is
        // ChineseDictationCard. Only the Chinese contract name states its language.
        yield return (typeof(Sytazo.EasiNote.Extensions.Subject.EnglishDictation.ChineseDictationCardSaveInfo), new("ChineseDictationCard")
        {
            Description = "语文听写卡"
        }, static () => new Sytazo.EasiNote.Extensions.Subject.EnglishDictation.ChineseDictationCardSaveInfo());
        yield return (typeof(Sytazo.EasiNote.Extensions.Subject.EnglishDictation.TeachingMaterialSaveInfo), new("TeachingMaterial")
        {
            Description = "所选教材信息"
        }, static () => new Sytazo.EasiNote.Extensions.Subject.EnglishDictation.TeachingMaterialSaveInfo());
        yield return (typeof(Sytazo.EasiNote.Extensions.Subject.EnglishDictation.DictationUnitSaveInfo), new("DictationUnit")
        {
            Description = "听写单元信息"
        }, static () => new Sytazo.EasiNote.Extensions.Subject.EnglishDictation.DictationUnitSaveInfo());
        // TeachingMaterial, DictationUnit, DictationWord and DictationSetting are each their own
        // class in the dictation namespace.
        yield return (typeof(Sytazo.EasiNote.Extensions.Subject.EnglishDictation.DictationWordSaveInfo), new("DictationWord")
        {
            Description = "听写单词信息"
        }, static () => new Sytazo.EasiNote.Extensions.Subject.EnglishDictation.DictationWordSaveInfo());
        yield return (typeof(Sytazo.EasiNote.Extensions.Subject.EnglishDictation.DictationSettingSaveInfo), new("DictationSetting")
        {
            Description = "听写卡设置信息"
        }, static () => new Sytazo.EasiNote.Extensions.Subject.EnglishDictation.DictationSettingSaveInfo());

        //立体图形
        yield return (typeof(Sytazo.EasiNote.Extensions.Subject.Geometry3DGroups.Geometry3DGroupSaveInfo), new("Geometry3DGroup")
        {
            Description = "立体几何组合体",
            FallbackSaveInfoType = typeof(Sytazo.Paint.Features.Storage.SaveInfo.PictureSaveInfo)
        }, static () => new Sytazo.EasiNote.Extensions.Subject.Geometry3DGroups.Geometry3DGroupSaveInfo());
        // Geometry3DItem follows the Geometry3DGroup entry, which names PictureSaveInfo as its
        // fallback type. The item, camera and params entries set no fallback.
        yield return (typeof(Sytazo.EasiNote.Extensions.Subject.Geometry3DGroups.Geometry3DItemSaveInfo), new("Geometry3DItem")
        {
            Description = "几何体"
        }, static () => new Sytazo.EasiNote.Extensions.Subject.Geometry3DGroups.Geometry3DItemSaveInfo());
        yield return (typeof(Sytazo.EasiNote.Extensions.Subject.Geometry3DGroups.Geometry3DCameraSaveInfo), new("Geometry3DCamera")
        {
            Description = "相机"
        }, static () => new Sytazo.EasiNote.Extensions.Subject.Geometry3DGroups.Geometry3DCameraSaveInfo());
        yield return (typeof(Sytazo.EasiNote.Extensions.Subject.Geometry3DGroups.Geometry3DParamsSaveInfo), new("Geometry3DParams")
        {
            Description = "尺寸"
        }, static () => new Sytazo.EasiNote.Extensions.Subject.Geometry3DGroups.Geometry3DParamsSaveInfo());

        //口语测评
        yield return (typeof(Sytazo.EasiNote.Extensions.Subject.OralEnglishTesting.OralEnglishTestingSaveInfo), new("OralEnglishTesting")
        {
            Description = "口语测评"
        }, static () => new Sytazo.EasiNote.Extensions.Subject.OralEnglishTesting.OralEnglishTestingSaveInfo());

        //物理线图
        yield return (typeof(Sytazo.EasiNote.Extensions.Subject.Physical.PhysicalGraph.PhysicalGraphSaveInfo), new("PhysicalGraph")
        {
            Description = "物理线图"
        }, static () => new Sytazo.EasiNote.Extensions.Subject.Physical.PhysicalGraph.PhysicalGraphSaveInfo());
        // The picture effect types from the PPTX converters drop only SaveInfo from their class
        // names. For example, the black-and-white effect is PictureBlackWhiteEffect and the
        // duotone effect is PictureDuotoneEffect.
        yield return (typeof(Sytazo.PptxToEnbx.Converters.ElementConverters.PictureBlackWhiteEffectSaveInfo), new("PictureBlackWhiteEffect")
        {
            Description = "图片Black/WhiteEffect特效对应的存储信息"
        }, static () => new Sytazo.PptxToEnbx.Converters.ElementConverters.PictureBlackWhiteEffectSaveInfo());
        yield return (typeof(Sytazo.PptxToEnbx.Converters.ElementConverters.PictureDuotoneEffectSaveInfo), new("PictureDuotoneEffect")
        {
            Description = "图片双色调特效对应的存储信息"
        }, static () => new Sytazo.PptxToEnbx.Converters.ElementConverters.PictureDuotoneEffectSaveInfo());
        // PictureEffect is the general picture effect contract, listed beside the specific
        // effects. Each has its own class.
        yield return (typeof(Sytazo.PptxToEnbx.Converters.ElementConverters.PictureEffectSaveInfo), new("PictureEffect")
        {
            Description = "图片特效对应的存储信息"
        }, static () => new Sytazo.PptxToEnbx.Converters.ElementConverters.PictureEffectSaveInfo());
        yield return (typeof(Sytazo.PptxToEnbx.Converters.ElementConverters.PictureGrayScaleEffectSaveInfo), new("PictureGrayScaleEffect")
        {
            Description = "图片灰度特效对应的存储信息"
        }, static () => new Sytazo.PptxToEnbx.Converters.ElementConverters.PictureGrayScaleEffectSaveInfo());
        yield return (typeof(Sytazo.PptxToEnbx.Converters.ElementConverters.PictureLuminanceEffectSaveInfo), new("PictureLuminanceEffect")
        {
            Description = "图片Luminance特效对应的存储信息"
        }, static () => new Sytazo.PptxToEnbx.Converters.ElementConverters.PictureLuminanceEffectSaveInfo());
        // PictureReplaceColors and PictureReplaceColorInfo differ in plural form and in the word
        // Info. By its Description, the second holds a single colour replacement.
        yield return (typeof(Sytazo.PptxToEnbx.Converters.ElementConverters.PictureReplaceColorsSaveInfo), new("PictureReplaceColors")
        {
            Description = "图片颜色替换"
        }, static () => new Sytazo.PptxToEnbx.Converters.ElementConverters.PictureReplaceColorsSaveInfo());
        yield return (typeof(Sytazo.PptxToEnbx.Converters.ElementConverters.PictureReplaceColorInfoSaveInfo), new("PictureReplaceColorInfo")
        {
            Description = "图片单个颜色替换信息"
        }, static () => new Sytazo.PptxToEnbx.Converters.ElementConverters.PictureReplaceColorInfoSaveInfo());
        // The PptxToEnbx addition extensions drop Extension from their names. The literal names
        // are PptxToEnbxChartGraphicFrameElementAddition and PptxToEnbxElementAddition.
        yield return (typeof(Sytazo.PptxToEnbx.Converters.Storage.PptxToEnbxChartGraphicFrameElementAdditionExtension), new("PptxToEnbxChartGraphicFrameElementAddition")
        {
            Description = "图表元素在 PptxToEnbx 的附加的属性"
        }, static () => new Sytazo.PptxToEnbx.Converters.Storage.PptxToEnbxChartGraphicFrameElementAdditionExtension());
        yield return (typeof(Sytazo.PptxToEnbx.Converters.Storage.PptxToEnbxElementAdditionExtension), new("PptxToEnbxElementAddition")
        {
            Description = "元素在 PptxToEnbx 的附加的属性"
        }, static () => new Sytazo.PptxToEnbx.Converters.Storage.PptxToEnbxElementAdditionExtension());
        // ShapeWithTextToGroupShapeSaveInfoExtension keeps SaveInfo and drops Extension, giving
        // ShapeWithTextToGroupShapeSaveInfo as its name.
        yield return (typeof(Sytazo.PptxToEnbx.Converters.Storage.ShapeWithTextToGroupShapeSaveInfoExtension), new("ShapeWithTextToGroupShapeSaveInfo")
        {
            Description = "形状带文本转为组合的标识属性"
        }, static () => new Sytazo.PptxToEnbx.Converters.Storage.ShapeWithTextToGroupShapeSaveInfoExtension());
        yield return (typeof(Sytazo.PptxToEnbx.Converters.Storage.SlidePptxOriginIdExtension), new("SlidePptxOriginIdExtension")
        {
            Description = "页面在 Pptx 里面使用的原始 Id 值"
        }, static () => new Sytazo.PptxToEnbx.Converters.Storage.SlidePptxOriginIdExtension());
        // BoardPptxExtension uses its full class name as its contract name.
        yield return (typeof(Sytazo.PptxToEnbx.Converters.Storage.BoardPptxExtension), new("BoardPptxExtension")
        {
            Description = "对应在 Pptx 文档里面的画布的值，用于后续做补偿使用"
        }, static () => new Sytazo.PptxToEnbx.Converters.Storage.BoardPptxExtension());
        // This is the final yield, and the iterator finishes after it, so a caller's loop ends
        // here. An entry added below this one would appear last in every enumeration.
        yield return (typeof(Sytazo.PptxToEnbx.Converters.Storage.TextBodyPropertyMarginInsetExtension), new("TextBodyPropertyMarginInset")
        {
            Description = "文本边距"
        }, static () => new Sytazo.PptxToEnbx.Converters.Storage.TextBodyPropertyMarginInsetExtension());
    }
}
