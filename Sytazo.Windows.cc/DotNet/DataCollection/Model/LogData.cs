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
    }
}
