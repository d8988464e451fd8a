/*
 * Extends the base function record with three double factors, FactorA, FactorB and FactorC, each
 * stored under its own member key by the storage attributes.
 */
using Sytazo.Storage;

namespace Sytazo.Windows.FuncDraw;

[SaveInfoContractAttribute("ErCiFuncSaveInfo")]
public class ErCiFuncSaveInfo : FuncSaveInfo
	{
		[SaveInfoMemberAttribute("FactorA", Description = "二次函数a")]
		public double FactorA { get; set; }

		[SaveInfoMemberAttribute("FactorB", Description = "二次函数b")]
		public double FactorB { get; set; }

		[SaveInfoMemberAttribute("FactorC", Description = "二次函数c")]
		public double FactorC { get; set; }
	}
