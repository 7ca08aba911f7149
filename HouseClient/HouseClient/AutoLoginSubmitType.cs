namespace HouseClient
{
    // ##### 提交类型 #####
    public enum AutoLoginSubmitType { Submit, Text, Button, Image, Function }
}
