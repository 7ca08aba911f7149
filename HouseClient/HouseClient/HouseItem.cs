namespace HouseClient
{
    /// <summary>A saved house: its id in the house store and its data. MainForm's house list keeps one in each item's Tag.</summary>
    public class HouseItem
    {
        public int Id;
        public HouseData Data;
    }
}
