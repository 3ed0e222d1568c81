/*
 * Holds a single bindable Data value on a Freezable, which picks up the surrounding data context
 * so DataGrid columns can bind through it.
 */
using System.Windows;

namespace LMAppUcVsCard.Behaviors;

#region DataGrid CheckBox ALL Select
public class BindingProxy : Freezable
{
    protected override Freezable CreateInstanceCore() => new BindingProxy();

    public object Data
    {
        get => GetValue(DataProperty);
        set => SetValue(DataProperty, value);
    }

    public static readonly DependencyProperty DataProperty =
        DependencyProperty.Register("Data", typeof(object),
            typeof(BindingProxy), new UIPropertyMetadata(null));
}
#endregion
