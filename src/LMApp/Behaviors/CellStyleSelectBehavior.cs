/*
 * Declares an attached string property, CellType, that styles can set on elements such as DataGrid
 * cells. The class holds no logic of its own. Anything that depends on the value has to come from
 * triggers or code that read it.
 */
using System.Windows;
using System.Windows.Controls;

namespace LMApp.Behaviors
{


    /// <summary>
    /// Gridのセルのスタイルを制御する
    /// <DataGrid.CellStyle>
    ///    <Style TargetType="{x:Type DataGridCell}">
    ///        <Setter Property="local:CellStyleSelectBehavior.CellType" Value="win" />
    ///        <Setter Property="Background" Value="{Binding DataContext.ResultWiner, Converter={StaticResource varColorConverter},  RelativeSource={RelativeSource AncestorType=DataGrid}}" />
    ///        <Setter Property="Foreground" Value="{Binding DataContext.ResultWinerNotSetColor, Converter={StaticResource varColorForegroundConverter}, RelativeSource={RelativeSource AncestorType=DataGrid}}" />
    ///        <Setter Property="Template">
    ///            <Setter.Value>
    ///                <ControlTemplate>
    ///                    <Border BorderBrush="#a9a9a9" BorderThickness="1">
    ///                        <ContentPresenter />
    ///                    </Border>
    ///                </ControlTemplate>
    ///            </Setter.Value>
    ///        </Setter>
    ///    </Style>
    /// </DataGrid.CellStyle>
    /// </summary>
    public class CellStyleSelectBehavior
    {
        /// <summary>
        /// The property defaults to null. It is registered on this class, so XAML sets it as
        /// CellStyleSelectBehavior.CellType. XAML needs the static GetCellType and SetCellType
        /// accessors with exactly these names to find the property.
        /// </summary>
        public static readonly DependencyProperty CellTypeProperty = DependencyProperty.RegisterAttached("CellType", typeof(string), typeof(CellStyleSelectBehavior), new PropertyMetadata(null));
        public static string GetCellType(DependencyObject obj) { return (string)obj.GetValue(CellTypeProperty); }
        public static void SetCellType(DependencyObject obj, string value) { obj.SetValue(CellTypeProperty, value); }
    }
}
