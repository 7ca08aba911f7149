using HouseClient.WebInfoExtracter;

namespace HouseClient
{
    public partial class MainForm
    {
        partial void InitPersonalHouseCommands()
        {
            SpiderManager.Instance.Start();
        }
    }
}
