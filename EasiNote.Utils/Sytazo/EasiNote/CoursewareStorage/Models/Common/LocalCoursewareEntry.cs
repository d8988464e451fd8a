/*
 * A plain record of one cached courseware or group: its local id (empty by default), a group flag
 * and an update time.
 */
using System;

namespace Sytazo.EasiNote.CoursewareStorage.Models.Common
{
    /// <summary>
    /// 本地缓存中的一个课件或课件组
    /// </summary>
    public class LocalCoursewareEntry
    {
        public string LocalId { get; set; } = string.Empty;

        public bool IsGroup { get; set; }

        public DateTime UpdateTime { get; set; }
    }
}
