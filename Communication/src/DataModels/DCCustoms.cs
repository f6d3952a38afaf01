/*
 * Plain data holder pairing a customs code with a customs name.
 */
namespace Communication.DataModels
{
    public class DCCustoms
    {
        public string CustomsCode { get; set; }

        public string CustomsName { get; set; }
    }
}
