/*
 * Provides the single set of Json.NET settings used for save files, config tables and network
 * messages, along with helpers that turn a message into UTF-8 JSON bytes and back again. A custom
 * contract resolver limits UnityEngine structs to their public instance fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

namespace Assets.Sources.Core.Infrastructure
{
    /// <summary>
    /// Json 序列化: 网络消息和存档共用同一套设置
    /// </summary>
    public class SerializerJson : Singleton<SerializerJson>
    {
        /// <summary>
        /// 枚举写成名字; UnityEngine 的结构体(Vector3, Quaternion, Color)只写公共字段,
        /// 不写 normalized、eulerAngles 这类计算属性
        /// </summary>
        public static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            ContractResolver = new UnityFieldContractResolver(),
            Converters = { new StringEnumConverter() }
        };

        public byte[] SerializeNet<T>(T data)
        {
            return Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(data, Settings));
        }

        public T DeserializeNet<T>(byte[] bytes)
        {
            // The bytes must be UTF-8 JSON written with these same settings, because enums are
            // read back by name.
            return JsonConvert.DeserializeObject<T>(Encoding.UTF8.GetString(bytes), Settings);
        }

        private class UnityFieldContractResolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                // Matches any value type in the UnityEngine namespace; for example, a Vector3 is
                // reduced to just x, y and z.
                if (objectType.IsValueType && objectType.Namespace == "UnityEngine")
                    return objectType.GetFields(BindingFlags.Public | BindingFlags.Instance).Cast<MemberInfo>().ToList();
                // Classes and all other structs keep Json.NET's default member selection.
                return base.GetSerializableMembers(objectType);
            }
        }
    }
}
