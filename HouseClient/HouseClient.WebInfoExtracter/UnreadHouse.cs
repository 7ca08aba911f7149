using System;
using System.Collections.Generic;

namespace HouseClient.WebInfoExtracter
{
    /// <summary>Unread listings per kind (rent, sale, ...), counted in the store at first use and kept up to date.</summary>
    public static class UnreadHouse
    {
        public static Action<SpiderType> SetUnreadCountAct;

        private static Dictionary<int, int> _counts;
        private static readonly object _lock = new object();

        public static void Plus(SpiderType t)
        {
            Change(t, 1);
        }

        public static void Reduction(SpiderType t)
        {
            Change(t, -1);
        }

        public static int GetCount(SpiderType t)
        {
            lock (_lock)
            {
                if (_counts == null)
                {
                    _counts = DataAccess.GetUnreadCounts();
                }
                int n;
                return _counts.TryGetValue((int)t, out n) ? n : 0;
            }
        }

        /// <summary>Counts again from the store (after it was rebuilt) and shows every kind.</summary>
        public static void ReInit()
        {
            lock (_lock) _counts = DataAccess.GetUnreadCounts();
            foreach (SpiderType t in Enum.GetValues(typeof(SpiderType)))
                Show(t);
        }

        private static void Change(SpiderType t, int delta)
        {
            lock (_lock)
            {
                int n = GetCount(t) + delta;
                _counts[(int)t] = n < 0 ? 0 : n;
            }
            Show(t);
        }

        private static void Show(SpiderType t)
        {
            Action<SpiderType> act = SetUnreadCountAct;
            if (act != null)
            {
                act(t);
            }
        }
    }
}
