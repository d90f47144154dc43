namespace CyreRa
{
    /// <summary>
    /// The user logged in for this run of the program.
    /// </summary>
    public static class UserDataClass
    {
        public static bool IsLogin = false;
        public static string UserName = "";
    }
}
