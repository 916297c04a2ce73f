namespace IGCheckboxTree
{
    using System.Windows;

    public partial class App : Application
    {
    }
}
