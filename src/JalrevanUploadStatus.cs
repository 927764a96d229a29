namespace JALREVAN.UI;

/// <summary>
/// Upload lifecycle state shown on an JALREVAN.UI upload card.
/// </summary>
public enum JalrevanUploadStatus
{
    /// <summary>No status. Default for completed uploads.</summary>
    None,

    /// <summary>Upload in progress.</summary>
    Uploading,

    /// <summary>Upload completed successfully.</summary>
    Uploaded,

    /// <summary>Upload failed.</summary>
    Failed
}
