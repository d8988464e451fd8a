/*
 * Persists the settings of a function grid: tick steps on each axis, the spacing and value of tick
 * marks, an integer scale factor, the cell size and a display mode. GraduationTagStep,
 * GraduationTagValueStep, GraduationTagScale and BasicSize share their names with the FuncMesh
 * members that GetPixValue combines into coordinate units per pixel.
 */
using Sytazo.Storage;
using Sytazo.Storage.Standard;

namespace Sytazo.Windows.FuncDraw;

[SaveInfoContractAttribute("FuncMeshSaveInfo")]
public class FuncMeshSaveInfo : SaveInfo
	{
		/// <summary>
		/// 以YGraduation为步长，垂直方向上的刻度
		/// </summary>
		[SaveInfoMemberAttribute("YGraduation", Description = "网格的Y轴刻度的步长")]
		public int YGraduation { get; set; }

		/// <summary>
		/// 以XGraduation为步长，水平方向上的刻度
		/// </summary>
		[SaveInfoMemberAttribute("XGraduation", Description = "网格的X轴刻度的步长")]
		public int XGraduation { get; set; }

		/// <summary>
		/// 刻度的步长
		/// </summary>
		[SaveInfoMemberAttribute("GraduationTagStep", Description = "网格的刻度标记的步长")]
		public Size GraduationTagStep { get; set; }

		/// <summary>
		/// 刻度值的步长
		/// </summary>
		[SaveInfoMemberAttribute("GraduationTagValueStep", Description = "网格的刻度标记值的步长")]
		public Size GraduationTagValueStep { get; set; }

		/// <summary>
		/// 缩放倍数
		/// </summary>
		[SaveInfoMemberAttribute("GraduationTagScale", Description = "网格刻度标记缩放倍数")]
		public int GraduationTagScale { get; set; }

		/// <summary>
		/// 单元格大小
		/// </summary>
		[SaveInfoMemberAttribute("BasicSize", Description = "单个单元格大小")]
		public Size BasicSize { get; set; }

		/// <summary>
		/// 指定函数展示范围的依据
		/// </summary>
		[SaveInfoMemberAttribute("ShowTypes", Description = "显示方式")]
		public ShowTypes ShowTypes { get; set; }
	}
