namespace WbZBrush
{
    /// <summary>
    /// What happened to a drag handle this draw.
    /// </summary>
    public enum WbEditorDragHandleResult
    {
        None = 0,
        LMBDrag = 1,
    }
}
