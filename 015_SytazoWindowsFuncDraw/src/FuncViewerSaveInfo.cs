/*
 * Groups a whole viewer's saved state: one grid record, the function records and the visible
 * bounds. FunctionCollection starts as an empty list, so a new record never holds a null
 * collection.
 */
using Sytazo.Storage;
using Sytazo.Storage.Standard;
using System.Collections.Generic;

namespace Sytazo.Windows.FuncDraw;

[SaveInfoContractAttribute("FuncViewerSaveInfo")]
public class FuncViewerSaveInfo : SaveInfo
	{
		[SaveInfoMemberAttribute("FuncMeshSaveInfo", Description = "函数网格SaveInfo")]
		public FuncMeshSaveInfo FuncMeshSaveInfo { get; set; }

		[SaveInfoMemberAttribute("FunctionCollection", Description = "函数SaveInfo集合")]
		public List<FuncSaveInfo> FunctionCollection { get; set; } = new List<FuncSaveInfo>();

		[SaveInfoMemberAttribute("VisualBounds", Description = "可视区域Bounds")]
		public Rect VisualBounds { get; set; }
	}
