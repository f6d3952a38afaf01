/*
 * Holds one breed record: code, name, an integer priority and an HSCode string.
 */
namespace Communication.DataModels
{
    public class DCBreed
    {
        public string BreedCode { get; set; }

        public string BreedName { get; set; }

        public int Priority { get; set; }

        public string HSCode { get; set; }
    }
}
