using System.Windows;

namespace solveNex;
/// <summary>
/// Interaction logic for App.xaml
/// </summary>
public partial class App : Application
{
}
