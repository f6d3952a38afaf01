namespace Communication.DataModels
{
    /// <summary>
    /// 宏观专题
    /// </summary>
    public class DCSpecial
    {
    }
}
