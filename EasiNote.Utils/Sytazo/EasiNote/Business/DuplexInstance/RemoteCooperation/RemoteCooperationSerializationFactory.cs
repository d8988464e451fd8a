/*
 * Maps string keys to request and response types in two separate concurrent dictionaries. One key
 * can therefore name different request and response types, and registration from several threads
 * is allowed.
 */
using System;
using System.Collections.Concurrent;

namespace Sytazo.EasiNote.Business.DuplexInstance.RemoteCooperation
{
    /// <summary>
    /// 协作任务的请求与回复按键登记其数据类型，两个进程以同一个键读写
    /// </summary>
    public static class RemoteCooperationSerializationFactory
    {
        private static readonly ConcurrentDictionary<string, Type> RequestTypes = new ConcurrentDictionary<string, Type>();
        private static readonly ConcurrentDictionary<string, Type> ResponseTypes = new ConcurrentDictionary<string, Type>();

        /// <summary>
        /// Indexer assignment means that registering an existing key again overwrites the earlier
        /// type instead of throwing.
        /// </summary>
        public static void RegisterRequestSerialization<T>(string key) => RequestTypes[key] = typeof(T);

        public static void RegisterResponseSerialization<T>(string key) => ResponseTypes[key] = typeof(T);

        /// <summary>
        /// 键为 <paramref name="key"/> 的请求的数据类型；没有登记时为 null
        /// </summary>
        public static Type? GetRequestType(string key) => RequestTypes.TryGetValue(key, out var type) ? type : null;

        /// <summary>
        /// Like GetRequestType, returns null rather than throwing for an unregistered key.
        /// </summary>
        public static Type? GetResponseType(string key) => ResponseTypes.TryGetValue(key, out var type) ? type : null;
    }
}
