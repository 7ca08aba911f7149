using System.Collections.Generic;

namespace HouseClient.WebInfoExtracter
{
    /// <summary>New listings whose detail pages their crawler has still to read.</summary>
    public static class WaitCrawlInfopage
    {
        private static readonly List<RemindHouseInfo> _queue = new List<RemindHouseInfo>();

        public static void Add(RemindHouseInfo d)
        {
            lock (_queue) _queue.Add(d);
        }

        /// <summary>The next waiting listing found with that key; null when none is left.</summary>
        public static RemindHouseInfo Take(SpiderKey key)
        {
            lock (_queue)
            {
                int i = _queue.FindIndex(delegate(RemindHouseInfo w) { return w.ListpagerKey == key; });
                if (i < 0)
                {
                    return null;
                }
                RemindHouseInfo d = _queue[i];
                _queue.RemoveAt(i);
                return d;
            }
        }

        /// <summary>The user deleted the listing: its detail page is not read.</summary>
        public static void Remove(RemindHouseInfo d)
        {
            lock (_queue) _queue.RemoveAll(delegate(RemindHouseInfo w) { return w.HouseId == d.HouseId; });
        }

        /// <summary>The user read the listing: it stays read when its details arrive.</summary>
        public static void HasRead(RemindHouseInfo d)
        {
            lock (_queue)
            {
                foreach (RemindHouseInfo w in _queue)
                    if (w.HouseId == d.HouseId)
                    {
                        w.IsRead = true;
                    }
            }
        }
    }
}
