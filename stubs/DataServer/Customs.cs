// Stand-in server: the customs search.
using System;
using System.Collections.Generic;
using System.Globalization;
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
        /// Num and Money for the period, Cnum and Cmoney from January of the end month's year. Then a 合计 row
        /// and a 于上月比增长率 row against the month before the start; a January query gets "--", as the client
        /// works that growth out itself.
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
            var lines = CountryLines(fitting, p.StarDate, p.EndDate);
            var total = Total(lines, p.EndDate);
            string previousMonth = DateTime.ParseExact(p.StarDate, "yyyyMM", CultureInfo.InvariantCulture).AddMonths(-1).ToString("yyyyMM");
            var before = Total(CountryLines(fitting, previousMonth, previousMonth), previousMonth);
            bool noGrowth = p.StarDate.EndsWith("01") || !fitting.Any(r => r.Month == previousMonth);
            Func<string, string, string> growth = (now, then) => noGrowth ? "--"
                : ((double.Parse(now) - double.Parse(then)) / double.Parse(then) * 100).ToString("0.000") + "%";
            lines.Add(total);
            lines.Add(new DCCustomsData
            {
                Field = "于上月比增长率", Num = growth(total.Num, before.Num), Money = growth(total.Money, before.Money),
                Cnum = growth(total.Cnum, before.Cnum), Cmoney = growth(total.Cmoney, before.Cmoney),
                DateYear = total.DateYear, DateMonth = total.DateMonth,
            });
            return new DCPacketGetCustomsSearchResponse(DCResultCode.Success, lines);
        }

        List<DCCustomsData> CountryLines(List<CustomsRow> fitting, string start, string end)
        {
            string yearStart = end.Substring(0, 4) + "01";
            var lines = new List<DCCustomsData>();
            foreach (var country in store.Customs.Countries)
            {
                var rows = fitting.Where(r => r.CountryCode == country.CountryCode).ToList();
                var period = rows.Where(r => Between(r.Month, start, end)).ToList();
                var year = rows.Where(r => Between(r.Month, yearStart, end)).ToList();
                if (year.Count == 0) continue;
                lines.Add(new DCCustomsData
                {
                    FieldCode = country.CountryCode, Field = country.CountryName, Unit = year[0].Unit,
                    Num = period.Sum(r => r.Num).ToString(), Money = period.Sum(r => r.Money).ToString(),
                    Cnum = year.Sum(r => r.Num).ToString(), Cmoney = year.Sum(r => r.Money).ToString(),
                    DateYear = end.Substring(0, 4), DateMonth = end.Substring(4, 2),
                });
            }
            return lines;
        }

        /// <summary>
        /// The 合计 row: the lines' sums, with the lines' unit where they all share one.
        /// </summary>
        static DCCustomsData Total(List<DCCustomsData> lines, string end)
        {
            Func<Func<DCCustomsData, string>, string> sum = value => lines.Sum(l => decimal.Parse(value(l))).ToString();
            return new DCCustomsData
            {
                Field = "合计", Unit = lines.Count > 0 && lines.All(l => l.Unit == lines[0].Unit) ? lines[0].Unit : null, Num = sum(l => l.Num), Money = sum(l => l.Money), Cnum = sum(l => l.Cnum), Cmoney = sum(l => l.Cmoney),
                DateYear = end.Substring(0, 4), DateMonth = end.Substring(4, 2),
            };
        }
    }
}
