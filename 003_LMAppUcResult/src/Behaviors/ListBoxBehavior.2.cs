using System.Windows;
using System.Windows.Controls;

namespace LMAppUcResult.Behaviors;

/// <summary>
/// When enabled, every selection change scrolls the list to the selected item, including selections
/// set from the view model.
/// </summary>
public static partial class ListBoxBehavior
{
}
