using System;
using System.Configuration;

namespace DataAccess
{
    /// <summary>The site's connection string, from Web.config; %VARIABLES% there are filled from the start script's environment.</summary>
    public static class Conn
    {
        public static string VConns
        {
            get { return Environment.ExpandEnvironmentVariables(ConfigurationManager.ConnectionStrings["VConns"].ConnectionString); }
        }
    }
}
