using System.Collections.Generic;

namespace Game.Project.Data{
/// <summary>
/// Mail record; the constructor sets every field except Subject, which stays null until set.
/// </summary>
public class MessageData {
    public MessageData() {
        Type = 0;
        MessageFormatId = 0;
        Uid = string.Empty;
        SenderName = string.Empty;
        SenderUid = string.Empty;
        Content = string.Empty;
        Timestamp = 0;
        Attachments = new List<ItemDetail>();
        IsRead = false;
		VaildTime = 0;
    }
	/// <summary>
	/// 有效時間
	/// </summary>
	/// <value>The vaild time.</value>
	public int VaildTime { get; set; }
	/// <summary>
	/// 是否已讀
	/// </summary>
	/// <value><c>true</c> if this instance is read; otherwise, <c>false</c>.</value>
	public bool IsRead { get; set; }
	/// <summary>
	/// 信件分類
	/// </summary>
	/// <value>The type.</value>
    public int Type { get; set; }
	/// <summary>
	/// 信件格式類型
	/// </summary>
	/// <value>The message format identifier.</value>
    public int MessageFormatId { get; set; }
	/// <summary>
	/// 信件ID
	/// </summary>
	/// <value>The uid.</value>
    public string Uid { get; set; }

	public string SenderName { get; set; }

	public string SenderUid { get; set; }

	public string Content { get; set; }

	public int Timestamp { get; set; }

	public string Subject { get; set; }

	public List<ItemDetail> Attachments { get; set; }

	public bool HasAttachment {
		// Throws if Attachments is set to null.
		get { return Attachments.Count > 0; }
	}

	public int AttachmentsCount {
		get { return Attachments.Count; }
	}
}
}
