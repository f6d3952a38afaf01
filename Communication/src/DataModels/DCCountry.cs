/*
 * Plain data holder pairing a country code with a country name.
 */
namespace Communication.DataModels
{
    public class DCCountry
    {
        public string CountryCode { get; set; }

        public string CountryName { get; set; }
    }
}
