// Stand-in data: what data.json holds, and what requests add while the stand-in runs.
using System.Collections.Generic;
using System.IO;
using Communication.DataModels;
using Communication.Protocol;
using Newtonsoft.Json;

namespace DataServer
{
    public class User
    {
        public ulong UserId;
        public string UserName;
        public string Password;
        public DCUserType UserType;
        public bool Locked;
        public string DeviceCode = "";
        public string CompanyName, Name, Title, UserPhone, UserMobile, UserEmail, AdminName, AdminPhone, AdminMobile, AdminEmail, AdminQQ;
        public string TimeInterval, Fax, Country, State, City, Address, Department, UserQQ, PostCode;
        public DCGender Gender;
        public long RegisterTime;
        public int Status;
        public int IsIpFlag;
        public int ExtractNum;
        public List<ProtocolUserRights> Rights = new List<ProtocolUserRights>();
    }

    public class Feedback
    {
        public ulong UserId;
        public int Type;
        public string SubType, Location, SuggestTopic, Content;
        public List<string> Images;
    }

    public class Category
    {
        public long Id;
        public long ParentId;
        public string Name;
        public int Priority;
    }

    public class Indicator
    {
        public string IndexCode, Name, Unit, Frequency, Source, Description, Plate;
        public long CategoryId;
        public List<DCIndexData> Values = new List<DCIndexData>();
    }

    public class Special
    {
        public string Id, Name, Content;
        public long CategoryId;
    }

    public class Template
    {
        public byte[] FileContent;
        public long LastAccess;
    }

    public class CustomsRow
    {
        public string Month, BreedCode, CountryCode, CustomsCode, ProvinceCode, TradeCode, Unit;
        public decimal Num, Money;
    }

    public class CustomsData
    {
        public DCScManager Version;
        public Dictionary<string, List<DCBreed>> Scodes;
        public Dictionary<string, List<DCBreed>> Classes;
        public List<DCCountry> Countries;
        public List<DCCustoms> Offices;
        public List<DCProvince> Provinces;
        public List<DCTrade> Trades;
        public List<CustomsRow> Rows;
        public long CategoryId;
    }

    public class Store
    {
        public CustomsData Customs;
        public List<User> Users = new List<User>();
        public List<DCHotSearch> HotWords = new List<DCHotSearch>();
        public List<Category> Categories = new List<Category>();
        public List<Indicator> Indicators = new List<Indicator>();
        public List<Special> Specials = new List<Special>();

        // Kept while the stand-in runs
        public Dictionary<string, string> CheckCodes = new Dictionary<string, string>();
        public List<Feedback> Feedbacks = new List<Feedback>();
        public Dictionary<string, byte[]> FeedbackImages = new Dictionary<string, byte[]>();
        public Dictionary<ulong, Template> Templates = new Dictionary<ulong, Template>();

        public static Store Load(string path)
        {
            return JsonConvert.DeserializeObject<Store>(File.ReadAllText(path));
        }
    }
}
