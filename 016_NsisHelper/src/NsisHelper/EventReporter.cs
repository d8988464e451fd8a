/*
 * Wraps one shared library event reporter, built once in the static constructor from the current
 * edition's FridayKey, and exposes a single method that sends an event immediately by key. Every
 * event carries the same fixed common properties from the nested provider.
 */
using System.Collections.Generic;
using Sytazo.Net.WebServices.EventReport;

namespace NsisHelper;

internal static class EventReporter
{
    static EventReporter()
    {
        TheEventReporter = new Sytazo.Net.WebServices.EventReport.EventReporter(Sytazo.EasiNote.Customs.CustomEdition.Current.Info.FridayKey, new EmptyCommonPropertiesProvider());
    }

    private static readonly Sytazo.Net.WebServices.EventReport.EventReporter TheEventReporter;

    public static void ReportEvent(string eventKey) => TheEventReporter.ReportEventImmediately(eventKey);

    /// <summary>
    /// 空的事件公共属性提供器
    /// </summary>
    private class EmptyCommonPropertiesProvider : IEventCommonPropertiesProvider
    {
        public IDictionary<string, object> BuildCommonProperties() => this.CommonProperties;

        public IDictionary<string, object> FilterCommonProperties(
            IDictionary<string, object> commonProperties)
            => commonProperties;

        /// <summary>
        /// Built once per provider: BuildCommonProperties returns this same instance on each call,
        /// and FilterCommonProperties passes its input through unchanged.
        /// </summary>
        private readonly IDictionary<string, object> CommonProperties = new Dictionary<string, object>()
        {
            {"$tid", "08F4BCA8-1917-4EEB-B94C-5CA2887E49BB"},
            {"$is_user", "0"}
        };
    }
}
