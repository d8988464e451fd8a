/*
 * Adds no members; it only registers its own contract name for the base function record.
 */
using Sytazo.Storage;

namespace Sytazo.Windows.FuncDraw;

[SaveInfoContractAttribute("FanBiLiSaveInfo")]
public class FanBiLiSaveInfo : FuncSaveInfo
	{

	}
