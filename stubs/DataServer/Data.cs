// Stand-in server: the data commands (searches, category tree, extraction, specials, templates).
using System;
using System.Collections.Generic;
using System.Linq;
using Communication.DataModels;
using Communication.Packets.Base;
using Communication.Packets.Data;
using Communication.Packets.Special;
using Communication.Protocol;

namespace DataServer
{
    public partial class Server
    {
        /// <summary>
        /// Success when one of the user's rights covers the category or one above it and has not expired.
        /// </summary>
        DCResultCode RightFor(ulong userId, long categoryId)
        {
            var user = FindUser(userId);
            var chain = Ancestors(categoryId).Select(c => c.Id).ToList();
            var rights = user == null ? new List<ProtocolUserRights>() : user.Rights.Where(r => chain.Contains((long)r.DCCategoryId)).ToList();
            if (rights.Count == 0) return DCResultCode.PermissionDenyed;
            ulong now = (ulong)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            return rights.Any(r => r.ExpiryTime > now) ? DCResultCode.Success : DCResultCode.UserDateExpire;
        }

        /// <summary>
        /// The category and those above it, nearest first.
        /// </summary>
        IEnumerable<Category> Ancestors(long categoryId)
        {
            for (var category = store.Categories.FirstOrDefault(c => c.Id == categoryId); category != null; category = store.Categories.FirstOrDefault(c => c.Id == category.ParentId))
                yield return category;
        }

        /// <summary>
        /// Whether a date or month string lies between the bounds; an empty bound is open.
        /// </summary>
        static bool Between(string value, string from, string to)
        {
            return (from == "" || string.CompareOrdinal(value, from) >= 0) && (to == "" || string.CompareOrdinal(value, to) <= 0);
        }

        IEnumerable<Indicator> Matching(string[] keywords)
        {
            return store.Indicators.Where(i => (keywords ?? new string[0]).All(k => i.Name.Contains(k) || i.IndexCode.Contains(k)));
        }

        static List<T> Page<T>(List<T> all, int page, int size, out int pages)
        {
            size = Math.Max(size, 1);
            pages = (all.Count + size - 1) / size;
            return all.Skip((Math.Max(page, 1) - 1) * size).Take(size).ToList();
        }

        static DCIndexInfo IndexInfo(Indicator i)
        {
            return new DCIndexInfo
            {
                IndexCode = i.IndexCode, Name = i.Name, ShowName = i.Name, Description = i.Description, SourceName = i.Source, Unit = i.Unit,
                DataStartDate = i.Values.Select(v => v.DataDate).FirstOrDefault(), DataEndDate = i.Values.Select(v => v.DataDate).LastOrDefault(),
                LastValue = i.Values.Select(v => v.DataValue).LastOrDefault(),
            };
        }

        DCPacket SearchIndexes(byte[] frame)
        {
            var request = new DCPacketSearchIndexesRequest(frame);
            var all = Matching(request.Keywords).Select(IndexInfo).ToList();
            int pages;
            var page = Page(all, request.Page, request.Size, out pages);
            return new DCPacketSearchIndexesResponse(DCResultCode.Success, request.Page, request.Size, pages, all.Count, page);
        }

        DCPacket SearchNewIndexes(byte[] frame)
        {
            var request = new DCPacketSearchNewIndexesRequest(frame);
            var all = Matching(request.Keywords)
                .Where(i => request.Excepts == null || !request.Excepts.Any(e => e != "" && i.Name.Contains(e)))
                .Where(i => request.Ranges == null || request.Ranges.Length == 0 || request.Ranges.Contains(i.Plate))
                .Where(i => string.IsNullOrEmpty(request.Source) || i.Source == request.Source)
                .Select(i =>
                {
                    var info = IndexInfo(i);
                    return new DCNewIndexInfo
                    {
                        IndexCode = info.IndexCode, Name = info.Name, ShowName = info.ShowName, Description = info.Description, SourceName = info.SourceName,
                        Unit = info.Unit, DataStartDate = info.DataStartDate, DataEndDate = info.DataEndDate, LastValue = info.LastValue, Plate = i.Plate,
                    };
                }).ToList();
            int pages;
            var page = Page(all, request.Page, request.Size, out pages);
            return new DCPacketSearchNewIndexesResponse(DCResultCode.Success, request.Page, request.Size, pages, all.Count, page);
        }

        DCPacket GetIndexLocation(byte[] frame)
        {
            var request = new DCPacketSearchPositionRequest(frame);
            var indicator = store.Indicators.FirstOrDefault(i => i.IndexCode == request.IndexCode);
            var location = new DCCategoryAndIndex { DCDataItems = new List<DCDataIndex>(), DCCategoryAndIndexs = new List<DCCategoryAndIndex>() };
            if (indicator != null)
            {
                var info = IndexInfo(indicator);
                location.DCDataItems.Add(new DCDataIndex { IndexCode = info.IndexCode, Name = info.Name, ShowName = info.ShowName, Unit = info.Unit, SourceName = info.SourceName });
                var path = Ancestors(indicator.CategoryId).ToList();
                // The path from the top directory down to the indicator's category.
                location.DCCategoryAndIndexs = path.AsEnumerable().Reverse().Select(c => new DCCategoryAndIndex { DirectorysId = c.Id, DirectorysName = c.Name }).ToList();
                var current = path[0];
                location.DCCurrentCategory = new DCIndexCategory { Id = current.Id, ParentId = current.ParentId, Name = current.Name, ShowName = current.Name, Priority = current.Priority, IsLastNode = IsLastNode(current) };
                location.DirectorysId = location.DCCategoryAndIndexs[0].DirectorysId;
                location.DirectorysName = location.DCCategoryAndIndexs[0].DirectorysName;
            }
            return new DCPacketSearchPositionResponse(DCResultCode.Succeed, location);
        }

        bool IsLastNode(Category category)
        {
            return !store.Categories.Any(c => c.ParentId == category.Id);
        }

        List<DCCategoryInfo> Children(long parentId)
        {
            return store.Categories.Where(c => c.ParentId == parentId).OrderBy(c => c.Priority)
                .Select(c => new DCCategoryInfo { Id = c.Id, Name = c.Name, ShowName = c.Name, Priority = c.Priority, IsLastNode = IsLastNode(c) }).ToList();
        }

        DCPacket GetCategoryTree(byte[] frame)
        {
            var request = new DCPacketGetCategoryTreeRequest(frame);
            long id = (long)request.CategoryId;
            var indicators = store.Indicators.Where(i => i.CategoryId == id).Select(IndexInfo).ToList();
            return new DCPacketGetCategoryTreeResponse(DCResultCode.OperationSucceed, Children(id), indicators, request.CategoryId);
        }

        DCPacket GetNewDirectory()
        {
            var directories = store.Categories.Where(c => c.ParentId == 0).OrderBy(c => c.Priority)
                .Select(c => new DCDirectory { Id = c.Id, ParentId = -1, Name = c.Name, Priority = c.Priority, Published = true, CategoryInfoList = Children(c.Id) }).ToList();
            return new DCPacketGetNewDirectoryResponse(DCResultCode.OperationSucceed, directories);
        }

        DCPacket NewExtractIndexes(byte[] frame)
        {
            var request = new DCPacketNewExtractIndexesRequest(frame);
            var indicators = store.Indicators.Where(i => request.IndexCodeList.Contains(i.IndexCode)).ToList();
            foreach (var indicator in indicators)
            {
                var right = RightFor(request.UserID, indicator.CategoryId);
                if (right != DCResultCode.Success) return new DCPacketNewExtractIndexesResponse(right, new List<DCIndexContent>(), true);
            }
            var contents = indicators.Select(i => new DCIndexContent
            {
                IndexCode = i.IndexCode, IndexName = i.Name, IndexUnit = i.Unit, IndexFrequence = i.Frequency, IndexSource = i.Source, IndexDesc = i.Description,
                DataStart = i.Values.Select(v => v.DataDate).FirstOrDefault(), DataEnd = i.Values.Select(v => v.DataDate).LastOrDefault(),
                ListdcData = i.Values.Where(v => Between(v.DataDate, request.StartDate, request.EndDate)).ToList(),
            }).ToList();
            var user = FindUser(request.UserID);
            if (user.ExtractNum > 0) user.ExtractNum--;
            return new DCPacketNewExtractIndexesResponse(DCResultCode.Success, contents, true);
        }

        DCPacket GetExtractNum(byte[] frame)
        {
            var request = new DCPacketGetExtractNumRequest(frame);
            var user = FindUser(request.UserID);
            if (user == null) return new DCPacketGetExtractNumResponse(DCResultCode.UserInfoNotExisted, 0, "", 0, new List<DCUserLimit>());
            var now = DateTime.Now;
            var limits = new List<DCUserLimit> { new DCUserLimit { UserId = (long)user.UserId, DeviceCode = user.DeviceCode ?? "", TimeInterval = user.TimeInterval ?? "" } };
            return new DCPacketGetExtractNumResponse(DCResultCode.Success, user.ExtractNum, now.ToString("yyyy-MM-dd HH:mm:ss"), now.Ticks, limits);
        }

        DCPacket GetSpecial(byte[] frame)
        {
            var request = new DCPacketGetSpecialRequest(frame);
            var special = store.Specials.FirstOrDefault(s => s.Id == request.Id);
            if (special == null) return new DCPacketGetSpecialResponse(DCResultCode.UserInfoNotExisted, new DCSpecial());
            var right = RightFor(request.UserID, special.CategoryId);
            if (right != DCResultCode.Success) return new DCPacketGetSpecialResponse(right, new DCSpecial());
            return new DCPacketGetSpecialResponse(DCResultCode.Success, new DCSpecial { Id = special.Id, Name = special.Name, Content = special.Content });
        }

        DCPacket BackupTemplate(byte[] frame)
        {
            var request = new DCPacketBackupTemplateRequest(frame);
            store.Templates[request.UserID] = new Template { FileContent = request.FileContent, LastAccess = DateTime.Now.Ticks };
            return new DCPacketBackupTemplateResponse(DCResultCode.Success);
        }

        DCPacket RetrieveTemplate(byte[] frame)
        {
            var request = new DCPacketRetrieveTemplateRequest(frame);
            Template template;
            if (!store.Templates.TryGetValue(request.UserID, out template))
                return new DCPacketRetrieveTemplateResponse(DCResultCode.UserInfoNotExisted, request.Language, request.UserType, request.UserID, new byte[0], 0);
            return new DCPacketRetrieveTemplateResponse(DCResultCode.Success, request.Language, request.UserType, request.UserID, template.FileContent, template.LastAccess);
        }
    }
}
