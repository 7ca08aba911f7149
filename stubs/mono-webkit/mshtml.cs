// Stand-in for the two interfaces of the Microsoft.mshtml interop assembly that PersonalHouseListForm uses (called
// members only). They live in this assembly alone, which the program references, so the program's cast and the
// engine's Document (which implements IHTMLDocument2) name one and the same type.
namespace mshtml
{
    public interface IHTMLDocument2
    {
        IHTMLStyleSheet createStyleSheet(string bstrHref, int lIndex);
    }

    public interface IHTMLStyleSheet
    {
        string cssText { get; set; }
    }
}
