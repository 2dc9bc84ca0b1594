/*
 * Holds activity names as string constants, each value spelled the same as its identifier; for the
 * activities shown, each value matches the default of the "name" parameter that its parameter bag
 * registers, such as "ExecuteMethod".
 */
namespace JRunner.Activity
{
    /// <summary>
    /// Constants.
    /// </summary>
    internal class Constants		
	{
		/// <summary>
		/// Changing a value here without changing the matching bag default makes the two spellings
		/// differ.
		/// </summary>
		internal const string SetText = "SetText";
		internal const string PushButton = "PushButton";
		internal const string SelectMenu = "SelectMenu";
		internal const string SelectTab = "SelectTab";
		internal const string SelectComboItem = "SelectComboItem";
		internal const string SelectList = "SelectList";
		internal const string SelectTreeNode = "SelectTreeNode";
		internal const string SelectTable = "SelectTable";
		internal const string SelectCheckButton = "SelectCheckButton";
		internal const string GetText = "GetText";
		internal const string GetTableRow = "GetTableRow";
		internal const string GetListItem = "GetListItem";
		internal const string GetComboItem = "GetComboItem";
		internal const string GetTreeNode = "GetTreeNode";
		internal const string GetSelectedTab = "GetSelectedTab";
		internal const string GetXml = "GetXml";
		internal const string GetComponentXpath = "GetComponentXpath";
		internal const string IsEnabled = "IsEnabled";
		internal const string IsSelected = "IsSelected";
		internal const string ExecuteMethod = "ExecuteMethod";
		internal const string Highlight = "Highlight";
		/// <summary>
		/// The matching activity takes a native window handle instead of a component xpath.
		/// </summary>
		internal const string GetWindowInfo = "GetWindowInfo";
	}
}
