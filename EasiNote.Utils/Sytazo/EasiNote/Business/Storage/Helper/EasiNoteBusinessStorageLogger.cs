/*
 * Storage parsing logger that carries only a name, given at construction, to tell log sources
 * apart.
 */
using Sytazo.Storage;

namespace Sytazo.EasiNote.Business.Storage.Helper
{
    /// <summary>
    /// 业务存储的解析日志，以 <see cref="Name"/> 区分来源
    /// </summary>
    public class EasiNoteBusinessStorageLogger : IStorageLogger
    {
        public EasiNoteBusinessStorageLogger(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}
