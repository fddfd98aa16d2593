namespace Pro.ProPreventMaliciousClick
{
    /// <summary>
    /// 跳转页面
    /// </summary>
    /// <param name="ControlName">控件名称</param>
    public delegate void goToDel(string ControlName);
}
