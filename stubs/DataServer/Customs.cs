// Stand-in server: the customs search.
using System.Collections.Generic;
using System.Linq;
using Communication.DataModels;
using Communication.Packets.Base;
using Communication.Packets.Customs;
using Communication.Protocol;

namespace DataServer
{
    public partial class Server
    {
        /// <summary>
        /// Rows between the two months (yyyyMM) that fit every code the parameter names, one line per country:
        /// Num and Money for the period, Cnum and Cmoney from January of the end month's year.
        /// </summary>
        DCPacket SearchCustoms(byte[] frame)
        {
            var request = new DCPacketGetCustomsSearchRequest(frame);
            var right = RightFor(request.UserID, store.Customs.CategoryId);
            if (right != DCResultCode.Success)
                return new DCPacketGetCustomsSearchResponse(right, new List<DCCustomsData>());
            var p = request.dcCustomsParameter;
            List<DCBreed> classBreeds;
            var fitting = store.Customs.Rows.Where(r =>
                (string.IsNullOrEmpty(p.BreedCode) || (p.IsClass && store.Customs.Classes.TryGetValue(p.BreedCode, out classBreeds)
                    ? classBreeds.Any(b => b.BreedCode == r.BreedCode) : r.BreedCode.StartsWith(p.BreedCode)))
                && (string.IsNullOrEmpty(p.CountryCode) || r.CountryCode == p.CountryCode)
                && (string.IsNullOrEmpty(p.CustomsCode) || r.CustomsCode == p.CustomsCode)
                && (string.IsNullOrEmpty(p.ProvinceCode) || r.ProvinceCode.StartsWith(p.ProvinceCode))
                && (string.IsNullOrEmpty(p.TradeCode) || r.TradeCode == p.TradeCode)).ToList();
            string yearStart = p.EndDate.Substring(0, 4) + "01";
            var lines = new List<DCCustomsData>();
            foreach (var country in store.Customs.Countries)
            {
                var rows = fitting.Where(r => r.CountryCode == country.CountryCode).ToList();
                var period = rows.Where(r => Between(r.Month, p.StarDate, p.EndDate)).ToList();
                var year = rows.Where(r => Between(r.Month, yearStart, p.EndDate)).ToList();
                if (year.Count == 0) continue;
                lines.Add(new DCCustomsData
                {
                    FieldCode = country.CountryCode, Field = country.CountryName, Unit = year[0].Unit,
                    Num = period.Sum(r => r.Num).ToString(), Money = period.Sum(r => r.Money).ToString(),
                    Cnum = year.Sum(r => r.Num).ToString(), Cmoney = year.Sum(r => r.Money).ToString(),
                    DateYear = p.EndDate.Substring(0, 4), DateMonth = p.EndDate.Substring(4, 2),
                });
            }
            return new DCPacketGetCustomsSearchResponse(DCResultCode.Success, lines);
        }
    }
}
