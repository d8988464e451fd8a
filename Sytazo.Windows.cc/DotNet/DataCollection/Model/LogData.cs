/*
 * A plain mutable record with no checks: every text field may be null and every number starts at
 * 0. Tags holds the joined string from TagGenerator rather than a list.
 */
namespace Sytazo.DotNet.DataCollection.Model
{
    /// <summary>
    /// 一条上报的日志：分类、各级数据类型、摘要、消息与数值
    /// </summary>
    public class LogData
    {
        public string? Category1 { get; set; }

        public string? DataType1 { get; set; }

        public string? DataType2 { get; set; }

        public string? DataType3 { get; set; }

        public string? DataType4 { get; set; }

        public string? DataType5 { get; set; }

        public string? Summary { get; set; }

        public string? Message { get; set; }

        public double NumberValue { get; set; }

        public string? DataType7 { get; set; }

        public string? Description { get; set; }

        public double DoubleValue1 { get; set; }

        public double DoubleValue2 { get; set; }

        public double DoubleValue3 { get; set; }

        /// <summary>
        /// A 64-bit integer holds whole numbers exactly beyond 2^53, where the double fields would
        /// round.
        /// </summary>
        public long LongValue1 { get; set; }

        /// <summary>
        /// 把同一次操作的多条日志连在一起的 Id
        /// </summary>
        public string? TraceId { get; set; }

        /// <summary>
        /// 标签，以逗号分隔（见 <see cref="Generators.TagGenerator"/>）
        /// </summary>
        public string? Tags { get; set; }

        /// <summary>
        /// Holds the exception object itself, not its text.
        /// </summary>
        public System.Exception? Exception { get; set; }
    }
}
