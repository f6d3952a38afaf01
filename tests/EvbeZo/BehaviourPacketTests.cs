using System.Collections.Generic;
using Communication.Protocol;
using EvbeZo.DataModels;
using EvbeZo.Packets.UserBahavior;
using Xunit;

namespace Tests.EvbeZo
{
    /// <summary>
    /// Each behaviour report built through its sending constructor and read back through its byte[] one.
    /// </summary>
    public class BehaviourPacketTests
    {
        [Fact]
        public void WebPlate()
        {
            var info = new BEWebPlateInfo { Operate_Type = 1, Plate = "aa", User_id = 87338, Module = "bb", Web_title = "cc" };
            var read = new BEWebPlateInfoRequest(new BEWebPlateInfoRequest(DCLanguage.CHS, info, DCUserType.Public, 5).ToBinary());
            Assert.Equal(DCProtocolCommand.SendWebInfo, read.Command);
            Assert.Equal(DCUserType.Public, read.UserType);
            Assert.Equal(5ul, read.UserID);
            Assert.Equal("aa", read.BEWebPlateInfo.Plate);
            Assert.Equal("bb", read.BEWebPlateInfo.Module);
            Assert.Equal("cc", read.BEWebPlateInfo.Web_title);
            Assert.Equal(1, read.BEWebPlateInfo.Operate_Type);
            Assert.Equal(87338, read.BEWebPlateInfo.User_id);
        }

        [Fact]
        public void UserLogin()
        {
            var info = new BEUserLoginInfo { Login_serial_number = "L1", Ip_address = "127.0.0.1", Machine_code = "M", Login_status = 1, User_Id = 9, Operate_time = 100 };
            var read = new BEUserLoginInfoRequest(new BEUserLoginInfoRequest(DCLanguage.CHS, info, DCUserType.User, 9).ToBinary());
            Assert.Equal(DCProtocolCommand.SendBELoginInfo, read.Command);
            Assert.Equal("L1", read.LoginInfo.Login_serial_number);
            Assert.Equal("127.0.0.1", read.LoginInfo.Ip_address);
            Assert.Equal("M", read.LoginInfo.Machine_code);
            Assert.Equal(1, read.LoginInfo.Login_status);
            Assert.Equal(100, read.LoginInfo.Operate_time);
        }

        [Fact]
        public void ClientOperate()
        {
            var info = new BEClientOperateInfo { Client_serial_number = "C1", Button_click_type = "click", PlateID = "P", UserId = 9, Operate_time = 7 };
            var read = new BEClientOperateInfoRequest(new BEClientOperateInfoRequest(DCLanguage.CHS, info, DCUserType.User, 9).ToBinary());
            Assert.Equal(DCProtocolCommand.SendBEClientOperInfo, read.Command);
            Assert.Equal("C1", read.BEClientOperateInfo.Client_serial_number);
            Assert.Equal("click", read.BEClientOperateInfo.Button_click_type);
            Assert.Equal("P", read.BEClientOperateInfo.PlateID);
            Assert.Equal(7, read.BEClientOperateInfo.Operate_time);
        }

        [Fact]
        public void UserSearch()
        {
            var info = new BEUserSearchInfo { Search_serial_number = "S1", Search_Opera = "op", Search_keyword = "steel", User_id = 9, Operate_time = 3 };
            var read = new BEUserSearchInfoRequest(new BEUserSearchInfoRequest(DCLanguage.CHS, info, DCUserType.User, 9).ToBinary());
            Assert.Equal(DCProtocolCommand.SendBESearchInfo, read.Command);
            Assert.Equal("S1", read.BEUserSearchInfo.Search_serial_number);
            Assert.Equal("steel", read.BEUserSearchInfo.Search_keyword);
            Assert.Equal(3, read.BEUserSearchInfo.Operate_time);
        }

        [Fact]
        public void IndexOperateWithDetails()
        {
            var info = new BEIndexOperateInfo { Index_serial_number = "I1", Index_operate_type = "export", Client_tag = "tag", Operate_begintime = 1, Operate_endtime = 2, Export_order = "o", Export_format = "xls", User_id = 9 };
            var details = new List<BEIndexOperateDetail>
            {
                new BEIndexOperateDetail { Index_serial_number = "I1", Index_code = "A01", Category_id = "c", Is_derivative = 1, Start_time = 10, End_time = 20 },
                new BEIndexOperateDetail { Index_serial_number = "I1", Index_code = "A02", Category_id = "d" },
            };
            var read = new BEIndexOperateInfoRequest(new BEIndexOperateInfoRequest(DCLanguage.CHS, info, details, DCUserType.User, 9).ToBinary());
            Assert.Equal(DCProtocolCommand.SendBEIndexInfo, read.Command);
            Assert.Equal("tag", read.BEIndexOperateInfo.Client_tag);
            Assert.Equal("xls", read.BEIndexOperateInfo.Export_format);
            Assert.Equal(2, read.BEIndexOperateInfo.Operate_endtime);
            Assert.Equal(2, read.BEIndexOperateDetails.Count);
            Assert.Equal("A01", read.BEIndexOperateDetails[0].Index_code);
            Assert.Equal(1, read.BEIndexOperateDetails[0].Is_derivative);
            Assert.Equal(20, read.BEIndexOperateDetails[0].End_time);
            Assert.Equal("A02", read.BEIndexOperateDetails[1].Index_code);
        }

        [Fact]
        public void IndexUpdate()
        {
            var read = new BEIndexUpdateRequest(new BEIndexUpdateRequest(DCLanguage.CHS, "tag-1", DCUserType.User, 9).ToBinary());
            Assert.Equal(DCProtocolCommand.SendBEIndexUpdate, read.Command);
            Assert.Equal("tag-1", read.Client_tag);
        }

        [Fact]
        public void Error()
        {
            var info = new BEErrorInfo { User_id = 9, Error_time = 11, Error_detail = "boom", Note1 = "n" };
            var read = new BEErrorInfoRequest(new BEErrorInfoRequest(DCLanguage.CHS, info, DCUserType.User, 9).ToBinary());
            Assert.Equal(DCProtocolCommand.SendBEErrorInfo, read.Command);
            Assert.Equal("boom", read.BEErrorInfo.Error_detail);
            Assert.Equal(11, read.BEErrorInfo.Error_time);
            Assert.Equal("n", read.BEErrorInfo.Note1);
        }
    }
}
