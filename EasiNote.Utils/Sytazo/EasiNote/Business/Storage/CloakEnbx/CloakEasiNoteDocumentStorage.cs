namespace Sytazo.EasiNote.Business.Storage.CloakEnbx
{
    /// <summary>
    /// 加密的 enbx 课件（cenbx）
    /// </summary>
    public static class CloakEasiNoteDocumentStorage
    {
        public static EnStorage CreateCloakEnbxStorage() => new EnStorage("cenbx", true);
    }
}
