using System.Text.RegularExpressions;

namespace HouseClient
{
    /// <summary>Rent terms: months paid each time (PayNum) and months of deposit (DepositNum); 0 = not known.</summary>
    public class HousePayment
    {
        private const string Number = @"\s*(\d+|[零一二两三四五六七八九十]+|半年|年|季|月)";

        public int PayNum;
        public int DepositNum;

        /// <summary>Reads terms such as "押一付三", "付3押1", "(押二付一)", "半年付不押", "年付"; unknown parts stay 0.</summary>
        public static HousePayment Parse(string s)
        {
            HousePayment payment = new HousePayment();
            s = s ?? string.Empty;
            Match m = Regex.Match(s, "押" + Number);
            if (m.Success)
            {
                payment.DepositNum = Months(m.Groups[1].Value);
            }
            m = Regex.Match(s, "付" + Number);
            if (!m.Success)
            {
                m = Regex.Match(s, Number + @"\s*付");
            }
            if (m.Success)
            {
                payment.PayNum = Months(m.Groups[1].Value);
            }
            return payment;
        }

        /// <summary>The terms as the sites' forms word them (ChinaHousePost): as To58String.</summary>
        public override string ToString()
        {
            return To58String();
        }

        /// <summary>58's wording: "押一付三", "押一付半年", "年付不押"; "面议" when the terms are not known.</summary>
        public string To58String()
        {
            if (PayNum <= 0)
            {
                return "面议";
            }
            string pay = PayNum == 12 ? "年" : PayNum == 6 ? "半年" : CrawlHelper.CovertIntToToUpper(PayNum);
            if (DepositNum <= 0)
            {
                return pay + "付不押";
            }
            return "押" + CrawlHelper.CovertIntToToUpper(DepositNum) + "付" + pay;
        }

        /// <summary>Ganji VIP's wording: "付3押1"; "面议" when the terms are not known.</summary>
        public string ToGanjiVipString()
        {
            if (PayNum <= 0)
            {
                return "面议";
            }
            return "付" + PayNum + "押" + DepositNum;
        }

        private static int Months(string s)
        {
            switch (s)
            {
                case "年": return 12;
                case "半年": return 6;
                case "季": return 3;
                case "月": return 1;
                default: return HouseType.ParseNumber(s);
            }
        }
    }
}
