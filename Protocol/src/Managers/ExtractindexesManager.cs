/*
 * Fetches indicator data for a list of index codes over a start and end value. It serves from the
 * shared CachesClass.IndicatorsItems cache where it can and asks the server only for codes that
 * are missing, expired or cached for a different range. Fresh server results are appended to the
 * cache, stamped with the current time. Both success paths build the returned list by filtering
 * the cache by the requested codes, so cache order, not request order, decides result order.
 */
using Communication.DataModels;
using Communication.Packets.Base;
using Communication.Packets.Data;
using Communication.Protocol;
using Protocol.Caches;
using Protocol.Common;
using Protocol.Helpers;
using Protocol.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Protocol.Managers
{
    public class ExtractindexesManager : ProtocolManagerBase
    {
        #region Methods

        public override void Excute(object[] parameters, Action<object> exec)
        {
            // Null start or end values are replaced with empty strings in the caller's own array,
            // so the later ToString calls and cache comparisons never see null.
            if (parameters[0] == null)
            {
                parameters[0] = "";
            }

            if (parameters[1] == null)
            {
                parameters[1] = "";
            }

            ResultModel<List<DCIndexContent>> result = new ResultModel<List<DCIndexContent>>() { IsSucceed = false };

            List<string> tmp = new List<string>();
            // With an empty cache every requested code is fetched and the cache is reset to a new
            // empty list, which stays empty if the request then fails.
            if (CachesClass.IndicatorsItems == null || CachesClass.IndicatorsItems.Count == 0)
            {
                tmp = parameters[2] as List<string>;
                CachesClass.IndicatorsItems = new List<IndicatorsDataCacheModel>();
            }
            else
            {
                foreach (var item in parameters[2] as List<string>)
                {
                    var dataModel = CachesClass.IndicatorsItems.Find(x => x.Indicators.IndexCode == item);
                    if (dataModel == null)
                    {
                        tmp.Add(item);
                    }
                    else
                    {
                        // An entry is refetched when CachesTimeOutHelper.IsTimeOut reports its age
                        // as expired or when it was stored for another start or end value. It is
                        // removed now, before the request, and is not restored if the request
                        // fails. Example: request A, B, C with A fresh for the same range, B
                        // expired and C absent; tmp becomes B, C and B's entry is dropped.
                        if (CachesTimeOutHelper.IsTimeOut(dataModel.UpdateTime) || dataModel.StartDate != parameters[0].ToString() || dataModel.EndDate != parameters[1].ToString())
                        {
                            tmp.Add(item);
                            CachesClass.IndicatorsItems.Remove(dataModel);
                        }
                    }
                }

                // Every code was answered from cache, so no request is sent.
                if (tmp.Count == 0)
                {
                    result.IsSucceed = true;
                    result.Content = (CachesClass.IndicatorsItems.Where(x => (parameters[2] as List<string>).Contains(x.Indicators.IndexCode))).Select(x => x.Indicators).ToList();
                    exec.Invoke(result);
                    return;
                }
            }

            DCPacket packet = new DCPacketNewExtractIndexesRequest(DCLanguage.Chinese, CachesClass.LoginInfo.UserType, CachesClass.LoginInfo.UserId,parameters[0].ToString(),parameters[1].ToString(), tmp);

            byte[] packetData = null;

            packetData = RequestAgentManager.Request(packet);

            if (packetData == null || packetData.Length == 0)
            {
                result.Message = "操作失败, 网络无响应!";
                exec.Invoke(result);
                return;
            }

            var resp = new DCPacketNewExtractIndexesResponse(packetData, true);

            if (resp.ResultCode == DCResultCode.Success)
            {
                result.IsSucceed = true;
                foreach (var model in resp.IndexList)
                {
                    CachesClass.IndicatorsItems.Add(new IndicatorsDataCacheModel
                    {
                        UpdateTime = DateTime.Now,
                        StartDate = parameters[0].ToString(),
                        EndDate = parameters[1].ToString(),
                        Indicators = model
                    });
                }

                // Codes the server returns without being requested are still cached but are
                // filtered out of this result.
                result.Content = (CachesClass.IndicatorsItems.Where(x => (parameters[2] as List<string>).Contains(x.Indicators.IndexCode))).Select(x => x.Indicators).ToList();
            }
            else if (resp.ResultCode == DCResultCode.PermissionDenyed)
            {
                result.Message = "您没有开通相关权限，请联系客服!";
            }
            else if (resp.ResultCode == DCResultCode.UserDateExpire)
            {
                result.Message = "您的权限已经过期，请联系客服!";
            }

            // Result codes other than the three handled leave IsSucceed false with no message.
            exec.Invoke(result);
        }

        #endregion
    }
}
