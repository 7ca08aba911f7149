using System;
using System.Text;

namespace HouseClient.WebInfoExtracter.UI.HouseList
{
    /// <summary>The kind of listings shown (rent, sale, wanted...).</summary>
    public class SpiderTypeArgs
    {
        /// <summary>The kinds the screen shows, in the order of its links.</summary>
        public static readonly SpiderType[] Kinds = { SpiderType.Rent, SpiderType.Sell, SpiderType.ToHire, SpiderType.ToBuy };
        public static readonly string[] Names = { "出租房源", "出售房源", "求租", "求购" };

        public SpiderTypeArgs(SpiderType spiderType)
        {
            SpiderType = spiderType;
        }

        public SpiderType SpiderType { get; private set; }

        public static SpiderType GetSpiderType(int index)
        {
            return Kinds[index];
        }

        /// <summary>One link per kind (the shown one in bold), each with its unread count.</summary>
        public string ToHtml()
        {
            var sb = new StringBuilder();
            for (int i = 0; i < Kinds.Length; i++)
            {
                string count = "<span id=\"span_SpiderTypeArgs_" + (int)Kinds[i] + "\">[" + UnreadHouse.GetCount(Kinds[i]) + "]</span>";
                sb.Append(Kinds[i] == SpiderType
                    ? "<strong>" + Names[i] + count + "</strong>"
                    : "<a name=\"HouseOfSpiderTypeArgs\" index=\"" + i + "\">" + Names[i] + count + "</a>");
            }
            return sb.ToString();
        }
    }
}
