namespace JRAssist
{
    /// <summary>
    /// The choices of the activity combo: Capture (the default, only picking windows and
    /// components), then the JRunner activities that ActivityEngine.Execute runs from the inputs.
    /// </summary>
    internal enum ActivityType
    {
        Capture,
        SetText,
        PushButton,
        SelectMenu,
        SelectTab,
        SelectComboItem,
        SelectList,
        SelectTreeNode,
        SelectTable,
        SelectCheckButton,
        GetText,
        GetTableRow,
        GetListItem,
        GetComboItem,
        GetTreeNode,
        GetSelectedTab,
        IsEnabled,
        IsSelected,
        Highlight
    }
}
