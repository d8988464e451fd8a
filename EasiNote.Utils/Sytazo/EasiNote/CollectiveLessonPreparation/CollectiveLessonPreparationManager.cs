/*
 * Reports collective preparation as never started. HasInit is get-only and never assigned, so it
 * stays false.
 */
namespace Sytazo.EasiNote.CollectiveLessonPreparation
{
    /// <summary>
    /// 集体备课的状态。程序里没有开始集体备课的入口，所以它一直未开始
    /// </summary>
    public class CollectiveLessonPreparationManager : ICollectiveLessonPreparationManager
    {
        public bool HasInit { get; }
    }
}
