/*
 * Wraps a nullable-bool dialog outcome by handing it to the shared base result type.
 */
namespace Sytazo.GurnetUI.EasiNote
{
    public class GurnetCommonMessageResult : GurnetMessageResultBase
    {
        public GurnetCommonMessageResult(bool? result) : base(result) { }
    }
}
