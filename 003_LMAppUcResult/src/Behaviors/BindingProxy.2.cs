using System.Windows;

namespace LMAppUcResult.Behaviors;

/// <summary>
/// A Freezable picks up the DataContext from resources, so elements outside the visual tree can
/// bind through Data.
/// </summary>
public partial class BindingProxy : Freezable
{
}
