/*
 * Abstract base for the request managers: subclasses implement Excute, while Convert turns
 * user-type text into DCUserType.
 */
using System;
using EvbeZo.Protocol;
using Communication.Protocol;

namespace BEProtocol.Managers
{
    public abstract class BEProtocolManagerBase : IBEProtocolManager
    {
        public abstract void Excute(object[] parameters, Action<object> exec = null);

        /// <summary>
        /// 客户端传来的UserType验证合法性
        /// </summary>
        public DCUserType Convert(string usertype)
        {
            DCUserType userType;
            if(Enum.TryParse(usertype, out userType))
            {
                return userType;
            }
            else
            {
                // Rejected text falls back to User; numeric text parses even without a matching
                // named member.
                return DCUserType.User;
            }
        }
    }
}
