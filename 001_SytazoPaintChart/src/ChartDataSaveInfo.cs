/*
 * Persistable chart data entry. It holds one title text and a list of value texts, each a
 * ChartTextSaveInfo, which the storage framework serializes under the Title and Values keys.
 */
using Sytazo.Storage;
using Sytazo.Storage.Standard;
using System.Collections.Generic;

namespace Sytazo.Paint.Chart
{
    [SaveInfoContract("ChartData", Description = "图表数据项")]
    public class ChartDataSaveInfo : SaveInfo
    {
        private ChartTextSaveInfo _title;
        /// <summary>
        /// Stays null until a list is assigned; nothing here creates one.
        /// </summary>
        private List<ChartTextSaveInfo> _values;

        /// <summary>
        /// 图表数据标题
        /// </summary>
        [SaveInfoMemberAttribute("Title", Description = "数据标题")]
        public ChartTextSaveInfo Title
        {
            get { return _title; }
            set { _title = value; }
        }

        /// <summary>
        /// 图表数据内容
        /// </summary>
        [SaveInfoMemberAttribute("Values", Description = "数据内容")]
        public List<ChartTextSaveInfo> Values
        {
            get { return _values; }
            set { _values = value; }
        }
    }
}
