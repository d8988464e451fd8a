// 课件文档中存储的类型：契约名写入文件，与 003 StorageStartup.GetAllSaveInfo 的登记一致；只有程序用到的成员。
using Sytazo.Storage;

namespace Sytazo.Paint.Table
{
    /// <summary>
    /// Each contract string here is what files store; SaveInfoManager throws if another type
    /// registers under a name already taken, so these names must stay distinct.
    /// </summary>
    [SaveInfoContract("Table", Description = "表格")]
    public class TableSaveInfo : SaveInfo { }

    [SaveInfoContract("TableSkin", Description = "表格皮肤详细信息")]
    public class TableSkinSaveInfo : SaveInfo { }

    [SaveInfoContract("RowSkinDetail", Description = "行皮肤的描述")]
    public class RowSkinDetailSaveInfo : SaveInfo { }

    [SaveInfoContract("Row", Description = "行详细信息")]
    public class RowSaveInfo : SaveInfo { }

    [SaveInfoContract("Cell", Description = "单元格")]
    public class CellSaveInfo : SaveInfo { }

    /// <summary>
    /// Only this string reaches the file; changing it makes existing documents fail to read,
    /// because an unknown contract name raises InvalidDataException.
    /// </summary>
    [SaveInfoContract("TableCellBoundsOutlineExtension", Description = "表格单元格的边框样式")]
    public class TableCellBoundsOutlineExtensionSaveInfo : SaveInfo { }

    [SaveInfoContract("TableCellOutline", Description = "表格单元格的边框单个线条样式")]
    public class TableCellOutlineSaveInfo : SaveInfo { }

    [SaveInfoContract("TableCellTextMarginExtension", Description = "表格单元格文本框边距")]
    public class TableCellTextMarginExtensionSaveInfo : SaveInfo { }
}
