// Stand-in for PresentationCore, which Mono does not have, used only by the tests: the empty
// UIElement that TordeDorModel.Source holds. It does nothing.
namespace System.Windows
{
    public class UIElement
    {
    }
}
