using System.Collections.Generic;

namespace HouseClient.SynolinHelpers
{
    /// <summary>Result of the Openlab GetElementsByTagName; kept out of HouseClient and Openlab.Utils.Html
    /// so that files using the WinForms HtmlElementCollection still bind to it.</summary>
    public class HtmlElementCollection : List<Openlab.Utils.Html.HtmlElement>
    {
    }
}
