/*
 * Base record for a saved function, holding its type, its text, its brush and an ID string, each
 * under its own member key; the records for each kind of function derive from it.
 */
using Sytazo.Storage;
using Sytazo.Storage.Standard;

namespace Sytazo.Windows.FuncDraw;

[SaveInfoContractAttribute("FuncSaveInfo")]
public class FuncSaveInfo : SaveInfo
{
		[SaveInfoMemberAttribute("FunctionType", Description = "函数类型")]
		public FunctionType FunctionType { get; set; }
		[SaveInfoMemberAttribute("FunctionString", Description = "函数字符串")]
		public string FunctionString { get; set; }
		[SaveInfoMemberAttribute("FuncBrush", Description = "函数、表达式颜色")]
		public Brush FuncBrush { get; set; }
		[SaveInfoMemberAttribute("ID", Description = "函数ID")]
		public string ID { get; set; }
	}
