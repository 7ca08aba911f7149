namespace HouseClient.FormTemplate
{
    // ##### 选择模板事件 #####
    public delegate void SelectHandler(string s, TemplateType tt);
}
