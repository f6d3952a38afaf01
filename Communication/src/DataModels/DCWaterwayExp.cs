namespace Communication.DataModels
{
    /// <summary>
    /// 水运费用
    /// </summary>
    public class DCWaterwayExp
    {
    }
}
