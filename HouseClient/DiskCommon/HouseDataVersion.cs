/*
 * Carries a house id, an action code and two timestamps, serialized through protobuf-net and also
 * round-tripped as a pipe-separated text line. ToString writes id, CDate, action number and VDate
 * in that order, and Create parses fields back in the same order.
 */
using System;

namespace DiskCommon
{
    [ProtoBuf.ProtoContract]
    public class HouseDataVersion
    {
        [ProtoBuf.ProtoMember(1)]
        public int HouseId;
        [ProtoBuf.ProtoMember(2)]
        public HouseVersionAction Action;
        [ProtoBuf.ProtoMember(3)]
        public DateTime CDate;
        [ProtoBuf.ProtoMember(4)]
        public DateTime VDate;
        public override string ToString()
        {
            string dformat = DataFormat;

            return this.HouseId + "|" +
                this.CDate.ToString(dformat) + "|" +
                ((int)this.Action) + "|" +
                this.VDate.ToString(dformat);
        }
        /// <summary>
        /// Second-level precision, so sub-second parts of CDate and VDate are lost in the text
        /// form.
        /// </summary>
        public static readonly string DataFormat = "yyyy-MM-dd HH:mm:ss";
        public static HouseDataVersion Create(string line)
        {
            HouseDataVersion build = null;
            if (!string.IsNullOrEmpty(line))
            {
                string[] sl = line.Split(new char[] { '|' });
                // A line with any other field count, such as one with an extra '|', yields null.
                if (sl.Length == 4)
                {
                    int id = 0; int.TryParse(sl[0], out id);
                    int actionInt = 0;
                    DateTime cdate; DateTime.TryParse(sl[1], out cdate);
                    int.TryParse(sl[2], out actionInt);
                    DateTime vdate; DateTime.TryParse(sl[3], out vdate);

                    // A failed TryParse leaves the date at DateTime.MinValue, so
                    // "5|bad|1|2020-01-01 00:00:00" returns null, while an unparsable action
                    // simply stays 0.
                    if (id > 0 && cdate > DateTime.MinValue && vdate > DateTime.MinValue)
                    {
                        build = new HouseDataVersion();
                        build.HouseId = id;
                        build.CDate = cdate;
                        build.Action = (HouseVersionAction)actionInt;
                        build.VDate = vdate;
                    }
                }
            }

            return build;
        }
    }
}
