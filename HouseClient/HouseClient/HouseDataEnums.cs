using System;

namespace HouseClient
{
    /// <summary>Sale or rent. The spellings are the names the files use; LongCityPost needs sale = 0.</summary>
    public enum HouseDataType
    {
        Sell = 0,
        Sale = Sell,
        SaleHouse = Sell,
        SellInfo = Sell,
        SecondHandSell = Sell,
        Selling = Sell,
        CRSellHouse = Sell,
        SellHouse = Sell,
        SecondHand = Sell,
        出售 = Sell,
        SellData = Sell,
        二手房 = Sell,

        Rent = 1,
        RentData = Rent,
        RentHouse = Rent,
        租赁 = Rent,
        出租 = Rent
    }

    /// <summary>
    /// Kind of property. Values 0-7 are the combo indexes of SelectHouseList and HouseEdit
    /// (普通住宅, 别墅, 商铺, 写字楼, 厂房, 仓库, 土地, 车位).
    /// </summary>
    public enum HouseDataSubType
    {
        House = 0,
        住宅 = House,
        Flat = House,
        NewHouse = House,
        Unkown = House,
        None = House,
        Normal = House,
        NormalHouse = House,
        HouseForRent = House,
        Residence = House,
        General = House,
        SecondHandHouse = House,
        ZhengZu = House,
        独立房 = House,
        整租 = House,

        Villa = 1,
        Apartment = Villa,
        Building = Villa,

        Shop = 2,
        商铺 = Shop,
        Store = Shop,
        Stores = Shop,
        ShopHouse = Shop,
        ShopRent = Shop,
        Booth = Shop,
        SpecialShop = Shop,

        Office = 3,
        写字楼 = Office,
        OfficeBuilding = Office,
        OfficeBuliding = Office,
        OfficeRent = Office,
        OfficeSell = Office,
        House_Office = Office,

        Plant = 4,
        厂房 = Plant,
        IndustrialProperty = Plant,

        Warehouse = 5,
        仓库 = Warehouse,

        Land = 6,
        土地 = Land,

        ParkingSpace = 7,
        CarPark = ParkingSpace,
        Garage = ParkingSpace,

        其他 = 8,
        House_Room = 9,
        House_Rent_Part = 10,
        House_Rent_Full = 11,
        House_SharingHouse = 12,
        Showroom = 13,
        Bungalow = 14,
        Duplex = 15,
        TownHouse = 16
    }

    /// <summary>Whole flat (整租) or a room of it (合租).</summary>
    public enum RentType
    {
        WholeRent = 0,
        ZhengZu = WholeRent,
        JustRent = WholeRent,
        All = WholeRent,
        Whole = WholeRent,
        整租 = WholeRent,

        Shared = 1,
        HeZu = Shared,
        RoomRent = Shared,
        Share = Shared,
        SingleRent = Shared,
        Sharing = Shared,
        Joint = Shared,
        Single = Shared
    }

    /// <summary>What a picture shows: House = photos (Images), Main = floor plans (HouseTypeImages), Area = estate (AreaImages).</summary>
    public enum HouseImageEnum
    {
        House = 0,
        Layout = House,
        Real = House,
        Shi = House,
        RoomImage = House,

        Main = 1,
        Type = Main,
        Model = Main,
        Huxing = Main,
        HouseType = Main,
        Design = Main,
        HouseImage = Main,

        Area = 2,
        Environment = Area,
        Frame = Area,
        XiaoQu = Area,

        Album = 3,
        XiaoguoTu = 4,
        LandMap = 5
    }

    [Flags]
    public enum HouseExtType
    {
        Diposit = 1
    }

    public enum TemplateType
    {
        Lease_Title,
        Lease_Content,
        Sale_Title,
        Sale_Content
    }

    /// <summary>What a crawler collects; one value per kind, reached by every spider's own names.</summary>
    public enum SpiderType
    {
        Rent = 0,
        RentSpider = Rent,
        出租 = Rent,
        租赁采集 = Rent,
        HouseRent = Rent,

        Sell = 1,
        SellSpider = Sell,
        出售 = Sell,
        出售采集 = Sell,
        SecondHouse = Sell,
        HouseSell = Sell,

        ToHire = 2,
        求出租 = ToHire,
        HireSefHouse = ToHire,

        ToBuy = 3,
        求购 = ToBuy,
        AskingBuyHouse = ToBuy,

        合作 = 4
    }

    /// <summary>Which list of a collecting site: sale or rent (EstateForSale/EstateForRent are the same two).</summary>
    public enum WebSiteType
    {
        Sell = 0,
        EstateForSale = Sell,
        Rent = 1,
        EstateForRent = Rent
    }
}
