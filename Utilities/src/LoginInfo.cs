namespace Utilities
{
    /// <summary>
    /// The user name and password typed on the login screen, handed to the company-file login.
    /// </summary>
    public class LoginInfo
    {
        public LoginInfo(string user, string pwd)
        {
            UserName = user;
            Password = pwd;
        }

        public string UserName { get; private set; }

        public string Password { get; private set; }
    }
}
