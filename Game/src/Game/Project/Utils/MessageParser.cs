/*
 * Turns a server mail payload into a dictionary of MessageData keyed by each mail's uid, in one
 * pass over the JSON object. A missing scalar field falls back to 0, false or an empty string, and
 * each attachment entry becomes an ItemDetail on the message.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using Game.Project.Data;

namespace Game.Project.Utils
{
    /// <summary>
    /// Mail lists from the server: {"uid": {"type", "format_id", "subject", "content",
    /// "sender_name", "sender_uid", "time", "valid_time", "read", "attachments": {"itemId":
    /// amount}}}.
    /// </summary>
    public static class MessageParser
    {
        public static Dictionary<string, MessageData> Process(JToken data)
        {
            var result = new Dictionary<string, MessageData>();
            var obj = data as JObject;
            // A null token, array or plain value yields an empty dictionary rather than an
            // exception.
            if (obj == null)
            {
                return result;
            }
            foreach (var pair in obj)
            {
                JToken m = pair.Value;
                // The nullable casts give null when a key is absent or holds JSON null, so the
                // `??` defaults apply instead of a cast exception.
                var message = new MessageData
                {
                    Uid = pair.Key,
                    Type = (int?)m["type"] ?? 0,
                    MessageFormatId = (int?)m["format_id"] ?? 0,
                    Subject = (string)m["subject"] ?? string.Empty,
                    Content = (string)m["content"] ?? string.Empty,
                    SenderName = (string)m["sender_name"] ?? string.Empty,
                    SenderUid = (string)m["sender_uid"] ?? string.Empty,
                    Timestamp = (int?)m["time"] ?? 0,
                    VaildTime = (int?)m["valid_time"] ?? 0,
                    IsRead = (bool?)m["read"] ?? false,
                };
                var attachments = m["attachments"] as JObject;
                if (attachments != null)
                {
                    foreach (var item in attachments)
                    {
                        // Keys are item ids as text: {"1001": 3} becomes ItemDetail(1001, 3). A
                        // non-numeric key makes uint.Parse throw, and no dictionary is returned.
                        message.Attachments.Add(new ItemDetail(uint.Parse(item.Key), (uint)item.Value));
                    }
                }
                // JObject keys are unique, so each uid maps to exactly one message.
                result[pair.Key] = message;
            }
            return result;
        }
    }
}
