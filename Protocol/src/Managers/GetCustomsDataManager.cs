/*
 * Serves three customs-data queries chosen by parameters[0]. The literal string "Dic" loads lookup
 * dictionaries, "Data" loads the user's date, and a DCCustomsParameter runs a search. Each private
 * method builds its request from the cached login's user type and ID, sends it, and returns a
 * ResultModel that Excute passes to the callback. The paths differ on an empty reply: the
 * dictionary and date queries report failure, while the search reports success with an empty list.
 */
using System;
using Communication.DataModels;
using Communication.Packets.Base;
using Communication.Packets.Customs;
using Communication.Packets.Data;
using Communication.Protocol;
using Protocol.Caches;
using Protocol.Helpers;
using Protocol.Models;
using Protocol.Common;


namespace Protocol.Managers
{
    public class GetCustomsDataManager : ProtocolManagerBase
    {
        public override void Excute(object[] parameters, Action<object> exec)
        {
            // The string checks run first and call ToString on parameters[0], so a null first
            // parameter throws here. A value matching none of the three cases returns without
            // invoking the callback.
            if (parameters[0].ToString().Equals("Dic"))
            {
                var resultmodel = ExecuteCustomsDic();
                exec.Invoke(resultmodel);
            }
            else if (parameters[0].ToString().Equals("Data"))
            {
                var resultmodel = ExecuteCustomsDate();
                exec.Invoke(resultmodel);
            }
            else if (parameters[0] is DCCustomsParameter)
            {
                var resultmodel = ExecuteCustomsData(parameters[0] as DCCustomsParameter);
                exec.Invoke(resultmodel);
            }
        }

        /// <summary>
        /// Copies the six collections from the dictionary response into one CustomsDicModel and
        /// marks success once a non-empty reply has been parsed.
        /// </summary>
        private ResultModel<CustomsDicModel> ExecuteCustomsDic()
        {
            ResultModel<CustomsDicModel> result = new ResultModel<CustomsDicModel>() { IsSucceed = false };

            DCPacket packet = new DCPacketGetCustomsDicRequest(DCLanguage.Chinese, CachesClass.LoginInfo.UserType, CachesClass.LoginInfo.UserId);

            byte[] packetData = null;

            packetData = RequestAgentManager.Request(packet);

            if (packetData == null || packetData.Length == 0)
            {
                result.Message = "操作超时, 网络无响应！";
                return result;
            }

            DCPacketGetCustomsDicResponse resp = new DCPacketGetCustomsDicResponse(packetData);
            if (resp!=null)
            {
                CustomsDicModel customsDicResult = new CustomsDicModel();
                customsDicResult.dicDCBreed = resp.dicDCBreed;
                customsDicResult.listDCCountry = resp.listDCCountry;
                customsDicResult.listDCCustoms = resp.listDCCustoms;
                customsDicResult.listDCProvince = resp.listDCProvince;
                customsDicResult.listDCTrade = resp.listDCTrade;
                customsDicResult.dicDCBreedClass = resp.dicDCBreedClass;
                result.Content = customsDicResult;
                result.IsSucceed = true;          
            }
            return result;
        }

        private ResultModel<System.Collections.Generic.List<DCCustomsData>> ExecuteCustomsData(DCCustomsParameter dcCustomsParameter)
        {
            ResultModel<System.Collections.Generic.List<DCCustomsData>> result = new ResultModel<System.Collections.Generic.List<DCCustomsData>>() { IsSucceed = false};

            DCPacket packet = new DCPacketGetCustomsSearchRequest(DCLanguage.Chinese, CachesClass.LoginInfo.UserType, CachesClass.LoginInfo.UserId, dcCustomsParameter);
            byte[] packetData = null;

            packetData = RequestAgentManager.Request(packet);

            // An empty reply is reported as IsSucceed true with an empty list, so callers see the
            // same shape as a search that found nothing.
            if (packetData == null || packetData.Length == 0)
            {
                result.Content = new System.Collections.Generic.List<DCCustomsData>();
                result.IsSucceed = true;
                return result;
            }

            DCPacketGetCustomsSearchResponse respCustoms = new DCPacketGetCustomsSearchResponse(packetData);

            if (respCustoms.ResultCode == DCResultCode.Success)
            {
                result.Content = respCustoms.dcCustomsDataList;
                result.IsSucceed = true;
            }
            else if (respCustoms.ResultCode == DCResultCode.PermissionDenyed)
            {
                result.Message = "您没有开通相关权限，请联系客服!";
            }
            else if (respCustoms.ResultCode == DCResultCode.UserDateExpire)
            {
                result.Message = "您的权限已经过期，请联系客服!";
            }

            // Result codes other than the three handled leave IsSucceed false without a message.
            return result;
        }

        /// <summary>
        /// 用户权限
        /// </summary>
        /// <returns></returns>
        private ResultModel<CustomsDateModel> ExecuteCustomsDate()
        {
            // Sends the same extraction-count request as ExtractIndicatorsCountManager but keeps
            // only the response's date string, unparsed.
            ResultModel<CustomsDateModel> result = new  ResultModel<CustomsDateModel>() { IsSucceed = false };

            DCPacket packet = new DCPacketGetExtractNumRequest(DCLanguage.Chinese, CachesClass.LoginInfo.UserType, CachesClass.LoginInfo.UserId);

            byte[] packetData = null;

            packetData = RequestAgentManager.Request(packet);

            if (packetData == null || packetData.Length == 0)
            {
                result.Message = "操作超时, 网络无响应";
                return result;
            }

            DCPacketGetExtractNumResponse resp = new DCPacketGetExtractNumResponse(packetData);

            if (resp.ResultCode == DCResultCode.Success)
            {
                result.IsSucceed = true;
                CustomsDateModel model = new CustomsDateModel();
               model.dateTime = resp.DateTimeString;
                result.Content = model;
            }
            else if (resp.ResultCode == DCResultCode.PermissionDenyed)
            {
                result.Message = "您没有开通相关权限，请联系客服!";
            }
            else if (resp.ResultCode == DCResultCode.UserDateExpire)
            {
                result.Message = "您的权限已经过期，请联系客服!";
            }

            return result;
        }
    }
}
