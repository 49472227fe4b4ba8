// Stand-in for PresentationCore, which Mono does not have, used only by the tests: the empty
// UIElement that TordeDorModel.Source holds, and the System.Windows.Controls namespace that
// TordeDorModel.cs imports. It does nothing.
namespace System.Windows
{
    public class UIElement
    {
    }
}

namespace System.Windows.Controls
{
}
