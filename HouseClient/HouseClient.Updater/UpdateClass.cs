/*
 * Defines the update modes and a callback reporting whether an upgrade is needed.
 */
namespace HouseClient.Updater
{
    // ##### 升级类型 #####
    public enum UpdateMode
    {
        Auto = 0,
        Manual = 1,
    }

    // ##### 获取升级的委托 #####
    public delegate void OnUpdater(bool needUpgrade);
}
