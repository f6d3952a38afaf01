/*
 * Submits user feedback and uploads feedback images, each as one blocking request through
 * RequestAgentManager. Execute returns its result directly. UploadFile hands its result, carrying
 * the server's file name, to an optional callback. The class does not derive from
 * ProtocolManagerBase, so both methods are called directly rather than through Excute.
 */
using System.Collections.Generic;
using Communication.Packets.Base;
using Communication.Packets.User;
using Communication.Protocol;
using Protocol.Caches;
using Protocol.Helpers;
using Protocol.Models;
using System;
namespace Protocol.Managers
{
    /// <summary>
    /// 反馈建议和报错
    /// </summary>
    public class CommitFeedbackManager
    {
        /// <summary>
        /// 执行获取饭回结果
        /// </summary>
        /// <param name="type">反馈分类（1：模块，2：建议，3：出错）</param>
        /// <param name="subType">反馈小分类（“行情”，“结论”，“报表”等）</param>
        /// <param name="loc">模块的具体位置或包名（如：钢材大宗商品网-》钢厂公布价的）</param>
        /// <param name="everyTime">每次都这样</param>
        /// <param name="suggestTopic">建议主题</param>
        /// <param name="content">内容</param>
        /// <param name="listStr">附件图片列表</param>
        /// <returns></returns>
        public ResultModel Execute(short type,string subType, string loc, short everyTime, string suggestTopic, string content, List<String> listStr)
        {
            // The result starts as failed, so every return reports failure unless the server
            // confirms success.
            ResultModel resultModel = new ResultModel() { IsSucceed = false };
            // The user's identity comes from the cached login info, not from the arguments, so the
            // login info must be populated before this call.
            DCPacket packet = new DCPacketCommitFeedbackRequest(DCLanguage.Chinese, CachesClass.LoginInfo.UserType, CachesClass.LoginInfo.UserId,
                type,subType,loc,everyTime,suggestTopic,content,listStr);
            byte[] responseBytes = null;
            //发送请求并接受数据
            responseBytes = RequestAgentManager.Request(packet);

            // Null and empty bytes are handled alike, as a request that produced nothing.
            if (responseBytes == null || responseBytes.Length == 0)
            {
                resultModel.Message = "操作失败, 网络无响应!";
                return resultModel;
            }

            DCPacketCommitFeedbackResponse response = new DCPacketCommitFeedbackResponse(responseBytes);
            // Any other result code returns failure with an empty Message.
            if (response.ResultCode == Communication.Protocol.DCResultCode.OperationSucceed)
            {
                resultModel.IsSucceed = true;
            }
            return resultModel;
        }

        /// <summary>
        /// 上传反馈文件，如有多个按顺序发
        /// </summary>
        /// <param name="ImageBytes">图片字节数组</param>
        /// <param name="Extension">图片格式</param>
        /// <param name="exec"></param>
        public void UploadFile(byte[] ImageBytes,string Extension, Action<ResultModel<string>> exec = null)
        {
            // Content stays null unless the upload succeeds.
            ResultModel<string> resultModel = new ResultModel<string>() { IsSucceed = false };
            DCPacket packet = new DCPacketUploadFeedbackImgRequest(DCLanguage.Chinese, ImageBytes,Extension);
            byte[] responseBytes = null;
            //发送请求并接受数据
            responseBytes = RequestAgentManager.Request(packet);

            if (responseBytes == null || responseBytes.Length == 0)
            {
                resultModel.Message = "操作失败, 网络无响应!";
                if (exec != null) exec(resultModel);
            }
            else
            {
                DCPacketUploadFeedbackImgResponse response = new DCPacketUploadFeedbackImgResponse(responseBytes);
                if (response.ResultCode == DCResultCode.OperationSucceed)
                {
                    resultModel.IsSucceed = true;
                    // Content carries the file name that the server reports for the stored image.
                    resultModel.Content = response.FileName;
                }
                // When exec is null the upload still happens, but its result is discarded.
                if (exec != null) exec(resultModel);
            }
        }
    }
}
