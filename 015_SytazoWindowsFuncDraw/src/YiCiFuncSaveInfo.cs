/*
 * Adds two double factors, FactorA and FactorB, to the base function record, each stored under its
 * own key.
 */
using Sytazo.Storage;

namespace Sytazo.Windows.FuncDraw;

[SaveInfoContractAttribute("YiCiFuncSaveInfo")]
public class YiCiFuncSaveInfo : FuncSaveInfo
	{
		[SaveInfoMemberAttribute("FactorA", Description = "一次函数a")]
		public double FactorA { get; set; }

		[SaveInfoMemberAttribute("FactorB", Description = "一次函数b")]
		public double FactorB { get; set; }
	}
