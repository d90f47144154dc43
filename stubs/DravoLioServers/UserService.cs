// Stand-in for the user service (a sign-in service): it checks users against a table given on the
// command line as name:password, kept in memory while it runs. The contract is declared on the wire
// as CyreRa's IDravoLioUserInfoService.cs declares it.
using System.Collections.Generic;
using System.ServiceModel;

namespace DravoLioServers
{
    [ServiceContract(Name = "IDravoLioUserInfoService", Namespace = "http://tempuri.org/")]
    public interface IDravoLioUserInfoService
    {
        [OperationContract]
        bool VerifyUserInfo(string username, string password);

        [OperationContract]
        bool VerifyUserName(string username);

        [OperationContract]
        bool CreateUserInfo(string username, string password, string useremail);

        [OperationContract]
        List<string> GetUsersName();
    }

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Single)]
    public class UserService : IDravoLioUserInfoService
    {
        private Dictionary<string, string> users = new Dictionary<string, string>();

        /// <summary>
        /// users: name:password, one a user.
        /// </summary>
        public UserService(string[] userlist)
        {
            foreach (string user in userlist)
            {
                int i = user.IndexOf(':');
                if (i > 0)
                {
                    users[user.Substring(0, i)] = user.Substring(i + 1);
                }
            }
        }

        public bool VerifyUserInfo(string username, string password)
        {
            string known;
            return username != null && users.TryGetValue(username, out known) && known == password;
        }

        /// <summary>
        /// True when the name is already taken.
        /// </summary>
        public bool VerifyUserName(string username)
        {
            return username != null && users.ContainsKey(username);
        }

        public bool CreateUserInfo(string username, string password, string useremail)
        {
            if (string.IsNullOrEmpty(username) || users.ContainsKey(username))
            {
                return false;
            }
            users[username] = password;
            return true;
        }

        public List<string> GetUsersName()
        {
            return new List<string>(users.Keys);
        }
    }
}
