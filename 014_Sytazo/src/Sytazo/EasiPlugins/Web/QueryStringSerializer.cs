/*
 * Builds a URL query string from an object's public property values by reflection, using data
 * contract names when the type has them.
 */
#nullable disable

using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Web;

namespace Sytazo.EasiPlugins.Web
{
    /// <summary>
    /// 将模型转换为查询字符串。
    /// </summary>
    public class QueryStringSerializer
    {
        /// <summary>
        /// 将指定的模型转换为查询字符串。
        /// </summary>
        /// <param name="query">要转换的模型。</param>
        /// <param name="prefix">前缀。</param>
        [return: System.Diagnostics.CodeAnalysis.NotNullIfNotNull("query")]
        public static string Serialize(object query, string prefix = "?")
        {
            if (query is null)
            {
                return null;
            }

            // With [DataContract] on the type, only [DataMember] properties are used, under their
            // DataMember names. Otherwise every public property is used under its own name.
            bool isContractedType = query.GetType().IsDefined(typeof(DataContractAttribute));
            var paired = from p in query.GetType().GetProperties()
                where isContractedType ? p.IsDefined(typeof(DataMemberAttribute)) : true
                let mn = new
                {
                    // Values that are null, or whose ToString is blank, are dropped. The rest are
                    // URL-encoded, so a space becomes '+', and pair order follows GetProperties.
                    p,
                    memberName = isContractedType
                        ? p.GetCustomAttribute<DataMemberAttribute>().Name
                        : p.Name
                }
                let v = new
                {
                    mn.p,
                    mn.memberName,
                    value = mn.p.GetValue(query, null)
                }
                where v.value != null && !string.IsNullOrWhiteSpace(v.value.ToString())
                select $"{v.memberName}={HttpUtility.UrlEncode(v.value.ToString())}";
            // When nothing survives the filter the result is an empty string without the prefix,
            // not null. Example: a ClientRequestModel with version 1.0.0 gives "?version=1.0.0".
            var combined = string.Join("&", paired.ToArray());
            return string.IsNullOrWhiteSpace(combined)
                ? ""
                : prefix + combined;
        }
    }
}
